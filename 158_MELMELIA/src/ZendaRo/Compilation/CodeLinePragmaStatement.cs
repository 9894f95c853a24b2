using System.CodeDom;

namespace MELMELIA.ZendaRo.Compilation
{
    internal class CodeLinePragmaStatement : CodeSnippetStatement
    {
        public CodeLinePragmaStatement(LinePragmaLocation location)
        {
            Value = "\t\t" + location.ToString();
        }
    }
}
