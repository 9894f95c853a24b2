/*
 * Builds a boolean filter language on top of the expression evaluator. The constructor registers
 * comparison operators and string, grouping and set functions, and each of them turns its already
 * compiled operand expressions into a System.Linq.Expressions tree. Property names in a filter
 * become FilterPropertyExpression nodes, which call the abstract GetPropertyValue at run time, so
 * a subclass only has to say how a name is read from the context object. Evaluate runs the base
 * evaluation and casts its result to bool. None of the operator or function classes keeps state of
 * its own; aligning operand types is left to EnsureType and ToNumericType.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Melnotro.BOM.ExpressionEvaluator;

namespace Melnotro.BOM.Filtering
{
    /// <summary>
    /// A concrete filter must implement GetPropertyValue; the operator and function set comes from
    /// this class.
    /// </summary>
    public abstract class AbstractFilterEvaluator : AbstractExpressionEvaluator
    {
        #region Properties, Attributes and Operators

        /// <summary>
        /// Runs before any derived constructor body, so subclasses inherit every operator and
        /// function registered here.
        /// </summary>
        protected AbstractFilterEvaluator()
        {
            AddOperator(new NotOperator());
            AddOperator(new EqualOperator());
            AddOperator(new NotEqualOperator());
            AddOperator(new GreaterOperator());
            AddOperator(new GreaterEqualOperator());
            AddOperator(new LessOperator());
            AddOperator(new LessEqualOperator());

            AddFunction(new GroupFunction());
            AddFunction(new IsNullFunction());
            AddFunction(new IsNullOrEmptyFunction());
            AddFunction(new ContainsFunction());
            AddFunction(new LikeFunction());
            AddFunction(new StartsWithFunction());
            AddFunction(new EndsWithFunction());

            AddFunction(new BetweenFunction());
            AddFunction(new InFunction());
        }

        #endregion

        #region Evaluate Methods

        public bool Evaluate(AbstractExpression expression, object context = null)
        {
            // This is an unboxing cast, so a filter whose result is not a bool throws
            // InvalidCastException here instead of returning false.
            return (bool)base.Evaluate(expression, context);
        }

        /// <summary>
        /// Each property reference gets a node bound to this evaluator instance, which is how the
        /// nested class reaches the protected abstract lookup.
        /// </summary>
        public override PropertyExpression GetPropertyExpression(string name)
        {
            return new FilterPropertyExpression(this, name);
        }

        /// <summary>
        /// The context is whatever was passed to Evaluate, and may be null because Evaluate
        /// defaults it to null.
        /// </summary>
        protected abstract object GetPropertyValue(string name, object context);

        /// <summary>
        /// This property node hands its value lookup to the owning evaluator, so the tree compiled
        /// from a filter reaches subclass code at evaluation time.
        /// </summary>
        private sealed class FilterPropertyExpression : PropertyExpression
        {
            private readonly AbstractFilterEvaluator evaluator;

            public FilterPropertyExpression(AbstractFilterEvaluator evaluator, string name)
                : base(name)
            {
                this.evaluator = evaluator;
            }

            protected override object GetValue(string name, object context)
            {
                return evaluator.GetPropertyValue(name, context);
            }
        }

        #endregion

        #region Operator

        private class NotOperator : Operator
        {
            public NotOperator()
                : base("Not", new OperatorAritySet(OperatorArity.UnaryPrefix), 1)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // A unary prefix operator receives its single operand as rightExpr, and leftExpr
                // is not read. The operand is coerced to bool so that Expression.Not gives logical
                // negation rather than a bitwise complement.
                return Expression.Not(rightExpr.EnsureType<bool>());
            }
        }

        private class EqualOperator : Operator
        {
            public EqualOperator()
                : base("=", new OperatorAritySet(OperatorArity.Binary), 2)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // Only the left side is converted, to the right side's type, so the right operand
                // decides the comparison type. Expression.Equal throws while the tree is built if
                // the two types still have no equality operator.
                return Expression.Equal(leftExpr.EnsureType(rightExpr.Type), rightExpr);
            }
        }

        private class NotEqualOperator : Operator
        {
            public NotEqualOperator()
                : base("!=", new OperatorAritySet(OperatorArity.Binary), 2)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // Uses the same one-sided conversion as EqualOperator, with the right operand's
                // type winning.
                return Expression.NotEqual(leftExpr.EnsureType(rightExpr.Type), rightExpr);
            }
        }

        private class GreaterOperator : Operator
        {
            public GreaterOperator()
                : base(">", new OperatorAritySet(OperatorArity.Binary), 2)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // Both sides are converted to the type ToNumericType returns for the right
                // operand's type, so in Price > 5 the constant on the right, not the property,
                // decides the type.
                Type type = rightExpr.Type.ToNumericType();

                return Expression.GreaterThan(
                    leftExpr.EnsureType(type),
                    rightExpr.EnsureType(type));
            }
        }

        private class GreaterEqualOperator : Operator
        {
            public GreaterEqualOperator()
                : base(">=", new OperatorAritySet(OperatorArity.Binary), 2)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // Chooses the type the same way as GreaterOperator.
                Type type = rightExpr.Type.ToNumericType();

                return Expression.GreaterThanOrEqual(
                    leftExpr.EnsureType(type),
                    rightExpr.EnsureType(type));
            }
        }

        private class LessOperator : Operator
        {
            public LessOperator()
                : base("<", new OperatorAritySet(OperatorArity.Binary), 2)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // Chooses the type the same way as GreaterOperator.
                Type type = rightExpr.Type.ToNumericType();

                return Expression.LessThan(
                    leftExpr.EnsureType(type),
                    rightExpr.EnsureType(type));
            }
        }

        private class LessEqualOperator : Operator
        {
            public LessEqualOperator()
                : base("<=", new OperatorAritySet(OperatorArity.Binary), 2)
            {
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
            {
                // Chooses the type the same way as GreaterOperator.
                Type type = rightExpr.Type.ToNumericType();

                return Expression.LessThanOrEqual(
                    leftExpr.EnsureType(type),
                    rightExpr.EnsureType(type));
            }
        }

        #endregion

        #region Function

        private class GroupFunction : Function
        {
            public GroupFunction()
                : base("Group")
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // The connective plus at least two operands are required, so Group(AND, a) with a
                // single operand throws here.
                if (paramExpr.Length < 3)
                {
                    throw new Exception("Group function must have three parameters at least.");
                }

                // The first argument must be a ConstantExpression, otherwise this cast throws
                // InvalidCastException. Only "AND", in any letter case, selects AndAlso; every
                // other value falls back to OrElse.
                var operatorType = string.Equals(((System.Linq.Expressions.ConstantExpression)paramExpr[0]).Value.ToString(), "AND", StringComparison.OrdinalIgnoreCase)
                    ? ExpressionType.AndAlso
                    : ExpressionType.OrElse;

                Expression groupExpression = paramExpr[1];

                // Operands are folded left to right, so Group(OR, a, b, c) builds ((a || b) || c),
                // and evaluation stops at the first operand that settles the result.
                for (int i = 2; i < paramExpr.Length; i++)
                {
                    groupExpression = Expression.MakeBinary(operatorType, groupExpression, paramExpr[i]);
                }

                return groupExpression;
            }
        }

        private class IsNullOrEmptyFunction : Function
        {
            public IsNullOrEmptyFunction()
                : base("IsNullOrEmpty", 1)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // The argument is coerced to string and passed to the static string.IsNullOrEmpty,
                // so both null and "" give true.
                return Expression.Call(
                        typeof(string).GetMethod("IsNullOrEmpty"),
                        paramExpr[0].EnsureType<string>());
            }
        }

        private class IsNullFunction : Function
        {
            public IsNullFunction()
                : base("IsNull", 1)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // The comparison is against a null constant typed as object, so the test is
                // reference equality with null.
                return Expression.Equal(paramExpr[0], Expression.Constant(null, typeof(object)));
            }
        }

        private class ContainsFunction : Function
        {
            public ContainsFunction()
                : base("Contains", 2)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // Contains is an instance call on the first argument, so that argument is the text
                // searched and the second is the substring. The match is ordinal and
                // case-sensitive, and a null first argument throws NullReferenceException at run
                // time.
                MethodInfo method = typeof(string).GetMethod("Contains", new[] { typeof(string) });
                return Expression.Call(
                        paramExpr[0].EnsureType<string>(),
                        method,
                        paramExpr[1].EnsureType<string>());
            }
        }

        private class LikeFunction : Function
        {
            public LikeFunction()
                : base("Like", 2)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                MethodInfo replaceMethod =
                    typeof(string).GetMethod("Replace", new[] { typeof(string), typeof(string) });

                // Every '%' in the second argument is replaced with ".*", and the result is used as
                // a regular expression pattern. For example, "AB%" becomes "AB.*". The first
                // argument is the input text and the rewritten second argument is the pattern, so
                // the argument order matters.
                MethodCallExpression replaceCallExpression = Expression.Call(
                    paramExpr[1].EnsureType<string>(),
                    replaceMethod,
                    Expression.Constant("%"),
                    Expression.Constant(".*"));

                // The pattern is anchored at both ends, so it must match the whole input.
                MethodCallExpression anchoredPatternExpression = Expression.Call(
                    typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string), typeof(string) }),
                    Expression.Constant("^(?:"),
                    replaceCallExpression,
                    Expression.Constant(")$"));

                // Regex.IsMatch takes the input first and the pattern second. The non-capturing
                // group keeps alternation inside the anchors: "A|B%" becomes "^(?:A|B.*)$", so
                // "ABX" fails, whereas the ungrouped "^A|B.*$" would match its "BX".
                return Expression.Call(
                    typeof(Regex).GetMethod("IsMatch", new[] { typeof(string), typeof(string) }),
                    paramExpr[0].EnsureType<string>(),
                    anchoredPatternExpression);
            }
        }

        private class StartsWithFunction : Function
        {
            public StartsWithFunction()
                : base("StartsWith", 2)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // StartsWith(string) compares using the current culture, unlike Contains, and it
                // is called on the first argument.
                MethodInfo method = typeof(string).GetMethod("StartsWith", new[] { typeof(string) });
                return Expression.Call(
                        paramExpr[0].EnsureType<string>(),
                        method,
                        paramExpr[1].EnsureType<string>());
            }
        }

        private class EndsWithFunction : Function
        {
            public EndsWithFunction()
                : base("EndsWith", 2)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // EndsWith(string) also compares using the current culture, and a null first
                // argument throws at run time.
                MethodInfo method = typeof(string).GetMethod("EndsWith", new[] { typeof(string) });
                return Expression.Call(
                        paramExpr[0].EnsureType<string>(),
                        method,
                        paramExpr[1].EnsureType<string>());
            }
        }

        private class BetweenFunction : Function
        {
            public BetweenFunction()
                : base("Between", 3)
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                // The parameters are taken positionally as value, lower bound and upper bound.
                Expression variableExpr = paramExpr[0];
                Expression lowerExpr = paramExpr[1];
                Expression upperExpr = paramExpr[2];

                // Both bounds are inclusive, and the two tests are joined with AndAlso, so the
                // upper test is skipped when the lower one fails. The value is converted
                // separately to each bound's type, which makes Between(Qty, 1, 10) true for 1 and
                // for 10 themselves.
                return Expression.AndAlso(
                        Expression.GreaterThanOrEqual(
                            variableExpr.EnsureType(lowerExpr.Type),
                            lowerExpr),
                        Expression.LessThanOrEqual(
                            variableExpr.EnsureType(upperExpr.Type),
                            upperExpr)
                        );
            }
        }

        private class InFunction : Function
        {
            /// <summary>
            /// Unlike the other functions, no count follows the name here; the loop below handles
            /// any number of listed values.
            /// </summary>
            public InFunction()
                : base("In")
            {
            }

            public override Expression CompileExpression(Expression[] paramExpr, ParameterExpression context)
            {
                Expression variableExpr = paramExpr[0];
                Expression equalityExpr = null;

                // Each value adds one equality test chained with OrElse, so In(x, 1, 2, 3) builds
                // ((x == 1) || (x == 2)) || (x == 3). The variable is converted again to each
                // value's type, so every item is compared in its own type.
                for (int i = 1; i < paramExpr.Length; i++)
                {
                    Expression compareExpr = paramExpr[i];

                    BinaryExpression currentCompareExpr = Expression.Equal(
                        variableExpr.EnsureType(compareExpr.Type),
                        compareExpr);

                    equalityExpr = equalityExpr != null ?
                        Expression.OrElse(equalityExpr, currentCompareExpr) :
                        currentCompareExpr;
                }

                // With only the variable and no values, the loop never runs and null is returned.
                return equalityExpr;
            }
        }

        #endregion
    }
}
