using System;

namespace MELMELIA.Bsdl
{
    internal static class ConformanceVersionExtensions
    {
        /// <summary>
        /// 1149.1-2013 and 1149.6-2015, which stacks on it, count; any older edition or package
        /// returns false.
        /// </summary>
        public static bool Is2013OrLater(this SpecVersion version) => version == SpecVersion.Std_1149_1_2013 || version == SpecVersion.Std_1149_6_2015;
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
