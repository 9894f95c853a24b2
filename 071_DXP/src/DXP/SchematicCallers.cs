using System;
using System.IO;
using System.Text;

namespace DXP
{
    /// <summary>
    /// Folders of the UI themes: the themes the product installs sit in "Themes" under the
    /// Melnotro system folder.
    /// </summary>
    public static class DxpThemeManager
    {
        public static string SpecialFolderMelnotroTheme
        {
            get
            {
                var system = GlobalVars.Client?.GetClientAPI()?.SpecialFolder_MelnotroSystem() ?? string.Empty;
                return Path.Combine(system, "Themes");
            }
        }
    }

    /// <summary>
    /// Values placed in a "Name=Value|Name2=Value2" parameter string.
    /// </summary>
    public static class Parameter
    {
        /// <summary>
        /// Makes a value safe inside a parameter string: "%" becomes "%25", "|" becomes "%7C" and
        /// "=" becomes "%3D"; DecodeValue reverses it.
        /// </summary>
        public static string EncodeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? string.Empty;
            }
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '%': sb.Append("%25"); break;
                    case '|': sb.Append("%7C"); break;
                    case '=': sb.Append("%3D"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        public static string DecodeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value ?? string.Empty;
            }
            return value.Replace("%7C", "|").Replace("%7c", "|").Replace("%3D", "=").Replace("%3d", "=").Replace("%25", "%");
        }
    }
}
