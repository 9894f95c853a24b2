/*
 * Defines two entries for a spatial index. SurfacePoint holds one location and SurfaceSection
 * holds a segment between two points. Both expose Min/Max bounds and intersection tests against a
 * point or a Box2. Equality compares only ObjId, so two entries for the same object at different
 * places count as equal.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Core.Utils.DebugUtils;
using Melnotro.Sch.Interfaces.Types;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class SurfacePoint : ISurfaceObject, IEquatable<SurfacePoint>
    {
        public Layer2Id ObjId { get; }
        public Point Point { get; }

        public SurfacePoint(Layer2Id objId, Point pt)
        {
            this.ObjId = objId;
            this.Point = pt;
        }

        /// <summary>
        /// A point's bounds collapse to itself: Min and Max are both the stored point.
        /// </summary>
        public Point Min => Point;
        public Point Max => Point;

        public bool Intersect(Point point)
        {
            return Point.Equals(point);
        }

        public bool Intersect(Box2 box)
        {
            return box.Intersect(Point);
        }

        /// <summary>
        /// Location is ignored here. For example, (id, (0,0)) equals (id, (5,5)).
        /// </summary>
        public bool Equals(SurfacePoint other)
        {
            return ObjId.Equals(other.ObjId);
        }

        public override string ToString()
        {
            return ObjId.ToString();
        }
    }

    public class SurfaceSection : ISurfaceObject, ISection, IEquatable<SurfaceSection>
    {
        public Layer2Id ObjId { get; }
        public Point P1 { get; }
        public Point P2 { get; }

        private readonly Box2 box;

        public SurfaceSection(Layer2Id objId, Point p1, Point p2)
        {
            ObjId = objId;
            // Min, Max and both Intersect overloads use only this box built from the endpoints.
            // The precise on-segment test is done by Contains.
            this.box = new Box2(p1, p2);
            P1 = p1;
            P2 = p2;
        }

        public Point Min => box.Min;
        public Point Max => box.Max;

        public bool Intersect(Point point)
        {
            return box.Intersect(point);
        }

        public bool Intersect(Box2 box)
        {
            return this.box.Intersect(box);
        }

        /// <summary>
        /// Like SurfacePoint, this compares only ObjId, so sections of one object with different
        /// endpoints are equal.
        /// </summary>
        public bool Equals(SurfaceSection other)
        {
            return ObjId.Equals(other.ObjId);
        }

        public override string ToString()
        {
            return ObjId.ToString();
        }

        public Point GetPoint1()
        {
            return P1;
        }

        public Point GetPoint2()
        {
            return P2;
        }

        /// <summary>
        /// Delegates to IsPointBetweenTwoOthers with P1 and P2. The optional tolerance defaults to
        /// 0.
        /// </summary>
        public bool Contains(Point pointToCheck, int proximityDelta=0)
        {
            return MathematicalOperations.IsPointBetweenTwoOthers(pointToCheck,P1,P2,proximityDelta);
        }
    }
}
