using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Cross shaped symbol.
    /// </summary>
    public class CrossSymbol : ISymbol {
        /// <summary>Overall size of cross.</summary>
        public SizeF Size { get; }
        /// <summary>Width of horizontal line.</summary>
        public float HorizontalLineWidth { get; }
        /// <summary>Width of vertical line.</summary>
        public float VerticalLineWidth { get; }
        /// <summary>Offset of intersection of vertical and horizontal lines from centre of symbol.</summary>
        public PointF CrossPoint { get; }
        /// <summary>Symbol line ends.</summary>
        public LineStyle LineStyle { get; }
        /// <summary>Radius of corners.</summary>
        public float CornerRadius { get; }
        /// <summary/>
        public CrossSymbol(SizeF size, float hLineWidth, float vLineWidth, PointF crossPoint, LineStyle lineStyle) : this(size, hLineWidth, vLineWidth, crossPoint, lineStyle, 0) { }
        /// <summary/>
        public CrossSymbol(SizeF size, float hLineWidth, float vLineWidth, PointF crossPoint, LineStyle lineStyle, float cornerRadius) {
            // The five-argument constructor passes a corner radius of 0, and that 0 is still
            // printed as the last name field.
            Size = size;
            HorizontalLineWidth = hLineWidth;
            VerticalLineWidth = vLineWidth;
            // CrossPoint is an offset from the symbol centre, not an absolute position, so (0,0)
            // puts the intersection in the middle.
            CrossPoint = crossPoint;
            LineStyle = lineStyle;
            CornerRadius = cornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"cross{Size.Width}x{Size.Height}x{HorizontalLineWidth}x{VerticalLineWidth}x") + System.FormattableString.Invariant($"{CrossPoint.X}x{CrossPoint.Y}x{LineStyle.SymbolString()}x{CornerRadius}");
    }
}
