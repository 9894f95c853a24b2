using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Melnotro.Sdk.DxpAppServer;

namespace VaultExplorer.Common.Utils
{
    /// <summary>
    /// Parameter names as the vault's search index writes its field names.
    /// </summary>
    public static class EncodingUtils
    {
        private static readonly Regex EncodedChar = new Regex("_x([0-9A-Fa-f]{4})_");

        public static string EncodeVaultParameterName(string name) => name.ToHexEncodedSpecialChars();

        public static string DecodeVaultParameterName(string field)
        {
            return EncodedChar.Replace(field ?? string.Empty, m => ((char)int.Parse(m.Groups[1].Value, NumberStyles.HexNumber)).ToString());
        }
    }

    public static class ParameterNameConverter
    {
        /// <summary>The mark that ends the name of a dynamic (part choice) parameter.</summary>
        public const string DynamicParameterMark = "D^n@m1c";

        /// <summary>
        /// The caption of a parameter's column: its decoded name without the dynamic-parameter mark.
        /// </summary>
        public static string ConvertParameterToColumnName(string name)
        {
            var text = EncodingUtils.DecodeVaultParameterName(name);
            return text.EndsWith(DynamicParameterMark, StringComparison.Ordinal) ? text.Substring(0, text.Length - DynamicParameterMark.Length) : text;
        }
    }
}
