/*
 * Describes a radiused inverted home plate by overall size, notch depth and an optional corner
 * radius, with the shorter constructor setting the radius to 0. ToString writes "radhplate" with
 * width, height and depth.
 */
using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Radiused "inverted home plate" symbol.
    /// </summary>
    public class RadiusedInvertedHomePlateSymbol : ISymbol {
        /// <summary>Overall size of shape.</summary>
        public SizeF Size { get; }
        /// <summary>Depth of notch at edges.</summary>
        public float MiddleCurveSize { get; }
        /// <summary>Radius of corners.</summary>
        public float CornerRadius { get; }
        /// <summary/>
        public RadiusedInvertedHomePlateSymbol(SizeF size, float middleCurveSize) : this(size, middleCurveSize, 0) { }
        /// <summary/>
        public RadiusedInvertedHomePlateSymbol(SizeF size, float middleCurveSize, float cornerRadius) {
            Size = size;
            MiddleCurveSize = middleCurveSize;
            CornerRadius = cornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() {
            var s = System.FormattableString.Invariant($"radhplate{Size.Width}x{Size.Height}x{MiddleCurveSize}");
            // A zero radius drops the last field, so 2x1 with depth 0.3 gives "radhplate2x1x0.3",
            // and radius 0.1 gives "radhplate2x1x0.3x0.1".
            if (CornerRadius != 0) {
                s += System.FormattableString.Invariant($"x{CornerRadius}");
            }
            return s;
        }
    }
}
