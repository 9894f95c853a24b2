/*
 * Parses "#line N \"file\"" directives into a FileLocation and returns FileLocation.Empty for any
 * other line.
 */
using System.Text.RegularExpressions;

using MELMELIA.Common;


namespace MELMELIA.XJEase.Compilation
{
    internal static class CodeFormatting
    {
        public static FileLocation ExtractFileLocation(string line)
        {
            var match = m_filePragma.Match(line);
            if (match.Success)
            {
                return new FileLocation(match.Groups[2].Value, uint.Parse(match.Groups[1].Value));
            }
            else
            {
                return FileLocation.Empty;
            }
        }

        /// <summary>
        /// Regex used to parse file-location preprocessor directives.
        /// </summary>
        private static readonly Regex m_filePragma = new Regex(@"^\s*#line\s+(\d+)\s+""(.*?)""");
    }
}
