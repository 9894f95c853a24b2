/*
 * Derives sheet ids from hierarchy id strings and parses sheet numbers from sheet ids.
 */
using System.Linq;
using Lordalia.DB;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    internal static class LordaliaObjectExtensions
    {
        // The sheet id is the HierarchyIdString up to its last '.', e.g. "sht2/IEC3" from "sht2/IEC3.linesegtag6".

        public static string GetSheetId(this IZDG_SchComponent cmp)
        {
            return GetSheetIdFromHierarchyIdString(cmp.HierarchyIdString);
        }

        public static string GetSheetId(this IZDG_SchNet net)
        {
            return GetSheetIdFromHierarchyIdString(net.HierarchyIdString);
        }

        /// <summary>
        /// Takes the last '/' segment, drops its first three characters and parses the rest, e.g.
        /// "sht12" gives 12.
        /// </summary>
        public static int GetSheetNumberFromId(this string sheetId)
        {
            var sheetString = sheetId?.Split('/')?.Last();
            // Null ids, segments shorter than four characters and non-numeric text all give -1.
            if (sheetString == null || sheetString.Length < 4)
                return -1;
            if (int.TryParse(sheetString.Substring(3), out var ret))
                return ret;
            return -1;
        }

        private static string GetSheetIdFromHierarchyIdString(string hierarchyIdString)
        {
            // Get everything up to the last .[...]
            var sep = hierarchyIdString?.LastIndexOf('.') ?? -1;
            // A null id, or one without a '.', gives an empty sheet id.
            if (sep < 0)
                return "";
            return hierarchyIdString.Substring(0, sep);
        }
    }
}
