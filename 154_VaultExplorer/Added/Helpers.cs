namespace VaultExplorer.Common.RevisionAspects.Utils
{
    public static class Helpers
    {
        /// <summary>The host's schematic server; null while it is not loaded.</summary>
        public static Rt_Schematic.ISch_ServerInterface SchServer => global::SCH.GlobalVars.SchServer;

        /// <summary>The letter of a component part: 0 gives "A", 25 "Z", 26 "AA".</summary>
        public static string IndexToLetter(int index)
        {
            var text = string.Empty;
            for (var i = index; i >= 0; i = i / 26 - 1)
            {
                text = (char)('A' + i % 26) + text;
            }
            return text;
        }
    }
}
