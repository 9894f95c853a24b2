using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Chamfered rectangle symbol.
    /// </summary>
    public class ChamferedRectangleSymbol : RectangleSymbol {
        /// <summary>Radii of chamfer circles.</summary>
        public float CornerRadius { get; }
        /// <summary>Selects which corners are chamfered.</summary>
        public Corner Corners { get; }
        /// <summary/>
        public ChamferedRectangleSymbol(SizeF size, float radius, Corner corners = Corner.All) : base(size.Width, size.Height) {
            // Size is split into width and height for the base rectangle; only the radius and
            // corner set are added here.
            CornerRadius = radius;
            // Corner.All is the default, so a chamfer applies to every corner unless a subset is
            // passed.
            Corners = corners;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"rect{Width}x{Height}xc{CornerRadius}x{Corners.SymbolString()}");
    }
    
    /// <summary>
    /// Rectangle corner extension methods.
    /// </summary>
    public static class CornerExtensions {
        /// <summary>Character used for <see cref="Corner"/> in a symbol name.</summary>
        public static string SymbolString(this Corner corner) {
            // With no corners selected the name gets a single dash rather than an empty field,
            // which keeps the "x" separators aligned.
            if (corner == Corner.None) return "-";
            string s = "";
            // Digits are appended in a fixed order regardless of flag order, so
            // TopLeft|BottomRight always gives "24".
            if ((corner & Corner.TopRight) != 0) s += "1";
            if ((corner & Corner.TopLeft) != 0) s += "2";
            if ((corner & Corner.BottomLeft) != 0) s += "3";
            if ((corner & Corner.BottomRight) != 0) s += "4";
            return s;
        }
    }
}
