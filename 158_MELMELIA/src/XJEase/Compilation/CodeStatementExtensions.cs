/*
 * Renders a single CodeDom statement to its C# source text by writing it through
 * CSharpGenerator.WriteStatement into a StringWriter and returning the collected string.
 */
using System.CodeDom;
using System.IO;

namespace MELMELIA.XJEase.Compilation
{
    internal static class CodeStatementExtensions
    {
        public static string GenerateCode(this CodeStatement stmt)
        {
            using (StringWriter strWriter = new StringWriter())
            {
                CSharpGenerator.WriteStatement(stmt, strWriter);
                return strWriter.ToString();
            }
        }
    }
}
