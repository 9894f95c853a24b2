/*
 * Quarter-turn rotation and mirroring helpers for points and TRotationBy90 orientations. The
 * orientation arithmetic treats each enum value's integer as a count of quarter turns taken modulo
 * 4, using "+ 4" before "& 3" to keep results non-negative.
 */
using Melnotro.Sch.Core.Design;
using Rt_Schematic;

namespace Melnotro.Sch.Core.Utils
{
    public static class CommandUtils
    {
        /// <summary>
        /// Translates the point so centerPoint is the origin, rotates it, and translates it back.
        /// Center (10,10), point (20,10), eRotate90: offset (10,0) becomes (0,10), giving (10,20).
        /// For eRotate0 the point is returned unchanged, so mirror is ignored.
        /// </summary>
        public static Point RotatePoint(Point centerPoint, TRotationBy90 rotation, Point point, bool mirror = false)
        {
            if (rotation == TRotationBy90.eRotate0)
            {
                return point;
            }
            var res = new Point(point.X - centerPoint.X, point.Y - centerPoint.Y);
            res = RotatePoint(rotation, res, mirror);
            return new Point(res.X + centerPoint.X, res.Y + centerPoint.Y);
        }
        
        /// <summary>
        /// eRotate90 maps (x, y) to (-y, x), a counterclockwise quarter turn when Y points up.
        /// eRotate270 maps (1,0) to (0,-1). Mirroring is applied after the rotation, and any other
        /// enum value leaves the coordinates unrotated.
        /// </summary>
        public static Point RotatePoint(TRotationBy90 rotation, Point point, bool mirror)
        {
            var x = point.X;
            var y = point.Y;
            switch (rotation)
            {
                case TRotationBy90.eRotate90:
                    (x, y) = (-y, x);
                    break;

                case TRotationBy90.eRotate180:
                    (x, y) = (-x, -y);
                    break;

                case TRotationBy90.eRotate270:
                    (x, y) = (y, -x);
                    break;
            }
            // The mirror reflects across the vertical axis, negating X only.
            if (mirror)
            {
                x = -x;
            }
            return new Point(x, y);
        }
        
        /// <summary>
        /// Reflects X across the vertical line through origin.X and keeps Y. Origin X 5 with point
        /// X 8 gives X 2.
        /// </summary>
        public static Point MirrorCoords(Point origin, Point point)
        {
            var x = origin.X - (point.X - origin.X);
            var y = point.Y;
            return new Point(x, y);
        }

        /// <summary>
        /// Adds the rotation to the orientation, or subtracts it when mirrored, modulo 4.
        /// Orientation 3 plus rotation 3 gives 10 &amp; 3 = 2. Mirrored orientation 1 minus
        /// rotation 3 gives -2 + 4 = 2.
        /// </summary>
        public static TRotationBy90 MergeRotations(TRotationBy90 orientation, TRotationBy90 rotation, bool mirror)
        {
            return (TRotationBy90)(((mirror ? (int)orientation - (int)rotation : (int)orientation + (int)rotation) + 4) & 3);
        }
        
        /// <summary>
        /// Counts quarter turns from rotFrom to rotTo, modulo 4. When mirrored, the odd results
        /// swap: from 0 to 1 gives 1 normally and 3 mirrored, while 0 and 2 are unchanged.
        /// </summary>
        public static TRotationBy90 RotationDifference(TRotationBy90 rotFrom, TRotationBy90 rotTo, bool mirror)
        {
            int result = 4 + (int)rotTo - (int)rotFrom;
            result &= 3;
            if (mirror && (result & 1) != 0)
            {
                result = 4 - result;
            }
            return (TRotationBy90)(result & 3);
        }
        
        /// <summary>
        /// Swaps eRotate0 and eRotate180 and returns eRotate90 and eRotate270 as they are.
        /// </summary>
        public static TRotationBy90 MirrorOrientation(TRotationBy90 orientation)
        {
            return orientation switch
            {
                TRotationBy90.eRotate0 => TRotationBy90.eRotate180,
                TRotationBy90.eRotate180 => TRotationBy90.eRotate0,
                _ => orientation
            };
        }
    }
}
