/*
 * Mutable 2D point or vector that can be scaled in place to unit length and dotted with another;
 * integer coordinates are widened to double.
 */
using System;

namespace CSharpPlugin.PCBLoad.Board.Utils.Regions
{
    public class ContourPoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public ContourPoint(int x, int y) { X = x; Y = y; }
        public ContourPoint(double x, double y) { X = x; Y = y; }

        public void Normalize()
        {
            double mag = Math.Sqrt(X * X + Y * Y);
            // Vectors shorter than 1e-9, including (0,0), stay unchanged instead of being divided
            // by a near-zero length.
            if (mag < 1e-9) return;
            X /= mag;
            Y /= mag;
        }

        public double Dot(ContourPoint cp) => X * cp.X + Y * cp.Y;
    }
}
