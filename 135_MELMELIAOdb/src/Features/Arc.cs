using System.Drawing;
using MELMELIA.Common;

namespace MELMELIA.Odb.Features
{
    /// <summary>
    /// An arc feature in a layer.
    /// </summary>
    public class Arc : Feature
    {
        /// <summary>
        /// Gets the name of the type of feature: "Arc"
        /// </summary>
        public override string Name => nameof(Arc);

        /// <summary>
        /// Gets the starting co-ordinate of the arc.
        /// </summary>
        public PointF Start { get; }

        /// <summary>
        /// Gets the end co-ordinate of the arc.
        /// </summary>
        public PointF End { get; }

        /// <summary>
        /// Gets the centre co-ordinate of the arc. The radius of the arc is the distance
        /// from this point to either the <see cref="Start"/> or <see cref="End"/> point.
        /// </summary>
        public PointF Centre { get; }

        /// <summary>
        /// Gets whether the arc's shape is cut into the layer material (ie: negative
        /// polarity).
        /// </summary>
        /// <remarks>
        /// If this is <see langword="false"/> the shape defines positive material that adds
        /// to the overall shape.
        /// </remarks>
        public Polarity Polarity { get; }

        /// <summary>
        /// Gets the direction of curvature for the arc. This is the direction the arc sweeps
        /// when travelling from its <see cref="Start"/> to its <see cref="End"/>.
        /// </summary>
        public CurveType Direction { get; }

        /// <summary>
        /// Initializes an instance of the Arc class.
        /// </summary>
        /// <param name="symbol">The symbol used by the feature.</param>
        /// <param name="orientation">The rotation of the symbol.</param>
        /// <param name="start">The start co-ordinate of the arc.</param>
        /// <param name="end">The end co-ordinate of the arc.</param>
        /// <param name="centre">The centre of the arc.</param>
        /// <param name="polarity">The polarity of the arc.</param>
        /// <param name="direction">
        /// Whether to sweep the arc clockwise from the start co-ordinate to the end co-
        /// ordinate.
        /// </param>
        public Arc(
            ISymbol symbol,
            Orientation orientation,
            PointF start,
            PointF end,
            PointF centre,
            Polarity polarity,
            CurveType direction)
            : base(symbol, orientation)
        {
            Start = start;
            End = end;
            Centre = centre;
            Polarity = polarity;
            Direction = direction;
        }

        /// <summary>
        /// Gets a string containing the type, orientation, start co-ordinate, end co-
        /// ordinate, centre co-ordinate and direction of the arc.
        /// </summary>
        /// <returns>
        /// A string containing the type, orientation, start co-ordinate, end co-ordinate,
        /// centre co-ordinate and direction of the arc.
        /// </returns>
        public override string ToString() =>
            $"Arc {base.ToString()} ({Start.X},{Start.Y})->({Centre.X},{Centre.Y})" +
            $"->({End.X},{End.Y}) {Direction} Polarity={Polarity}";
    }
}
