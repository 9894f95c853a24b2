/*
 * Four ways a function call can appear in XJEase code.
 */
using System.CodeDom;

namespace MELMELIA.XJEase.Compilation
{
    internal enum FunctionCallType
    {
        Expression,
        BareInExpression,
        StatementSingleBrackets,
        StatementDoubleBrackets
    }
}
