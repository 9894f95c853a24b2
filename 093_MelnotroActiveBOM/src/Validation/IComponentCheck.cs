/*
 * A check that returns the issues found for one component, using the given validation settings.
 */
using System.Collections.Generic;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Validation
{
    public interface IComponentCheck
    {
        IEnumerable<ComponentIssue> GetIssues(IBomComponent component, IBomValidationSettings settingsSource);
    }
}
