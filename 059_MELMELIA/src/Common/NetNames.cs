/*
 * Tells generated net names apart from meaningful ones, and builds a name for a net created for a
 * single pin.
 */
using System.Text.RegularExpressions;
using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
    public static class NetNames
    {
        private const string CreatedNetPrefix = "__Created__";
        /// <summary>
        /// Whitespace in the pattern is ignored, so it matches "N", "$" or "$" with a digit and
        /// "N", then three or more digits and an optional underscore with digits, such as "N00123"
        /// or "$1N456_2".
        /// </summary>
        private static readonly Regex m_badNetName = new Regex(@"^ (N|\$|\$\dN) \d{3,} (_\d+)?  $",
                                                               RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace |
                                                               RegexOptions.ExplicitCapture);

        public static bool IsGoodNetName(string name)
        {
            return !name.StartsWith(CreatedNetPrefix) && !m_badNetName.IsMatch(name);
        }

        public static bool HasGoodNetName(NCNet net)
        {
            return IsGoodNetName(net.Name);
        }

        public static string CreateForPin(NCPin pin, string prefix=null)
        {
            // With no prefix, pin 3 of component U1 gives "__Created__U1.3", which IsGoodNetName
            // then rejects.
            prefix = prefix ?? CreatedNetPrefix;
            return prefix + pin.Component.Reference + "." + pin.PinNum;
        }
    }
}
