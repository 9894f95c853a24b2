using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melnotro.Data.Dimensional;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    /// <summary>
    /// Finds a value with an electronic unit (e.g. "10k", "4.7uF", "100 nF") in a search text, so it
    /// can be searched in the ways such a value is written.
    /// </summary>
    public static class ElectronicUnitsProcessor
    {
        /// <summary>
        /// One way of writing the value: matched as a whole word (strict) or as a pattern.
        /// </summary>
        public sealed class UnitVariant
        {
            public UnitVariant(string text, bool isStrict)
            {
                Text = text;
                IsStrict = isStrict;
            }

            public string Text { get; }

            public bool IsStrict { get; }
        }

        /// <summary>
        /// On success the value is cut out of the request (the rest is left in it) and the variants
        /// are: the value as written, in its unit's designator, and in the standard unit. The
        /// categories are not used to narrow the units.
        /// </summary>
        public static bool TryGetAllUnitVariants(ref string request, IEnumerable<CategoryValue> categories, out IList<UnitVariant> variants)
        {
            variants = null;
            var words = (request ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            for (var i = 0; i < words.Count; i++)
            {
                // A number followed by its unit as a separate word ("100 nF") counts as one value.
                var candidates = i + 1 < words.Count ? new[] { words[i] + words[i + 1], words[i] } : new[] { words[i] };
                foreach (var candidate in candidates)
                {
                    if (!char.IsDigit(candidate[0]) && candidate[0] != '.' ||
                        !DimValue.TryParse(candidate, CultureInfo.InvariantCulture, null, null, out var value) ||
                        value.Dimension == Dimension.Dimensionless)
                    {
                        continue;
                    }

                    var found = new List<UnitVariant> { new UnitVariant(candidate, true) };
                    AddVariant(found, Format(value.Value) + value.DimUnit.GetDisplayDesignator(CultureInfo.InvariantCulture));
                    var standard = value.ToStandardUnit();
                    AddVariant(found, Format(standard.Value) + standard.DimUnit.GetDisplayDesignator(CultureInfo.InvariantCulture));
                    AddVariant(found, Format(standard.Value));

                    words.RemoveRange(i, candidate == words[i] ? 1 : 2);
                    request = string.Join(" ", words);
                    variants = found;
                    return true;
                }
            }

            return false;
        }

        private static string Format(double value)
        {
            return value.ToString("G15", CultureInfo.InvariantCulture);
        }

        private static void AddVariant(List<UnitVariant> variants, string text)
        {
            if (!variants.Any(v => string.Equals(v.Text, text, StringComparison.OrdinalIgnoreCase)))
            {
                variants.Add(new UnitVariant(text, true));
            }
        }
    }
}
