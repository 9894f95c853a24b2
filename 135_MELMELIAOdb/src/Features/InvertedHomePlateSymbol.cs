using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// "Inverted home plate" symbol.
    /// </summary>
    public class InvertedHomePlateSymbol : ISymbol {
        /// <summary>Overall size of shape.</summary>
        public SizeF Size { get; }
        /// <summary>Width of triangle cut out.</summary>
        public float CutSize { get; }
        /// <summary>Radius of corners where angle between lines is less than 180 degrees.</summary>
        public float AcuteCornerRadius { get; }
        /// <summary>Radius of corners where angle between lines is greater than 180 degrees.</summary>
        public float ObtuseCornerRadius { get; }
        /// <summary/>
        public InvertedHomePlateSymbol(SizeF size, float cutSize) : this(size, cutSize, 0, 0) { }
        /// <summary/>
        public InvertedHomePlateSymbol(SizeF size, float cutSize, float acuteCornerRadius, float obtuseCornerRadius) {
            // The shorter constructor sets both radii to 0, which leaves them out of the "rhplate"
            // name.
            Size = size;
            CutSize = cutSize;
            AcuteCornerRadius = acuteCornerRadius;
            ObtuseCornerRadius = obtuseCornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() {
            var s = System.FormattableString.Invariant($"rhplate{Size.Width}x{Size.Height}x{CutSize}");
            // Both radii must be non-zero to be printed; one zero radius drops both.
            if (AcuteCornerRadius != 0 && ObtuseCornerRadius != 0) {
                s += System.FormattableString.Invariant($"x{AcuteCornerRadius}x{ObtuseCornerRadius}");
            }
            return s;
        }
    }
}
