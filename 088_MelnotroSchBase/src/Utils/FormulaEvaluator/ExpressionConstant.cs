/*
 * Marks a run of delimiter characters, such as operators and brackets, whose value is its trimmed
 * text.
 */
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public class ExpressionConstant : ExpressionElement
    {
        public const string ScriptFunctionName = "CalculateFormula";
    }
}
