/*
 * Compares two sequences as multisets, ignoring order but counting duplicates, by tallying the
 * items of the first and subtracting those of the second.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.SupplyChain.Helpers
{
    internal static class Extensions
    {
        public static bool ScrambledEquals<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            var set = new Dictionary<T, int>();

            foreach (var i in source)
            {
                if (set.ContainsKey(i))
                {
                    set[i]++;
                }
                else
                {
                    set.Add(i, 1);
                }
            }

            foreach (var i in other)
            {
                if (set.ContainsKey(i))
                {
                    set[i]--;
                }
                else
                {
                    // An item absent from the first sequence ends the check at once.
                    return false;
                }
            }

            // Example: {a,a,b} against {b,a,a} leaves every count at 0, so true, while {a,b}
            // against {a} leaves b at 1, so false.
            return set.Values.All(c => c == 0);
        }
    }
}
