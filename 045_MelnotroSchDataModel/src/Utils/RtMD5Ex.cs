/*
 * Hashes a string's bytes in the platform default encoding and returns the digest as uppercase
 * hex, two characters per byte.
 */
using System.Text;
using DXP;

namespace Melnotro.Sch.DataModel.Utils
{
    public static class RtMD5Ex
    {
        public static string FullStringMD5Digest(this string s)
        {
            var hash = NativeMD5.GetHash(Encoding.Default.GetBytes(s));
            var result = new StringBuilder();
            foreach (var t in hash)
            {
                result.Append(t.ToString("X2"));
            }
            return result.ToString();
        }
    }
}
