/*
 * Represents a unary or binary operator node in an expression tree, compiling it to a LINQ
 * expression or printing it back as text. Compile compiles both operands against the same context
 * parameter and hands them to the operator. A unary node keeps its operand on the right and leaves
 * the left null.
 */
using System.Linq.Expressions;

namespace Melnotro.BOM.ExpressionEvaluator
{
    public sealed class OperatorExpression : AbstractExpression
    {
        public Operator Operator { get; }
        public AbstractExpression LeftOperand { get; }
        public AbstractExpression RightOperand { get; }

        public OperatorExpression(Operator oper, AbstractExpression leftExpr, AbstractExpression rightExpr)
        {
            Operator = oper;
            LeftOperand = leftExpr;
            RightOperand = rightExpr;
        }

        public OperatorExpression(Operator oper, AbstractExpression unaryExpr) : this(oper , null , unaryExpr)
        {

        }

        public override Expression Compile(ParameterExpression context)
        {
            // LeftOperand is null for unary nodes, so its compiled expression is passed as null.
            return Operator.CompileExpression(LeftOperand?.Compile(context), RightOperand.Compile(context), context);
        }

        public override string ToString()
        {
            string BracketExpression(AbstractExpression expr)
            {
                // Parentheses are added only when the child's Priority is numerically greater than
                // this operator's, e.g. child 3 under parent 2; equal priorities print bare.
                if (expr is OperatorExpression operExpr && operExpr.Operator.Priority > Operator.Priority)
                {
                    return $"({operExpr})";
                }

                return expr?.ToString();
            }

            if (LeftOperand == null)
            {
                string prefix = Operator.Name ?? "";
                // An alphabetic operator name needs a space so it does not run into the operand.
                if (Operator.IsAlphaOperator)
                    prefix += " ";
                return prefix + BracketExpression(RightOperand);
            }
            return $"{BracketExpression(LeftOperand)} {Operator.Name} {BracketExpression(RightOperand)}";
        }
    }
}
