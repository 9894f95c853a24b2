using System.Linq;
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
    }
}
