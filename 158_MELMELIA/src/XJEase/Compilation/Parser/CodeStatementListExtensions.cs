using System.CodeDom;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.Parser
{
    internal static class CodeStatementListExtensions
    {
        public static void Add(this List<CodeStatement> list, XJEaseStatement stmt, FileLocation location)
        {
            // Single takes precedence over Multiple. When both are null, nothing is added.
            if (stmt.Single != null)
            {
                if (stmt.Single.LinePragma == null && location.IsEmpty == false)
                {
                    stmt.Single.LinePragma = location.ToCodeLinePragma(0);
                }
                list.Add(stmt.Single);
            }
            else if (stmt.Multiple != null)
            {
                foreach (CodeStatement codeStatement in stmt.Multiple)
                {
                    if (codeStatement != null)
                    {
                        if (codeStatement.LinePragma == null && location.IsEmpty == false)
                        {
                            codeStatement.LinePragma = location.ToCodeLinePragma(0);
                        }
                        list.Add(codeStatement);
                    }
                }
            }
        }
    }
}
