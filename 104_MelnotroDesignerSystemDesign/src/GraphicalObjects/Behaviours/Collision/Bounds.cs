/*
 * Keeps an axis-aligned WPF Rect whose corners are always sorted into min and max, whatever order
 * the coordinates arrive in, because every constructor goes through SetBounds. Extend and
 * GetIntersection return new instances and leave this one unchanged. IsIntersectWith counts
 * touching edges, and gaps smaller than its precision, as overlap, and GetIntersection uses it to
 * choose between a result box and null.
 */
using System;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    public class Bounds
    {
        #region private constants

        /// <summary>
        /// Size limit used only by IsEmpty.
        /// </summary>
        private const double Tolerance = 0.0000001;

        #endregion private constants

        #region private fields

        private Rect bounds;

        #endregion private fields

        #region public properties

        public Rect BoundBox => this.bounds;

        #endregion public properties

        #region constructors and destructors

        public Bounds(Rect rect)
        {
            SetBounds(rect.Left, rect.Right, rect.Top, rect.Bottom);
        }

        public Bounds(Point point1, Point point2)
        {
            // Point order does not matter: (5,1) and (2,4) both give the box from (2,1) to (5,4).
            SetBounds(point1.X, point2.X, point1.Y, point2.Y);
        }

        public Bounds(double x0, double y0, double x1, double y1)
        {
            // The public order is x0, y0, x1, y1, but SetBounds takes x0, x1, y0, y1, so the
            // arguments are swapped here.
            SetBounds(x0, x1, y0, y1);
        }

        #endregion constructors and destructors

        #region public methods

        public Bounds Extend(double extendX, double extendY)
        {
            // A negative extend shrinks the box. SetBounds re-sorts the edges, so a box 2 wide
            // extended by -3 becomes 4 wide instead of getting a negative width.
            return new Bounds(this.bounds.Left - extendX, this.bounds.Top - extendY, this.bounds.Right + extendX, this.bounds.Bottom + extendY);
        }

        public Bounds Extend(double value)
        {
            return this.Extend(value, value);
        }

        public Bounds GetIntersection(Bounds bounds)
        {
            if (this.IsIntersectWith(bounds))
            {
                // Overlap is the larger of the two lefts and tops and the smaller of the two
                // rights and bottoms. For a gap below precision the max exceeds the min, and
                // SetBounds sorts that into a tiny box spanning the gap.
                return new Bounds(new Rect(
                    new Point(Math.Max(bounds.BoundBox.Left, this.BoundBox.Left), Math.Max(bounds.BoundBox.Top, this.BoundBox.Top)),
                    new Point(Math.Min(bounds.BoundBox.Right, this.BoundBox.Right), Math.Min(bounds.BoundBox.Bottom, this.BoundBox.Bottom))));
            }

            return null;
        }

        public bool IsIntersectWith(Bounds bounds, double precision = 0.000001)
        {
            Rect otherRect = bounds.BoundBox;
            Rect localRect = this.BoundBox;

            // Boxes intersect unless one lies wholly past the other on some axis by more than
            // precision. For example, with this box at (0,0)-(10,10) and the other starting at x =
            // 10.0000005, 10 < 9.9999995 is false, so they intersect.
            return !(otherRect.X + otherRect.Width < localRect.X - precision ||
                     localRect.X + localRect.Width < otherRect.X - precision ||
                     otherRect.Y + otherRect.Height < localRect.Y - precision ||
                     localRect.Y + localRect.Height < otherRect.Y - precision);
        }

        private void SetBounds(double x0, double x1, double y0, double y1)
        {
            double x0Clone = Math.Min(x0, x1);
            double x1Clone = Math.Max(x0, x1);

            double y0Clone = Math.Min(y0, y1);
            double y1Clone = Math.Max(y0, y1);

            this.bounds = new Rect(new Point(x0Clone, y0Clone), new Point(x1Clone, y1Clone));
        }

        #endregion public methods

        public bool IsEmpty()
        {
            // Both sides must be under Tolerance, so a thin line is not empty.
            return this.bounds.Width < Tolerance && this.bounds.Height < Tolerance;
        }

        public bool IsHorizontal(double tolerance)
        {
            // The caller supplies the tolerance, which is separate from the Tolerance constant.
            return this.bounds.Width > tolerance && this.bounds.Height < tolerance;
        }

        public bool IsVertical(double tolerance)
        {
            return this.bounds.Width < tolerance && this.bounds.Height > tolerance;
        }

        public override string ToString()
        {
            return this.bounds.ToString();
        }
    }
}
