/*
 * String extensions: SameText compares ordinally and ignores case, so two nulls are equal but null
 * and "" are not; IsNullOrWhiteSpace forwards to the framework check.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Helpers
{
    internal static class StringHelper
    {
        internal static bool SameText(this string str1, string str2)
        {
            return string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsNullOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }
    }
}
