using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// "Home plate" symbol with flat edge.
    /// </summary>
    public class HomePlateSymbol : ISymbol {
        /// <summary>Overall size of shape.</summary>
        public SizeF Size { get; }
        /// <summary>Width of triangle cut out.</summary>
        public float CutSize { get; }
        /// <summary>Radius of corners where angle between lines is less than 180 degrees.</summary>
        public float AcuteCornerRadius { get; }
        /// <summary>Radius of corners where angle between lines is greater than 180 degrees.</summary>
        public float ObtuseCornerRadius { get; }
        /// <summary/>
        public HomePlateSymbol(SizeF size, float cutSize) : this(size, cutSize, 0, 0) { }
        /// <summary/>
        public HomePlateSymbol(SizeF size, float cutSize, float acuteCornerRadius, float obtuseCornerRadius) {
            // The cut is a single width here, unlike the size pair used by the flat home plate.
            Size = size;
            CutSize = cutSize;
            AcuteCornerRadius = acuteCornerRadius;
            ObtuseCornerRadius = obtuseCornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() {
            var s = System.FormattableString.Invariant($"hplate{Size.Width}x{Size.Height}x{CutSize}");
            // Radii are printed only when both are non-zero, so a lone non-zero radius is dropped
            // from the name.
            if (AcuteCornerRadius != 0 && ObtuseCornerRadius != 0) {
                s += System.FormattableString.Invariant($"x{AcuteCornerRadius}x{ObtuseCornerRadius}");
            }
            return s;
        }
    }
}
