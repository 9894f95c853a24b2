namespace MELMELIA.Odb.Features {
    /// <summary>
    /// "Moire" symbol.
    /// </summary>
    public class MoireSymbol : ISymbol {
        /// <summary>Line width of inner rings.</summary>
        public float RingWidth { get; }
        /// <summary>Spacing between rings.</summary>
        public float RingGap { get; }
        /// <summary>Number of rings.</summary>
        public ushort RingCount { get; }
        /// <summary>Width of line through center.</summary>
        public float LineWidth { get; }
        /// <summary>Length of line through center.</summary>
        public float Diameter { get; }
        /// <summary>Angle of cross line.</summary>
        public float LineAngle { get; }
        /// <summary/>
        public MoireSymbol(float ringWidth, float ringGap, ushort ringCount, float lineWidth, float lineLength, float lineAngle) {
            // LineLength is stored as Diameter, and the name lists the fields in this order.
            RingWidth = ringWidth;
            RingGap = ringGap;
            RingCount = ringCount;
            LineWidth = lineWidth;
            // This value is the length of the line through the centre, printed as the fifth name
            // field.
            Diameter = lineLength;
            LineAngle = lineAngle;
        }
        /// <inheritdoc/>
        public override string ToString() => System.FormattableString.Invariant($"moire{RingWidth}x{RingGap}x{RingCount}x{LineWidth}x{Diameter}x{LineAngle}");
    }
}
