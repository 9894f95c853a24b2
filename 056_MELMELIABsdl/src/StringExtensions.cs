using System;

namespace MELMELIA.Bsdl
{
    internal static class ConformanceVersionExtensions
    {
        /// <summary>
        /// Only the 2013 value counts; any other value, including a newer one, returns false.
        /// </summary>
        public static bool Is2013OrLater(this SpecVersion version) => version == SpecVersion.Std_1149_1_2013;
    }

    internal static class StringExtensions
    {
        /// <summary>
        /// Both helpers ignore case with invariant-culture rules, so results do not depend on the
        /// machine's culture.
        /// </summary>
        public static bool BsdlEquals(this string a, string b) => string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
        public static int BsdlCompare(this string a, string b) => string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase);
    }
}
