namespace MELMELIA.Bsdl.Validation
{
    /// <summary>
    /// References to rules of the BSDL standards, in the form the error collection takes
    /// ("1149.1-2001 B.8.14.4u"); each name spells its reference (REF_IEEE_1149_1_2001_b_8_14_4u).
    /// </summary>
    internal static class SpecReferences
    {
        public const string REF_IEEE_1149_1_2001_b_8_14h = "1149.1-2001 B.8.14h";
        public const string REF_IEEE_1149_1_2001_b_8_14_4b = "1149.1-2001 B.8.14.4b";
        public const string REF_IEEE_1149_1_2001_b_8_14_4c = "1149.1-2001 B.8.14.4c";
        public const string REF_IEEE_1149_1_2001_b_8_14_4d = "1149.1-2001 B.8.14.4d";
        public const string REF_IEEE_1149_1_2001_b_8_14_4i = "1149.1-2001 B.8.14.4i";
        public const string REF_IEEE_1149_1_2001_b_8_14_4j = "1149.1-2001 B.8.14.4j";
        public const string REF_IEEE_1149_1_2001_b_8_14_4k = "1149.1-2001 B.8.14.4k";
        public const string REF_IEEE_1149_1_2001_b_8_14_4l = "1149.1-2001 B.8.14.4l";
        public const string REF_IEEE_1149_1_2001_b_8_14_4m = "1149.1-2001 B.8.14.4m";
        public const string REF_IEEE_1149_1_2001_b_8_14_4n = "1149.1-2001 B.8.14.4n";
        public const string REF_IEEE_1149_1_2001_b_8_14_4u = "1149.1-2001 B.8.14.4u";
        public const string REF_IEEE_1149_1_2001_b_8_14_4v = "1149.1-2001 B.8.14.4v";
        public const string REF_IEEE_1149_1_2001_b_8_14_4w = "1149.1-2001 B.8.14.4w";
        public const string REF_IEEE_1149_1_2013_b_8_13_1u = "1149.1-2013 B.8.13.1u";
        public const string REF_IEEE_1149_1_2013_b_8_14_1b = "1149.1-2013 B.8.14.1b";
        public const string REF_IEEE_1149_1_2013_b_8_14_1c = "1149.1-2013 B.8.14.1c";
        public const string REF_IEEE_1149_1_2013_b_8_14_1i = "1149.1-2013 B.8.14.1i";
        public const string REF_IEEE_1149_1_2013_b_8_14_1j = "1149.1-2013 B.8.14.1j";
        public const string REF_IEEE_1149_1_2013_b_8_14_1u = "1149.1-2013 B.8.14.1u";
        public const string REF_IEEE_1149_1_2013_b_8_14_1x = "1149.1-2013 B.8.14.1x";
        public const string REF_IEEE_1149_1_2013_b_8_14_1y = "1149.1-2013 B.8.14.1y";
        public const string REF_IEEE_1149_1_2013_b_8_14_1cc = "1149.1-2013 B.8.14.1cc";
    }
}
