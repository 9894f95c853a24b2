/*
 * Flags a component with one issue when the predicate supplied at construction returns true for
 * it, unless the resolved settings say to skip the check.
 */
using System.Collections.Generic;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    /// <summary>
    /// Проверяет данные элемента компонента
    /// </summary>
    public class ComponentCheck : BomCheck, IComponentCheck
    {
        public ComponentCheck(string id, BomChecks.Group group, System.Func<IBomComponent, bool> getIssueExists, string displayName, IssueLevel defaultLevel)
            : base(id, group, displayName, defaultLevel)
        {
            this.getIssueExists = getIssueExists;
        }

        public IEnumerable<ComponentIssue> GetIssues(IBomComponent component, IBomValidationSettings settingsSource)
        {
            var settings = GetSettings(settingsSource);
            if (settings.IgnoreCheck())
                yield break;

            // The predicate runs only after the settings allow the check, and because this is an
            // iterator that happens only on enumeration; at most one issue is yielded, with the
            // settings' level or Error when none is set.
            if (getIssueExists(component))
                yield return new ComponentIssue(this, component, settings.Level ?? IssueLevel.Error, DisplayName);
        }

        private readonly System.Func<IBomComponent, bool> getIssueExists;
    }
}
