/*
 * Removes one trailing occurrence of a suffix: "R10k" with "k" gives "R10". A null input, a null
 * suffix or no match returns the input unchanged.
 */
using System;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public static class StringExtensions
    {
        public static string TrimEnd(this string input, string suffixToRemove)
        {
            if (input != null && suffixToRemove != null && input.EndsWith(suffixToRemove))
            {
                return input.Substring(0, input.Length - suffixToRemove.Length);
            }

            return input;
        }
    }
}
