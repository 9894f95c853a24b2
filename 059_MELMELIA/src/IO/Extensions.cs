/*
 * String helpers for path and field text that trim spaces and null characters, trailing forward
 * slashes, or a leading drive prefix or double slash.
 */
using System.Xml.Serialization;

namespace MELMELIA.IO
{
    static class Extensions
    {
        public static string TrimNull(this string t)
        {
            return t.Trim(' ', '\0');
        }

        public static string TrimSlash(this string t)
        {
            return t.TrimEnd('/');
        }

        public static string TrimVolume(this string t)
        {
            // "C:/x" becomes "x", while a bare "C:/" has length 3 and is returned unchanged.
            if(t.Length > 3 && t[1] == ':' && t[2] == '/')
            {
                return t.Substring(3);
            }

            if (t.Length > 2 && t[0] == '/' && t[1] == '/')
            {
                return t.Substring(2);
            }

            return t;
        }
    }
}
