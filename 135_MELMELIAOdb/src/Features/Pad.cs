/*
 * Models a pad feature whose symbol and orientation sit in the base Feature, plus a centre in mm
 * and a polarity. ToString appends both to the base text, e.g. "Pad r1 @(2,3) Polarity=Positive".
 */
using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// "Pad" feature.
    /// </summary>
    public class Pad : Feature {
        /// <inheritdoc/>
        public override string Name => "Pad";
        /// <summary>Pad centre in mm.</summary>
        public PointF Centre { get; }
        /// <summary>Feature polarity.</summary>
        public Polarity Polarity { get; }
        /// <summary/>
        public Pad(ISymbol symbol, Orientation orientation, PointF centre, Polarity polarity) : base(symbol, orientation) {
            Centre = centre;
            Polarity = polarity;
        }
        /// <inheritdoc/>
        public override string ToString() => $"Pad {base.ToString()} @({Centre.X},{Centre.Y}) Polarity={Polarity}";
    }
}
