using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Flat "home plate" symbol.
    /// </summary>
    public class FlatHomePlateSymbol : ISymbol {
        /// <summary>Overall size of shape.</summary>
        public SizeF Size { get; }
        /// <summary>Width of square cut out.</summary>
        public SizeF CutSize { get; }
        /// <summary>Radius of corners where angle between lines is less than 180 degrees.</summary>
        public float AcuteCornerRadius { get; }
        /// <summary>Radius of corners where angle between lines is greater than 180 degrees.</summary>
        public float ObtuseCornerRadius { get; }
        /// <summary/>
        public FlatHomePlateSymbol(SizeF size, SizeF cutSize) : this(size, cutSize, 0, 0) { }
        /// <summary/>
        public FlatHomePlateSymbol(SizeF size, SizeF cutSize, float acuteCornerRadius, float obtuseCornerRadius) {
            // The shorter constructor sets both radii to 0, which leaves them out of the name.
            Size = size;
            CutSize = cutSize;
            AcuteCornerRadius = acuteCornerRadius;
            ObtuseCornerRadius = obtuseCornerRadius;
        }
        /// <inheritdoc/>
        public override string ToString() {
            var s = System.FormattableString.Invariant($"fhplate{Size.Width}x{Size.Height}x{CutSize.Width}x{CutSize.Height}");
            // Radii are printed only when both are non-zero; if only one is set, neither appears
            // in the name.
            if (AcuteCornerRadius != 0 && ObtuseCornerRadius != 0) {
                s += System.FormattableString.Invariant($"x{AcuteCornerRadius}x{ObtuseCornerRadius}");
            }
            return s;
        }
    }
}
