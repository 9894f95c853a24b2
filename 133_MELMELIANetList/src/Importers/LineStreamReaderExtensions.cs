/*
 * Adds Scan, which reads lines from the reader until one matches the pattern and returns it, or
 * returns null if the input ends first.
 */
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal static class LineStreamReaderExtensions
    {
        public static string Scan(this LineStreamReader reader, string pattern)
        {
            return Scan(reader, new Regex(pattern));
        }

        public static string Scan(this LineStreamReader reader, Regex regex)
        {
            return reader.ReadAllLines().FirstOrDefault(line => regex.IsMatch(line));
        }
    }
}
