/*
 * Shifts coordinates by a fixed offset and leaves distances and angles unchanged. For example, an
 * offset of (5, −2) moves (1, 1) to (6, −1). OffsetX and OffsetY are settable, so later calls use
 * the new values.
 */
using System.Windows;

namespace Melnotro.GeometryMaker
{
    public class TranslateTransform : IDrawTransform
    {
        public TranslateTransform(double x, double y)
        {
            OffsetX = x;
            OffsetY = y;
        }

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        /// <summary>
        /// A pure translation keeps lengths, so both zoom directions return the value as is.
        /// </summary>
        public double ReverseZoom(double value)
        {
            return value;
        }

        public double ApplyZoom(double value)
        {
            return value;
        }

        public Point ApplyCoord(double x, double y)
        {
            return new Point(x + OffsetX, y + OffsetY);
        }

        public void ApplyCoordXY(ref double x, ref double y)
        {
            x = x + OffsetX;
            y = y + OffsetY;
        }

        public Point ApplyCoord(Point point)
        {
            return new Point(point.X + OffsetX, point.Y + OffsetY);
        }

        /// <summary>
        /// Moving points does not change directions, so angles pass through untouched.
        /// </summary>
        public void ApplyRotation(ref double angle)
        {
            return; // No action
        }

        public void ApplyArcRotation(ref double startAngle, ref double endAngle)
        {
            return; // no rotation
        }

    }
}
