/*
 * Rotates points in steps of 90° around a fixed origin and leaves lengths unscaled. Angles are
 * turned by the same amount. Both ApplyCoord overloads go through ApplyCoordXY.
 */
using System.Windows;

using Melnotro.Sch.Painter.Extensions;

using Rt_Schematic;

namespace Melnotro.Sch.Painter
{
    public class RotateBy90Transform : Melnotro.GeometryMaker.IDrawTransform
    {
        private readonly double originX;
        private readonly double originY;
        private readonly TRotationBy90 rotation;

        public RotateBy90Transform(Point origin, TRotationBy90 rotation)
        {
            this.originX = origin.X;
            this.originY = origin.Y;
            this.rotation = rotation;
        }

        /// <summary>
        /// Rotation keeps lengths, so zoom in both directions returns the value unchanged.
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
            double x2 = x;
            double y2 = y;
            ApplyCoordXY(ref x2, ref y2);
            return new Point(x2, y2);
        }

        /// <summary>
        /// Moves the point so the origin is at zero, rotates it, then moves it back. Example:
        /// origin (10,10), point (12,10), eRotate90 gives offset (2,0), then rotated (0,2), then
        /// (10,12). Any value other than the three named rotations leaves the point where it is.
        /// </summary>
        public void ApplyCoordXY(ref double x, ref double y)
        {
            double x2 = x - originX;
            double y2 = y - originY;
            double rotX;
            double rotY;
            switch (rotation)
            {
                case TRotationBy90.eRotate90: 
                    rotX = -y2;
                    rotY = x2;
                    break;

                case TRotationBy90.eRotate180:
                    rotX = -x2;
                    rotY = -y2;
                    break;

                case TRotationBy90.eRotate270:
                    rotX = y2;
                    rotY = -x2;
                    break;

                default:
                    rotX = x2;
                    rotY = y2;
                    break;
            }

            x = originX + rotX;
            y = originY + rotY;
	    }

        public Point ApplyCoord(Point point)
        {
            double x = point.X;
            double y = point.Y;
            ApplyCoordXY(ref x, ref y);
            return new Point(x, y);
        }

        /// <summary>
        /// Adds rotation.ToDegrees() to the angle; no wrapping into a range is done here.
        /// </summary>
        public void ApplyRotation(ref double angle)
        {
            angle += rotation.ToDegrees();
        }

        /// <summary>
        /// Both arc ends shift by the same amount, so the arc's sweep is kept.
        /// </summary>
        public void ApplyArcRotation(ref double startAngle, ref double endAngle)
        {
            startAngle += rotation.ToDegrees();
            endAngle += rotation.ToDegrees();
        }
    }
}
