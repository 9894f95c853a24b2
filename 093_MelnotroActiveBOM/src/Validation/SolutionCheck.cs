/*
 * Decides, from the solutions selected for a component, whether that component gets a single
 * issue, using a predicate given at construction.
 */
using System;
using System.Collections.Generic;
using Melnotro.ActiveBOM.Solutions;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    public class SolutionCheck : BomCheck
    {
        private readonly Func<IEnumerable<IPrioritySolution>, bool> getIssueExists;
        public SolutionCheck(string id, BomChecks.Group group, Func<IEnumerable<IPrioritySolution>, bool> getIssueExists, string displayName, IssueLevel defaultLevel)
            : base(id, group, displayName, defaultLevel)
        {
            this.getIssueExists = getIssueExists;
        }

        public ComponentIssue GetIssues(IBomValidationSettings settingsSource, IBomComponent component, IEnumerable<IPrioritySolution> selectedSolutions)
        {
            var settings = GetSettings(settingsSource);
            // Returns null, not an empty result, both when skipped and when the predicate finds
            // nothing; a found issue takes the settings' level or Error.
            if (settings.IgnoreCheck())
                return null;

            if (getIssueExists(selectedSolutions))
                return new ComponentIssue(this, component, settings.Level ?? IssueLevel.Error, DisplayName);

            return null;
        }
    }
}
