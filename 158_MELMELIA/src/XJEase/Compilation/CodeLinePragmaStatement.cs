/*
 * Wraps a location's string form as a snippet statement indented by two tabs.
 */
using System.CodeDom;

namespace MELMELIA.XJEase.Compilation
{
    internal class CodeLinePragmaStatement : CodeSnippetStatement
    {
        public CodeLinePragmaStatement(LinePragmaLocation location)
        {
            Value = "\t\t" + location.ToString();
        }
    }
}
