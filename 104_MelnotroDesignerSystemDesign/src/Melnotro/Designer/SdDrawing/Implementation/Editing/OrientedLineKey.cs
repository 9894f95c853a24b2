/*
 * Value key made of line orientation, position and alignment type. GetHashCode XORs the three
 * hashes with the position rounded to 8 decimals, so 1.000000001 and 1.0 hash alike.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Editing
{
    using System;

    using Melnotro.Designer.SystemDesign.Interfaces.Editing;

    internal struct OrientedLineKey
    {
        private LineOrientation lineOrientation;
        private double position;
        private AlignmentType alignmentType;

        internal OrientedLineKey(LineOrientation lineOrientation, double position, AlignmentType alignmentType)
        {
            this.lineOrientation = lineOrientation;
            this.position = position;
            this.alignmentType = alignmentType;
        }

        public override int GetHashCode()
        {
            return lineOrientation.GetHashCode() ^ Math.Round(position, 8).GetHashCode() ^ alignmentType.GetHashCode();
        }
    }
}
