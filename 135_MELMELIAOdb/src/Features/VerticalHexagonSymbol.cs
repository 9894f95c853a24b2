/*
 * Holds the overall size and corner size of a hexagon that SymbolFactory builds for hex_s names;
 * ToString prints them culture-independently in the same pattern, e.g. hex_s3x2x0.5.
 */
using System.Drawing;

namespace MELMELIA.Odb.Features
{
    public class VerticalHexagonSymbol : ISymbol
    {
        public SizeF Size { get; }
        public float CornerSize { get; }

        public VerticalHexagonSymbol(SizeF size, float cornerSize)
        {
            Size = size;
            CornerSize = cornerSize;
        }

        public override string ToString() => System.FormattableString.Invariant($"hex_s{Size.Width}x{Size.Height}x{CornerSize}");
    }
}
