using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Utils.FormulaEvaluator;
using rt_basic;
using Xunit;

namespace Sch.Tests
{
    /// <summary>
    /// Grid rounding of rectangles and parameter formulas of the schematic base library.
    /// </summary>
    public class UtilsTests
    {
        [Fact]
        public void GridRounding_OfARectAtNegativeCoordinatesGoesToTheNextGridLines()
        {
            var rect = new TRect { Left = -13, Bottom = -27, Right = -3, Top = -7 };

            var extended = rect.ExtendToGrid(10);
            var shrunk = rect.ShrinkToGrid(10);

            Assert.Equal(new[] { -20, -30, 0, 0 }, new[] { extended.Left, extended.Bottom, extended.Right, extended.Top });
            Assert.Equal(new[] { -10, -20, -10, -10 }, new[] { shrunk.Left, shrunk.Bottom, shrunk.Right, shrunk.Top });
        }

        [Fact]
        public void Formula_UsesAParameterOfZeroAsANumber()
        {
            var evaluator = new FormulaEvaluator(false);
            evaluator.Add("Offset", "0");
            evaluator.Add("Total", "=Offset+1");

            Assert.Equal("1", evaluator.Evaluate()["Total"]);
        }
    }
}
