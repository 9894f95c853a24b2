/*
 * Reports components that share a non-empty value of one named parameter, giving each of them an
 * issue that names the parameter and the repeated value. The check's id and display name are built
 * from the parameter name, and CheckWay decides whether each top-level component's flattened tree
 * or only the component itself is scanned. Like the line-number check, it runs only in the full
 * view mode and when the settings do not skip it.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBom;
using Melnotro.BOM;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;

namespace Melnotro.ActiveBOM.Validation
{
    public class DuplicateParameterValueCheck : BomCheck, IParameterDependedCheck
    {
        public string ParameterName { get; }

        public UniquenessSeverity CheckWay { get; }

        public DuplicateParameterValueCheck(string parameterName, UniquenessSeverity checkWay, IssueLevel level)
            : base("Duplicate_" + parameterName, BomChecks.Group.ItemRelated, "Duplicate " + parameterName, level)
        {
            ParameterName = parameterName;
            CheckWay = checkWay;
        }

        public IEnumerable<ComponentIssue> GetIssues(IBomSchema schema, IBomValidationSettings settingsSource)
        {
            var settings = GetSettings(settingsSource);
            if (settings.IgnoreCheck() || schema.Manager.AsActiveBom().Options.ViewMode != ActiveBomViewMode.Full)
                return Enumerable.Empty<ComponentIssue>();

            // With ForComponent, values come from AsFlatten() of each component, so issues can
            // land on nested components; otherwise Yield() keeps just the top-level item. A
            // missing parameter becomes an empty string and is filtered out.
            var components = schema.Components
                .SelectMany(item => CheckWay == UniquenessSeverity.ForComponent ? item.AsFlatten() : item.Yield(), (item, component) => new {item, component})
                .Select(c => new { c, value = GetValue(c.component.Parameters, ParameterName, "") })
                .Where(c => !string.IsNullOrEmpty(c.value))
                .GroupBy(c => c.value, c => c.c.component)
                .Select(g => new { g = g, paramValue = g.Key })
                .Where(c => !string.IsNullOrEmpty(c.paramValue))
                .Select(c => new { c, components = c.g.ToList() })
                .Where(c => c.components.Count > 1);

            return components.SelectMany(c => c.components, (c, item) =>
                new ComponentIssue(this, item, settings.Level ?? IssueLevel.Error, $"{ParameterName} '{c.c.paramValue}' is duplicate"));
        }

        private T GetValue<T>(IBomParameterDictionary parameters, string name, T defaultValue)
        {
            T val;
            if (!parameters.TryGet(name, out val))
                return defaultValue;
            return val;
        }
    }
}
