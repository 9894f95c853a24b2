using System;
using MELMELIA.Bsdl.Lexer;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Bsdl.Parser
{
    internal static class BsdlSpecification
    {
        /// <summary>
        /// Identifies a BSDL specification by name.
        /// </summary>
        /// <param name="id">The identifier for a specification to be identified.</param>
        /// <returns>The identified specification, or <see cref="SpecVersion.Unknown" /> if unidentified.</returns>
        public static SpecVersion Identify(string id)
        {
            // Matching ignores case, so "std_1149_1_2001" and "STD_1149_1_2001" identify the same
            // specification.
            switch (id.ToUpperInvariant())
            {
                case "STD_1149_1_1990": return SpecVersion.Std_1149_1_1990;
                case "STD_1149_1_1994": return SpecVersion.Std_1149_1_1994;
                case "STD_1149_1_2001": return SpecVersion.Std_1149_1_2001;
                case "STD_1149_1_2013": return SpecVersion.Std_1149_1_2013;
                case "STD_1532_2001": return SpecVersion.Std_1532_2001;
                case "STD_1149_6_2003": return SpecVersion.Std_1149_6_2003;
                case "STD_1149_6_2015": return SpecVersion.Std_1149_6_2015;
                case "STD_1149_7_2009": return SpecVersion.Std_1149_7_2009;
            }

            // Any unrecognised name falls through to Unknown rather than throwing, so callers must
            // check for it.
            return SpecVersion.Unknown;
        }
    }
}
