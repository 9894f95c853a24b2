/*
 * Query helpers over repository components and parameter sequences; every name match ignores case,
 * and the value lookups build on GetParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Repository
{
    public static class Extensions
    {
        public static bool LinkedToVault(this IBomRepositoryComponent component)
        {
            // A component counts as linked only when all three GUIDs are non-blank;
            // whitespace-only values count as missing.
            return !string.IsNullOrWhiteSpace(component.VaultGuid) &&
                !string.IsNullOrWhiteSpace(component.ItemGuid) &&
                !string.IsNullOrWhiteSpace(component.RevisionGuid);
        }
        public static IBomRepositoryParameter GetParameter(this IEnumerable<IBomRepositoryParameter> parameters, string name)
        {
            // Returns the first match in sequence order, or null when none matches.
            return parameters.FirstOrDefault(parameter => parameter.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }
        public static IEnumerable<IBomRepositoryParameter> WithNames(this IEnumerable<IBomRepositoryParameter> parameters, IEnumerable<string> names)
        {
            // Keeps source order; names is searched once for each parameter.
            return parameters.Where(parameter => names.Contains(parameter.Name, StringComparer.OrdinalIgnoreCase));
        }

        public static string GetParameterValue(this IEnumerable<IBomRepositoryParameter> parameters, string name, string defaultValue = "")
        {
            // The default is used only when no parameter matches; a matching parameter whose Value
            // is null yields null.
            return parameters.TryGetParameterValue(name, out var value) ? value : defaultValue;
        }
        public static bool TryGetParameterValue(this IEnumerable<IBomRepositoryParameter> parameters, string name, out string value)
        {
            var parameter = parameters.GetParameter(name);
            value = parameter?.Value;
            return parameter != null;
        }
    }
}
