/*
 * Treats a non-null string that begins with '=' as a formula.
 */
namespace Melnotro.Sch.Base.Utils.FormulaEvaluator
{
    public static class FormulasUtils
    {
        public static bool IsFormulaString(string value)
        {
            return value != null && value.StartsWith("=");
        }
    }
}
