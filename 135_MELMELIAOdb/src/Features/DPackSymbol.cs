using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// DPack pad feature symbol.
    /// </summary>
    public class DPackSymbol : ISymbol {
        /// <summary>Full size of DPack rectangle.</summary>
        public SizeF Size { get; }
        /// <summary>Horizontal grap between each rectangle.</summary>
        public float HorizontalGap { get; }
        /// <summary>Vertical grap between each rectangle.</summary>
        public float VerticalGap { get; }
        /// <summary>Number of horizontal sections in DPack rectangle.</summary>
        public ushort Columns { get; }
        /// <summary>Number of vertical sections in DPack rectangle.</summary>
        public ushort Rows { get; }
        /// <summary>Radius of corners of DPack rectangles.</summary>
        public float CornerRadius { get; }
        /// <summary/>
        public DPackSymbol(SizeF size, float hGap, float vGap, ushort columns, ushort rows) : this(size, hGap, vGap, columns, rows, 0) { }
        /// <summary/>
        public DPackSymbol(SizeF size, float hGap, float vGap, ushort columns, ushort rows, float cornerRadius) {
            // The shorter constructor sets a corner radius of 0, and the name always includes it
            // as the last field.
            Size = size;
            HorizontalGap = hGap;
            VerticalGap = vGap;
            // Columns and rows are unsigned 16-bit counts, so negative values cannot be stored;
            // zero is accepted as given.
            Columns = columns;
            Rows = rows;
            CornerRadius = cornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"dpack{Size.Width}x{Size.Height}x{HorizontalGap}x{VerticalGap}x{Columns}x{Rows}x{CornerRadius}");
    }
}
