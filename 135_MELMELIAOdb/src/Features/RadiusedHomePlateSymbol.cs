using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Radiused "home plate" symbol.
    /// </summary>
    public class RadiusedHomePlateSymbol : ISymbol {
        /// <summary>Overall size of shape.</summary>
        public SizeF Size { get; }
        /// <summary>Amount of depression at sides.</summary>
        public float Relief { get; }
        /// <summary>Radius of corners.</summary>
        public float CornerRadius { get; }
        /// <summary/>
        public RadiusedHomePlateSymbol(SizeF size, float relief) : this(size, relief, 0) { }
        /// <summary/>
        public RadiusedHomePlateSymbol(SizeF size, float relief, float cornerRadius) {
            // The shorter constructor sets a radius of 0, which leaves it out of the name.
            Size = size;
            Relief = relief;
            CornerRadius = cornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() {
            var s = System.FormattableString.Invariant($"dshape{Size.Width}x{Size.Height}x{Relief}");
            // The radius is printed only when non-zero, so "dshape2x3x0.5" has no radius field.
            if (CornerRadius != 0) {
                s += System.FormattableString.Invariant($"x{CornerRadius}");
            }
            return s;
        }
    }
}
