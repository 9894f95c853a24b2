/*
 * Maps world coordinates to screen-style coordinates by moving the origin, scaling by zoom and
 * flipping the Y axis. For origin (10, 20) and zoom 2, the point (15, 5) maps to (10, 30). Because
 * Y is mirrored, rotation angles and both arc angles are negated.
 */
using System.Windows;

namespace Melnotro.GeometryMaker
{
    public class InvertYTransform : IDrawTransform
    {
        private readonly double originX;
        private readonly double originY;
        private readonly double zoom;
        
        public InvertYTransform(Point origin, double zoom)
        {
            originX = origin.X;
            originY = origin.Y;
            this.zoom = zoom;
        }
        
        /// <summary>
        /// A zoom of zero or less returns the value unchanged, so there is no division by zero.
        /// </summary>
        public double ReverseZoom(double value)
        {
            return zoom > 0 
                ? value / zoom 
                : value;
        }

        public double ApplyZoom(double value)
        {
            return value * zoom;
        }

        public Point ApplyCoord(double x, double y)
        {
            return new Point(zoom * (x - originX), zoom * (originY - y));
        }

        public void ApplyCoordXY(ref double x, ref double y)
        {
            x = zoom * (x - originX);
            y = zoom * (originY - y);
        }

        public Point ApplyCoord(Point point)
        {
            return new Point(zoom * (point.X - originX), zoom * (originY - point.Y));            
        }

        public void ApplyRotation(ref double angle)
        {
            angle = angle * (-1);
        }

        public void ApplyArcRotation(ref double angle1, ref double angle2)
        {
            angle1 = angle1 * (-1);
            angle2 = angle2 * (-1);
        }
    }
}
