/*
 * Before natural comparison, rewrites whitespace-delimited tokens that look like resistor or
 * capacitor values, either a letter between digits such as "4K7" or a number followed by a letter
 * such as "10uF", into fixed 15-decimal invariant numbers, so the numeric section logic orders
 * them by value. Resistance parsing is tried first, then capacitance; tokens that neither parses
 * stay unchanged. Results are kept in a process-wide cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Melnotro.Data.Dimensional;

namespace Melnotro.Edp.Search.Common.Interfaces.Sorting
{
    //Sort resistors and capacitors
    public sealed class RkmNaturalStringComparer : NaturalStringComparer
    {
        private const string RkmPrefixes = "RPNUKM";
        /// <summary>
        /// The middle group has an empty alternative, so plain whitespace or a bare ohm or f also
        /// matches; the match includes its surrounding whitespace, which is replaced along with the
        /// value.
        /// </summary>
        private static readonly string ResistanceAndCapacitanceRkmPattern = @"(^|\s+)((\d*[" + RkmPrefixes + @"]\d+)|(\d*[.,]?\d+\s*[" + RkmPrefixes + @"])|)(ohm|f)?(\s+|$)";
        private static readonly Regex rkmValueRegex = new Regex(ResistanceAndCapacitanceRkmPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public RkmNaturalStringComparer()
            : base(CultureInfo.CurrentCulture)
        {
        }

        public RkmNaturalStringComparer(CultureInfo cultureInfo)
            : base(cultureInfo)
        {
        }

        private static readonly Lazy<RkmNaturalStringComparer> DefaultComparer = new Lazy<RkmNaturalStringComparer>(
            () => new RkmNaturalStringComparer());

        public static RkmNaturalStringComparer Default
        {
            get { return DefaultComparer.Value; }
        }

        protected override void PreProcessString(ref string str)
        {
            // Runs on both strings in Compare before any sectioning.
            str = rkmValueRegex.Replace(str, ReplaceRkmToDouble);
        }

        /// <summary>
        /// Shared across all threads and locked on itself. Only values that parse are stored.
        /// </summary>
        private static readonly Dictionary<string, string> Cache = new Dictionary<string, string>();

        /// <summary>
        /// The lookup and the store each take the lock, but parsing runs outside it, so two threads
        /// may parse the same text and both store the same result.
        /// </summary>
        private static string ReplaceRkmToDouble(Match match)
        {
            var value = match.Value;

            string result;
            lock (Cache)
            {
                if (Cache.TryGetValue(value, out result))
                {
                    return result;
                }
            }

            IDimValue resultValue = null;

            ElectricResistanceValue electricResistanceValue;
            if (ElectricResistanceValue.TryParse(value, default(ElectricResistanceUnit), out electricResistanceValue))
            {
                resultValue = electricResistanceValue;
            }
            else
            {
                ElectricCapacitanceValue electricCapacitanceValue;
                if (ElectricCapacitanceValue.TryParse(value, default(ElectricCapacitanceUnit), out electricCapacitanceValue))
                {
                    resultValue = electricCapacitanceValue;
                }
            }

            if (resultValue != null)
            {
                // Every converted value gets exactly 15 digits after a '.', so in the comparer's
                // fractional alignment both sides are already the same length.
                result = resultValue.Value.ToString("0.000000000000000", CultureInfo.InvariantCulture);

                lock (Cache)
                {
                    Cache[value] = result;
                }

                return result;
            }

            // Unparsed text is not cached, so it is parsed again on every comparison.
            return value;
        }
    }
}
