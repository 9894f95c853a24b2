/*
 * Wraps a 2D point as a selectable Points item labelled by its coordinates.
 */
using SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal struct SelectablePoint : ISelectable
    {
        public SelectionType Type      => SelectionType.Points;
        public RawVector2    Point     { get; }

        public SelectablePoint(RawVector2 point) => Point = point;

        /// <summary>
        /// At most three decimals: (1.23456, 2) shows as "(1.235, 2)".
        /// </summary>
        public string Reference => $"({Point.X:0.###}, {Point.Y:0.###})";

        public bool   Equals(SelectablePoint that)         => Point.X == that.Point.X && Point.Y == that.Point.Y;
        public              override bool Equals(object other) => other is SelectablePoint point && Equals(point);
        /// <summary>
        /// Hashing the rounded label gives points that differ only past the third decimal one hash,
        /// while Equals still compares exact values.
        /// </summary>
        public              override int GetHashCode()         => Reference.GetHashCode();
    }
}
