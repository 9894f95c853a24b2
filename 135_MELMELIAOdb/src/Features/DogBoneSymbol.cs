using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// "Dog Bone" symbol.
    /// </summary>
    public class DogBoneSymbol : ISymbol {
        /// <summary>Overall size of dog bone.</summary>
        public SizeF Size { get; }
        /// <summary>Width of horizontal line.</summary>
        public float HorizontalLineWidth { get; }
        /// <summary>Width of vertical line.</summary>
        public float VerticalLineWidth { get; }
        /// <summary>Offset of position at which horizontal line terminates from centre of symbol.</summary>
        public float HorizontalCrossPoint { get; }
        /// <summary>Symbol line ends.</summary>
        public LineStyle LineStyle { get; }
        /// <summary>Radius of corners.</summary>
        public float CornerRadius { get; }
        /// <summary/>
        public DogBoneSymbol(SizeF size, float hLineWidth, float vLineWidth, float hCrossPoint, LineStyle lineStyle) : this(size, hLineWidth, vLineWidth, hCrossPoint, lineStyle, 0) { }
        /// <summary/>
        public DogBoneSymbol(SizeF size, float hLineWidth, float vLineWidth, float hCrossPoint, LineStyle lineStyle, float cornerRadius) {
            // The shorter constructor passes a corner radius of 0; the name always ends with the
            // radius, so 0 appears as "x0".
            Size = size;
            HorizontalLineWidth = hLineWidth;
            VerticalLineWidth = vLineWidth;
            // Only a horizontal offset is kept here, unlike the two-axis cross point of the cross
            // symbol.
            HorizontalCrossPoint = hCrossPoint;
            LineStyle = lineStyle;
            CornerRadius = cornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"dogbone{Size.Width}x{Size.Height}x{HorizontalLineWidth}x{VerticalLineWidth}x{HorizontalCrossPoint}x{LineStyle.SymbolString()}x{CornerRadius}");
    }
}
