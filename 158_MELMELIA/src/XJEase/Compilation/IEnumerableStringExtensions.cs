/*
 * Turns lines of text into file segments numbered from one.
 */
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Symbols;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Extensions to enumerable string.
    /// </summary>
    public static class IEnumerableStringExtensions
    {
        public static List<FileSegment> ToSegments( this IEnumerable<string> strings )
        {
            if (strings == null)
            {
                return null;
            }
            // Line numbers are one-based, so ["a","b"] gives segments ("a",1) and ("b",2).
            return strings.Select( (lineText, lineIndex) => new FileSegment(lineText, (uint)(lineIndex + 1)))
                          .ToList();
        }
    }
}
