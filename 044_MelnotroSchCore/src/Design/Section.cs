/*
 * Stores a line segment between two points. It tests whether a point lies on the segment, and
 * applies moves, rotations and mirrors to both endpoints alike.
 */
using Melnotro.Sch.Core.Utils;
using Rt_Schematic;
using System.Diagnostics;

namespace Melnotro.Sch.Core.Design
{
    [DebuggerDisplay("{point[0],nq}-{point[1],nq}")]
    public class Section : CoreObject, ISection
    {
        private Point point1;
        private Point point2;

        public Section(Layer2Id id) : base(id)
        {
        }

        public Section(Layer2Id id, Point point1, Point point2) : base(id)
        {
            this.point1 = point1;
            this.point2 = point2;
        }

        public Section(Section section) : base(section)
        {
            point1 = section.point1;
            point2 = section.point2;
        }

        public Point GetPoint1()
        {
            return point1;
        }

        public Point GetPoint2()
        {
            return point2;
        }

        /// <summary>
        /// proximityDelta widens the test, so points within that distance of the segment also
        /// count.
        /// </summary>
        public bool Contains(Point pointToCheck, int proximityDelta = 0)
        {
            return MathematicalOperations.IsPointBetweenTwoOthers(pointToCheck, point1, point2, proximityDelta);
        }

        /// <summary>
        /// Both endpoints shift by the same offset, so the segment's length and direction stay the
        /// same; a zero offset does nothing.
        /// </summary>
        public virtual void MoveBy(int dx, int dy)
        {
            if (dx != 0 || dy != 0)
            {
                point1 = point1.MoveBy(dx, dy);
                point2 = point2.MoveBy(dx, dy);
            }
        }

        /// <summary>
        /// Both endpoints are rotated about the same centre, so the segment turns as one piece.
        /// </summary>
        public virtual void Rotate(Point centerPoint, TRotationBy90 rotation)
        {
            point1 = CommandUtils.RotatePoint(centerPoint, rotation, point1, false);
            point2 = CommandUtils.RotatePoint(centerPoint, rotation, point2, false);
        }

        public virtual void Mirror(Point axis)
        {
            point1 = CommandUtils.MirrorCoords(axis, point1);
            point2 = CommandUtils.MirrorCoords(axis, point2);
        }
    }
}
