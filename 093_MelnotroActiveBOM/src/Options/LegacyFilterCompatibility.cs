/*
 * Converts filter strings between the legacy and current forms. FromLegacyFormat rewrites
 * "[RowData.Row.BomItem.Parameters[" to "[" and "\]]" to "]", and EnsureLegacyCompatible returns
 * its input as is.
 */
namespace Melnotro.ActiveBOM.Options
{
    internal static class LegacyFilterCompatibility
    {
        private const string LegacyPrefix = @"[RowData.Row.BomItem.Parameters[";
        private const string LegacyPostfix = @"\]]";
        public static string FromLegacyFormat(string filterString) =>
            filterString
                .Replace(LegacyPrefix, "[")
                .Replace(LegacyPostfix, "]");

        public static string EnsureLegacyCompatible(string filterString) => filterString;
    }
}
