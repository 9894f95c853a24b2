/*
 * Reports every component whose catalog line number, after trimming, matches that of at least one
 * other component, so each member of a duplicate group gets its own issue. The check runs only in
 * the full view mode and only when the settings do not skip it.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBom;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    public class DuplicateLineNumberCheck: BomCheck, IParameterDependedCheck
    {
        public string ParameterName { get; } = "Line #";

        public DuplicateLineNumberCheck(string id): base(id, BomChecks.Group.ItemRelated, "Duplicate line number", IssueLevel.Critical) { }

        public IEnumerable<ComponentIssue> GetIssues(IBomSchema schema, IBomValidationSettings settingsSource)
        {
            var settings = GetSettings(settingsSource);
            if (settings.IgnoreCheck() || schema.Manager.AsActiveBom().Options.ViewMode != ActiveBomViewMode.Full)
                return Enumerable.Empty<ComponentIssue>();

            // Null or blank line numbers form a group that is then dropped, so they never count as
            // duplicates; for example " 10" and "10 " both trim to "10" and yield two issues.
            var components = schema.Components
                .ToLookup(item => ((IActiveBomCatalogItem)item.CatalogItem).LineNumber?.Trim())
                .Select(g => new { g, lineNumber = g.Key }).Where(c => !string.IsNullOrEmpty(c.lineNumber))
                .Select(c => new { c, components = c.g.ToList() }).Where(c => c.components.Count > 1)
                .SelectMany(c => c.components,
                    (c, component) => new ComponentIssue(this, component, settings.Level ?? IssueLevel.Error, $"Line number '{c.c.lineNumber}' is duplicate"));

            return components;
        }
    }
}
