using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    /// <summary>
    /// Runs the BOM checks on a schema: line checks on every line, solution checks on the solutions used in the
    /// BOM, and the duplicate checks across lines.
    /// </summary>
    internal static class BomValidation
    {
        public static IEnumerable<IBomComponentIssue> GetIssues(IBomSchema schema, IBomValidationSettings settings)
        {
            var issues = new List<IBomComponentIssue>();
            var manager = schema.Manager as ActiveBomManager;
            foreach (var component in schema.Components)
            {
                foreach (var check in BomChecks.All.OfType<IComponentCheck>())
                    issues.AddRange(check.GetIssues(component, settings));

                if (manager != null && component.CatalogItem is IActiveBomCatalogItem catalogItem)
                {
                    var selectedSolutions = manager.GetPrioritySolutions(catalogItem, schema).Where(s => s.UseInBom).ToList();
                    foreach (var check in BomChecks.All.OfType<SolutionCheck>())
                    {
                        var issue = check.GetIssues(settings, component, selectedSolutions);
                        if (issue != null)
                            issues.Add(issue);
                    }
                }
            }
            issues.AddRange(BomChecks.DuplicateLineNumber.GetIssues(schema, settings));
            issues.AddRange(BomChecks.DuplicateDesignator.GetIssues(schema, settings));
            return issues;
        }
    }

    /// <summary>
    /// Check levels by check id, read from the check options ("Off" turns a check off; checks not listed keep
    /// their default level).
    /// </summary>
    public sealed class BomValidationSettingsStorage : IBomValidationSettings
    {
        public const string Off = "Off";

        private readonly Dictionary<string, IssueLevel?> levels = new Dictionary<string, IssueLevel?>(StringComparer.OrdinalIgnoreCase);

        public BomValidationSettingsStorage(IBomCheckOptions checkOptions)
        {
            Read(checkOptions);
        }

        /// <summary>Raised when a level changes.</summary>
        public event EventHandler Changed;

        /// <summary>The levels as check options: check id and level name, or "Off".</summary>
        public IEnumerable<Tuple<string, string>> AsEngineOptions =>
            levels.Select(l => Tuple.Create(l.Key, l.Value.HasValue ? l.Value.Value.ToString() : Off)).ToList();

        public void Set(string checkId, IssueLevel? level)
        {
            levels[checkId] = level;
            OnChanged();
        }

        public void Set(IBomCheck check, IBomCheckSettings settings)
        {
            Set(check.Id, settings?.Level);
        }

        public void Clear()
        {
            levels.Clear();
            OnChanged();
        }

        /// <summary>Takes the levels of the check options instead of its own.</summary>
        public void AssignFrom(IBomCheckOptions checkOptions)
        {
            levels.Clear();
            Read(checkOptions);
            OnChanged();
        }

        /// <summary>Takes the levels of the other storage; changed tells whether any differed.</summary>
        public void AssignFrom(BomValidationSettingsStorage other, out bool changed)
        {
            changed = levels.Count != other.levels.Count || levels.Any(l => !other.levels.TryGetValue(l.Key, out var level) || level != l.Value);
            if (!changed)
                return;
            levels.Clear();
            foreach (var level in other.levels)
                levels[level.Key] = level.Value;
            OnChanged();
        }

        private void Read(IBomCheckOptions checkOptions)
        {
            if (checkOptions == null)
                return;
            foreach (var option in checkOptions)
            {
                if (string.Equals(option.Item2, Off, StringComparison.OrdinalIgnoreCase))
                    levels[option.Item1] = null;
                else if (Enum.TryParse(option.Item2, true, out IssueLevel level))
                    levels[option.Item1] = level;
            }
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public bool TryGetSettingsFor(IBomCheck check, out IBomCheckSettings settings)
        {
            if (levels.TryGetValue(check.Id, out var level))
            {
                settings = new BomCheckSettings(level);
                return true;
            }
            settings = null;
            return false;
        }
    }
}
