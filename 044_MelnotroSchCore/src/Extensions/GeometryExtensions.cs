/*
 * Converts between the TLocation and Point coordinate types, translates side values into
 * Orientations flags, and answers direction and collinearity questions for wire editing and
 * routing. Orientations is handled as a flag set: Opposite mirrors each horizontal and vertical
 * flag, GetDirections expands the set flags into side values, and IsHorizontal and IsVertical test
 * for either flag of a pair. All three AreCollinear overloads funnel into the integer version.
 */
using System;
using System.Collections.Generic;
using rt_basic;
using Rt_Schematic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Router;

namespace Melnotro.Sch.Core.Extensions
    {
    public static class GeometryExtensions
        {
        public static Point ToPoint(this TLocation location)
            {
            return new Point(location.X, location.Y);
            }

        public static TLocation ToLocation(this Point point)
            {
            return new TLocation { X = point.X, Y = point.Y };
            }

        public static string GetString(this TLocation location)
            {
            return $"{location.X},{location.Y}";
            }

        /// <summary>
        /// Each of the four sides maps to its matching flag, and any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Orientations Convert(this TLeftRightSide orientation)
            {
            switch (orientation)
                {
                case TLeftRightSide.eRightSide:
                    return Orientations.eRight;

                case TLeftRightSide.eTop:
                    return Orientations.eTop;

                case TLeftRightSide.eLeftSide:
                    return Orientations.eLeft;

                case TLeftRightSide.eBottom:
                    return Orientations.eBottom;

                default:
                    throw new ArgumentOutOfRangeException($"Unhandled value for orientation: {orientation}");
                }
            }

        /// <summary>
        /// eAny and eNone come back unchanged. Otherwise each set flag is mirrored on its own, so
        /// eRight|eTop gives eLeft|eBottom.
        /// </summary>
        public static Orientations Opposite(this Orientations o)
            {
            if (o == Orientations.eAny || o == Orientations.eNone)
                return o;
            
            Orientations opposite = Orientations.eNone;
            if (o.HasFlag(Orientations.eRight)) opposite |= Orientations.eLeft;
            if (o.HasFlag(Orientations.eLeft)) opposite |= Orientations.eRight;
            if (o.HasFlag(Orientations.eTop)) opposite |= Orientations.eBottom;
            if (o.HasFlag(Orientations.eBottom)) opposite |= Orientations.eTop;
            return opposite;
            }

        /// <summary>
        /// Yields lazily in a fixed order (right, left, top, bottom), giving one side per flag that
        /// HasFlag reports as set.
        /// </summary>
        public static IEnumerable<TLeftRightSide> GetDirections(this Orientations o)
            {
            if (o.HasFlag(Orientations.eRight)) yield return TLeftRightSide.eRightSide;
            if (o.HasFlag(Orientations.eLeft)) yield return TLeftRightSide.eLeftSide;
            if (o.HasFlag(Orientations.eTop)) yield return TLeftRightSide.eTop;
            if (o.HasFlag(Orientations.eBottom)) yield return TLeftRightSide.eBottom;
            }

        /// <summary>
        /// A combined value such as eLeft|eTop counts as both horizontal and vertical.
        /// </summary>
        public static bool IsHorizontal(this Orientations o)
            {
            return (o & (Orientations.eLeft | Orientations.eRight)) != 0;
            }

        public static bool IsVertical(this Orientations o)
            {
            return (o & (Orientations.eTop | Orientations.eBottom)) != 0;
            }

        public static bool IsHorizontal(this TLeftRightSide o)
            {
            return o == TLeftRightSide.eLeftSide || o == TLeftRightSide.eRightSide;
            }

        public static bool IsVertical(this TLeftRightSide o)
            {
            return o == TLeftRightSide.eTop || o == TLeftRightSide.eBottom;
            }

        /// <summary>
        /// Compares the cross products of the two difference vectors, so no division is needed and
        /// vertical lines work. For (0,0),(2,2),(5,5) this gives 3*2 == 2*3, which is true. If two
        /// of the points coincide, both sides are 0, so the points count as collinear. The products
        /// are taken in long.
        /// </summary>
        public static bool AreCollinear(int x1, int y1, int x2, int y2, int x3, int y3)
            {
            long dy32 = y3 - y2;
            long dx32 = x3 - x2;
            long dy21 = y2 - y1;
            long dx21 = x2 - x1;

            return (dy32 * dx21) == (dy21 * dx32);
            }

        public static bool AreCollinear(TLocation p1, TLocation p2, TLocation p3)
            {
            return AreCollinear(p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y);
            }

        public static bool AreCollinear(Point p1, Point p2, Point p3)
            {
            return AreCollinear(p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y);
            }
        }
    }
