namespace Melnotro.BOM.ExpressionEvaluator
{
    /// <summary>
    /// Number of operands an operator takes.
    /// </summary>
    public enum OperatorArity
    {
        Unary = 0,
        Binary = 1,
        // Name used by the filter operators for a prefix unary operator.
        UnaryPrefix = Unary,
    }
}
