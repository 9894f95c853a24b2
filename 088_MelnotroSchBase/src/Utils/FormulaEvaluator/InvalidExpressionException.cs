/*
 * Signals a token that starts with a digit but is not a number; FormulaEvaluator reports it as
 * "#NAME?".
 */
namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    internal class InvalidExpressionException : System.Exception
    {
        public InvalidExpressionException() : base()
        {

        }
    }
}
