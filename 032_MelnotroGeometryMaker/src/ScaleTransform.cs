/*
 * Scales coordinates about a fixed origin point, separately on X and Y, with negative scales
 * acting as mirrors. With origin (10, 10) and scale 2, the point (15, 10) maps to (20, 10). Zoom
 * uses only the absolute X scale. Angles are mirrored to match negative scales, and arc ends are
 * swapped when exactly one axis is mirrored.
 */
using System;
using System.Windows;

namespace Melnotro.GeometryMaker
{
    public class ScaleTransform : IDrawTransform
    {
        private const double RotateEpsilon = 0.01f;

        private readonly double scaleX;
        private readonly double scaleY;
        private readonly double originX;
        private readonly double originY;        

        public ScaleTransform(double originX, double originY, double scaleX, double scaleY)
        {
            this.scaleX = scaleX;
            this.scaleY = scaleY;
            this.originX = originX;
            this.originY = originY;            
        }

        /// <summary>
        /// Distances use |scaleX| only, so a mirrored or non-uniform scale still gives a positive
        /// length.
        /// </summary>
        public double ReverseZoom(double value)
        {
            return Math.Abs(value / scaleX);
        }

        public double ApplyZoom(double value)
        {
            return Math.Abs(value * scaleX);
        }

        public Point ApplyCoord(double x, double y)
        {
            var x1 = x;
            var y1 = y;

            ApplyCoordXY(ref x1, ref y1);
            return new Point(x1, y1);
        }

        public void ApplyCoordXY(ref double x, ref double y)
        {
            x = (x - originX) * scaleX + originX;
            y = (y - originY) * scaleY + originY;
        }

        public Point ApplyCoord(Point point)
        {
            var x = point.X;
            var y = point.Y;

            ApplyCoordXY(ref x, ref y);
            return new Point(x, y);
        }

        /// <summary>
        /// A mirror in X sends angle a to 180 − a, and a mirror in Y sends it to −a; with both
        /// negative the two apply in turn.
        /// </summary>
        public void ApplyRotation(ref double angle)
        {
            if (scaleX < 0)
            {
                angle = GeometryUtils.NormalizeAngle(-angle + 180);
            }

            if (scaleY < 0)
            {
                angle = GeometryUtils.NormalizeAngle(-angle);
            }
        }

        public void ApplyArcRotation(ref double startAngle, ref double endAngle)
        {
            // An arc spanning 360 degrees (within RotateEpsilon) is a full circle and is left
            // unchanged.
            if (!(Math.Abs(endAngle - startAngle - 360) > RotateEpsilon))
            {
                return;
            }

            var a = startAngle;
            var b = endAngle;

            ApplyRotation(ref a);
            ApplyRotation(ref b);

            // A single mirror reverses the sweep direction, so start and end trade places to keep
            // the same arc; with both or neither mirrored the order stays.
            if (scaleX * scaleY > 0)
            {
                startAngle = a;
                endAngle = b;
            }
            else
            {
                startAngle = b;
                endAngle = a;
            }
        }
    }
}
