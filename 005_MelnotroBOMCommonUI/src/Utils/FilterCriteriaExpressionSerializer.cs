/*
 * Translates between the evaluator's AbstractExpression trees and DevExpress CriteriaOperator
 * trees. Serialize walks an expression tree and builds criteria. Deserialize walks criteria and
 * rebuilds expressions through the evaluator given to the constructor, which supplies the operator
 * and function definitions. Operator and function names are mapped by paired static dictionaries,
 * one per direction, so a name missing from them makes the conversion throw. Group, is-null,
 * between, in and like are evaluator functions on one side and dedicated DevExpress operators on
 * the other, and each is translated back symmetrically.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.BOM.ExpressionEvaluator;

using DevExpress.Data.Filtering;

namespace Melnotro.BOM.Common.UI.Utils
{
    public sealed class FilterCriteriaExpressionSerializer : AbstractExpressionSerializer<CriteriaOperator>
    {
        /// <summary>
        /// Used only when deserializing, to look up operator and function definitions and to create
        /// property and constant expressions. The serialize direction never touches it.
        /// </summary>
        private AbstractExpressionEvaluator Evaluator { get; }

        #region Conversion dictionaries
        /// <summary>
        /// The text-to-type maps use case-insensitive keys, so "not", "and" or "or" are accepted in
        /// any casing, while the reverse maps always emit one fixed spelling. Only Not is mapped
        /// here; IsNull is handled separately as a function.
        /// </summary>
        private static readonly Dictionary<string, UnaryOperatorType> StringToUnaryOperatorType = new Dictionary<string, UnaryOperatorType>(StringComparer.OrdinalIgnoreCase)
        {
            { "Not", UnaryOperatorType.Not }
        };

        private static readonly Dictionary<UnaryOperatorType, string> UnaryOperatorTypeToString = new Dictionary<UnaryOperatorType, string>
        {
            { UnaryOperatorType.Not, "Not" }
        };

        /// <summary>
        /// Only the six comparison operators are covered. Any other binary operator type, such as
        /// arithmetic or bitwise ones, throws KeyNotFoundException in either direction.
        /// </summary>
        private static readonly Dictionary<string, BinaryOperatorType> StringToBinaryOperatorType = new Dictionary<string, BinaryOperatorType>(StringComparer.OrdinalIgnoreCase)
        {
            { "=", BinaryOperatorType.Equal },
            { "!=", BinaryOperatorType.NotEqual },
            { ">", BinaryOperatorType.Greater },
            { ">=", BinaryOperatorType.GreaterOrEqual },
            { "<", BinaryOperatorType.Less },
            { "<=", BinaryOperatorType.LessOrEqual }
        };

        private static readonly Dictionary<BinaryOperatorType, string> BinaryOperatorTypeToString = new Dictionary<BinaryOperatorType, string>
        {
            { BinaryOperatorType.Equal, "=" },
            { BinaryOperatorType.NotEqual, "!=" },
            { BinaryOperatorType.Greater, ">" },
            { BinaryOperatorType.GreaterOrEqual, ">=" },
            { BinaryOperatorType.Less, "<" },
            { BinaryOperatorType.LessOrEqual, "<=" }
        };

        /// <summary>
        /// Group types travel as the constant first parameter of a Group function; only And and Or
        /// are supported.
        /// </summary>
        private static readonly Dictionary<string, GroupOperatorType> StringToGroupOperatorType = new Dictionary<string, GroupOperatorType>(StringComparer.OrdinalIgnoreCase)
        {
            { "AND", GroupOperatorType.And },
            { "OR", GroupOperatorType.Or }
        };

        private static readonly Dictionary<GroupOperatorType, string> GroupOperatorTypeToString = new Dictionary<GroupOperatorType, string>
        {
            { GroupOperatorType.And, "AND" },
            { GroupOperatorType.Or, "OR" }
        };

        /// <summary>
        /// Built-in DevExpress functions reachable through a generic function call. Like is absent
        /// because it travels as a custom function.
        /// </summary>
        private static readonly Dictionary<string, FunctionOperatorType> StringToFunctionOperatorType = new Dictionary<string, FunctionOperatorType>(StringComparer.OrdinalIgnoreCase)
        {
            { "IsNullOrEmpty", FunctionOperatorType.IsNullOrEmpty },
            { "Contains", FunctionOperatorType.Contains },
            { "StartsWith", FunctionOperatorType.StartsWith },
            { "EndsWith", FunctionOperatorType.EndsWith }
        };

        private static readonly Dictionary<FunctionOperatorType, string> FunctionOperatorTypeToString = new Dictionary<FunctionOperatorType, string>
        {
            { FunctionOperatorType.IsNullOrEmpty, "IsNullOrEmpty" },
            { FunctionOperatorType.Contains, "Contains" },
            { FunctionOperatorType.StartsWith, "StartsWith" },
            { FunctionOperatorType.EndsWith, "EndsWith" }
        };
        #endregion  //Conversion dictionaries

        public FilterCriteriaExpressionSerializer(AbstractExpressionEvaluator evaluator)
        {
            Evaluator = evaluator;
        }

        #region AbstractExpressionSerializer<CriteriaOperator> Members
        /// <summary>
        /// Recursively converts an expression tree to criteria. Unsupported node kinds raise
        /// BomException, and unmapped operator or function names raise KeyNotFoundException from
        /// the dictionaries.
        /// </summary>
        public override CriteriaOperator Serialize(AbstractExpression expression)
        {
            return GetOperator(expression);
        }

        /// <summary>
        /// Reverse of Serialize, dispatching on the runtime type of each criteria node.
        /// </summary>
        public override AbstractExpression Deserialize(CriteriaOperator expression)
        {
            return GetExpression(expression);
        }
        #endregion

        #region Supporting Methods
        private CriteriaOperator GetOperator(AbstractExpression expression)
        {
            switch (expression)
            {
                case OperatorExpression operatorExpression:
                    return GetOperator(operatorExpression);
                case FunctionExpression functionExpression:
                    return GetOperator(functionExpression);
                case PropertyExpression propertyExpression:
                    return GetOperator(propertyExpression);
                case ConstantExpression constantExpression:
                    return GetOperator(constantExpression);
            }
            // Any other expression subtype ends the whole conversion with a BomException naming
            // its type.
            throw new BomException($"Unknown expression found: {expression.GetType()}");
        }

        private CriteriaOperator GetOperator(OperatorExpression operatorExpression)
        {
            // Unary operator
            if (operatorExpression.LeftOperand == null)
            {
                // A missing left operand marks a unary operator. Its name must be Not in some
                // casing, and only the right operand is converted.
                return new UnaryOperator(StringToUnaryOperatorType[operatorExpression.Operator.Name],
                                         GetOperator(operatorExpression.RightOperand));
            }

            // Example: operator ">=" with property Qty and constant 5 becomes
            // BinaryOperator(OperandProperty("Qty"), OperandValue(5), GreaterOrEqual).
            return new BinaryOperator(GetOperator(operatorExpression.LeftOperand),
                                      GetOperator(operatorExpression.RightOperand),
                                      StringToBinaryOperatorType[operatorExpression.Operator.Name]);
        }

        private CriteriaOperator GetOperator(FunctionExpression functionExpression)
        {
            // The name is upper-cased so the special cases below match regardless of the
            // function's casing.
            string lowerCasedName = functionExpression.Function.Name.ToUpperInvariant();
            switch (lowerCasedName)
            {
                case "GROUP":
                    // Parameter 0 must be a ConstantExpression holding AND or OR; any other node
                    // type fails the cast. Example: Group("or", A, B) becomes GroupOperator(Or,
                    // [A, B]).
                    string groupOperatorTypeString = ((ConstantExpression)functionExpression.Parameters[0]).Value.ToString();
                    // Every parameter after the first becomes one operand of the group.
                    var operands = functionExpression.Parameters.Skip(1).Select(GetOperator);
                    return new GroupOperator(StringToGroupOperatorType[groupOperatorTypeString], operands);
                case "ISNULL":
                    // IsNull is a function on the expression side but a unary operator in
                    // DevExpress; GetExpression(UnaryOperator) maps it back.
                    return new UnaryOperator(UnaryOperatorType.IsNull, GetOperator(functionExpression.Parameters[0]));
                case "BETWEEN":
                    // Parameters are ordered as tested value, lower bound, upper bound, matching
                    // BetweenOperator's TestExpression, BeginExpression and EndExpression.
                    return new BetweenOperator(GetOperator(functionExpression.Parameters[0]),
                                               GetOperator(functionExpression.Parameters[1]),
                                               GetOperator(functionExpression.Parameters[2]));
                case "IN":
                    // Parameter 0 is the tested value and each later parameter is one candidate,
                    // so In(x, 1, 2) becomes x In (1, 2).
                    var inoperands = functionExpression.Parameters.Skip(1).Select(GetOperator);
                    return new InOperator(GetOperator(functionExpression.Parameters[0]), inoperands);
                case "LIKE":
                    // Like has no built-in mapping here, so it is encoded as a custom function
                    // whose first operand is the constant name "Like".
                    // GetExpression(FunctionOperator) recognises exactly this shape on the way
                    // back.
                    return new FunctionOperator(FunctionOperatorType.Custom,
                        new ConstantValue("Like"),
                        GetOperator(functionExpression.Parameters[0]),
                        GetOperator(functionExpression.Parameters[1]));
            }

            // All other functions convert every parameter and then look up the original name,
            // case-insensitively. Names outside the function map throw KeyNotFoundException.
            var operators = functionExpression.Parameters.Select(GetOperator).ToArray();
            return new FunctionOperator(StringToFunctionOperatorType[functionExpression.Function.Name], operators);
        }

        private CriteriaOperator GetOperator(PropertyExpression propertyExpression)
        {
            // Property and constant leaves map one-to-one onto DevExpress operands, carrying only
            // the name or the value.
            return new OperandProperty(propertyExpression.Name);
        }

        private CriteriaOperator GetOperator(ConstantExpression constantExpression)
        {
            return new OperandValue(constantExpression.Value);
        }

        private AbstractExpression GetExpression(CriteriaOperator oper)
        {
            // ConstantValue derives from OperandValue, so constants such as the name inside the
            // Like encoding reach the last case.
            switch (oper)
            {
                case GroupOperator operators:
                    return GetExpression(operators);
                case UnaryOperator unaryOperator:
                    return GetExpression(unaryOperator);
                case BinaryOperator binaryOperator:
                    return GetExpression(binaryOperator);
                case FunctionOperator functionOperator:
                    return GetExpression(functionOperator);
                case BetweenOperator betweenOperator:
                    return GetExpression(betweenOperator);
                case InOperator inOperator:
                    return GetExpression(inOperator);
                case OperandProperty operandProperty:
                    return GetExpression(operandProperty);
                case OperandValue operandValue:
                    return GetExpression(operandValue);
            }
            // Other criteria types, such as aggregates or joins, are rejected with a BomException.
            throw new BomException($"Unknown operator found: {oper.GetType()}");
        }

        private AbstractExpression GetExpression(GroupOperator groupOperator)
        {
            // Rebuilds the Group call with the group type as a constant first, then each converted
            // operand, the inverse of the GROUP case in GetOperator.
            var function = Evaluator.FindFunction("Group");
            var expressions = new List<AbstractExpression> { Evaluator.GetConstantExpression((GroupOperatorTypeToString[groupOperator.OperatorType])) };
            expressions.AddRange(groupOperator.Operands.Select(GetExpression));
            return function.GetExpression(expressions);
        }

        private AbstractExpression GetExpression(UnaryOperator unaryOperator)
        {
            var operand = GetExpression(unaryOperator.Operand);
            // IsNull returns to the IsNull function. Every other unary type goes through the
            // operator map, which accepts only Not.
            if (unaryOperator.OperatorType == UnaryOperatorType.IsNull)
                return Evaluator.FindFunction("IsNull").GetExpression(operand);

            return Evaluator.FindOperator(UnaryOperatorTypeToString[unaryOperator.OperatorType]).GetExpression(operand);
        }

        private AbstractExpression GetExpression(BinaryOperator binaryOperator)
        {
            // Operator definitions are found by symbol text; for example, NotEqual looks up the
            // evaluator operator "!=".
            return Evaluator.FindOperator(BinaryOperatorTypeToString[binaryOperator.OperatorType])
                .GetExpression(GetExpression(binaryOperator.LeftOperand), GetExpression(binaryOperator.RightOperand));
        }

        private AbstractExpression GetExpression(FunctionOperator functionOperator)
        {
            // Recognises only the Like shape written by GetOperator: three operands, the first a
            // ConstantValue whose string is "Like" in any casing. Other custom functions fall
            // through and fail the map lookup below, because Custom has no entry.
            if (functionOperator.OperatorType == FunctionOperatorType.Custom && functionOperator.Operands.Count == 3)
            {
                if (functionOperator.Operands[0] is ConstantValue constant)
                {
                    var name = constant.Value as string;
                    if (name != null && string.Equals(name, "Like", StringComparison.OrdinalIgnoreCase))
                        return Evaluator.FindFunction("Like", 2)
                            .GetExpression(GetExpression(functionOperator.Operands[1]), GetExpression(functionOperator.Operands[2]));
                }
            }

            // Operands are converted first so their count can select the function definition
            // together with the name.
            var operands = functionOperator.Operands.Select(GetExpression).ToArray();

            return Evaluator.FindFunction(FunctionOperatorTypeToString[functionOperator.OperatorType], operands.Length)
                .GetExpression(operands);
        }

        private AbstractExpression GetExpression(BetweenOperator betweenOperator)
        {
            // Arguments are passed in test, begin, end order to mirror the BETWEEN case of
            // GetOperator.
            return Evaluator.FindFunction("Between")
                .GetExpression(GetExpression(betweenOperator.TestExpression),
                               GetExpression(betweenOperator.BeginExpression),
                               GetExpression(betweenOperator.EndExpression));
        }

        private AbstractExpression GetExpression(InOperator inOperator)
        {
            // The tested value goes first, followed by each candidate, matching the parameter
            // layout that the IN case of GetOperator reads.
            var function = Evaluator.FindFunction("In");
            var expressions = new List<AbstractExpression>
            {
                GetExpression(inOperator.LeftOperand)
            };
            expressions.AddRange(inOperator.Operands.Select(GetExpression));
            return function.GetExpression(expressions);
        }

        private AbstractExpression GetExpression(OperandProperty operandProperty)
        {
            return Evaluator.GetPropertyExpression(operandProperty.PropertyName);
        }

        private AbstractExpression GetExpression(OperandValue operandValue)
        {
            return Evaluator.GetConstantExpression(operandValue.Value);
        }
        #endregion
    }
}
