using System;
using System.Linq;
using System.Linq.Expressions;
using Melnotro.BOM;
using Melnotro.BOM.ExpressionEvaluator;
using Melnotro.BOM.Filtering;
using Xunit;

namespace Bom.Tests
{
    public class FilterTests
    {
        [Fact]
        public void Filter_text_parses_prints_back_and_evaluates_on_lines()
        {
            var repository = new TestRepository();
            repository.Add("R1", "RES", "10k", "Resistor");
            repository.Add("C1", "CAP", "100n", "Capacitor");
            var lines = new BomManager(repository).Schema.Components;

            var expression = ConvertFilter.FromStringToExpression("Group(AND, Not ([Quantity] > 5), Contains([Comment], 'k'))");

            Assert.Equal("Group(\"AND\", Not ([Quantity] > 5), Contains([Comment], \"k\"))", ConvertFilter.FromExpressionToString(expression));
            var evaluator = new BomFilterEvaluator();
            Assert.Equal(new[] { "R1" }, lines.Where(c => evaluator.Evaluate(expression, c)).Select(c => c.Parameters.StrValue["Designator"]));
        }

        [Fact]
        public void Like_percent_matches_any_text()
        {
            var repository = new TestRepository();
            repository.Add("R1", "RES", "10k", "Resistor");
            repository.Add("C1", "CAP", "100n", "Capacitor");
            var lines = new BomManager(repository).Schema.Components;

            var expression = ConvertFilter.FromStringToExpression("Like([Comment], '%n')");

            var evaluator = new BomFilterEvaluator();
            Assert.Equal(new[] { "C1" }, lines.Where(c => evaluator.Evaluate(expression, c)).Select(c => c.Parameters.StrValue["Designator"]));
        }

        [Fact]
        public void Negated_not_equal_keeps_its_meaning_in_the_old_format()
        {
            var oldFormat = ConvertFilter.ToFilterStringV1("Not ([Comment] != '10k')");

            Assert.Equal("[Comment] = \"10k\"", ConvertFilter.FromFilterStringV1(oldFormat));
        }

        [Fact]
        public void Unknown_operator_is_a_parser_error()
        {
            Assert.Throws<ExpressionParserException>(() => ConvertFilter.FromStringToExpression("[Quantity] <> 5"));
        }

        [Fact]
        public void Three_ascending_priorities_group_the_tightest_first()
        {
            var evaluator = new ArithmeticEvaluator();

            var expression = new StringExpressionSerializer(evaluator).Deserialize("7 = 1 Plus 2 Times 3");

            Assert.Equal(true, evaluator.Evaluate(expression, null));
        }

        private sealed class ArithmeticEvaluator : AbstractExpressionEvaluator
        {
            public ArithmeticEvaluator()
            {
                AddOperator(new BinaryOperator("=", 3, ExpressionType.Equal));
                AddOperator(new BinaryOperator("Plus", 2, ExpressionType.Add));
                AddOperator(new BinaryOperator("Times", 1, ExpressionType.Multiply));
            }

            public override PropertyExpression GetPropertyExpression(string name) => throw new NotSupportedException();
        }

        private sealed class BinaryOperator : Operator
        {
            private readonly ExpressionType type;

            public BinaryOperator(string name, int priority, ExpressionType type)
                : base(name, new OperatorAritySet(OperatorArity.Binary), priority)
            {
                this.type = type;
            }

            public override Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context)
                => Expression.MakeBinary(type, leftExpr, rightExpr);
        }
    }
}
