using System.Collections.Generic;
using System.CodeDom;

namespace MELMELIA.XJEase.Compilation.Parser
{
    // Allows delaying of adding CodeStatement object to a CodeConditionStatement object due to its
    // additive nature that is used to build if-else-if-else conditional statements. This is needed
    // because we need to wait until the parser knows something is wrong with the sequence of if-else
    // statements, in which case we don't want to add the offending else to the conditional as that would
    // result in re-parses failing with the initial error. Rather, the error is retained in the
    // CodeConditionStatement object and reported to the user by the writer.
    internal struct ElseClause
    {
        public readonly List<CodeStatement> Statements;
        public readonly int LineNo;

        /// <summary>
        /// Only a null list counts as empty; a clause holding an empty statement list does not.
        /// </summary>
        public bool IsEmpty => Statements == null;

        public ElseClause(List<CodeStatement> stmts, int lineNo)
        {
            Statements = stmts;
            LineNo = lineNo;
        }
    }
}
