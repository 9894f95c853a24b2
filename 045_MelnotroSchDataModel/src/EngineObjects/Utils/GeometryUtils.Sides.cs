using System;
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    /// <summary>
    /// Sides of objects and the rotations that point to them: rotation 0 points to the right side
    /// and each quarter turn goes counter-clockwise (right, top, left, bottom).
    /// </summary>
    public static partial class GeometryUtils
    {
        public static TLeftRightSide Convert(TRotationBy90 rotation)
        {
            switch (rotation)
            {
                case TRotationBy90.eRotate0: return TLeftRightSide.eRightSide;
                case TRotationBy90.eRotate90: return TLeftRightSide.eTopSide;
                case TRotationBy90.eRotate180: return TLeftRightSide.eLeftSide;
                case TRotationBy90.eRotate270: return TLeftRightSide.eBottomSide;
                default: throw new ArgumentOutOfRangeException($"Unhandled value for rotation: {rotation}");
            }
        }

        public static TRotationBy90 ToRotation(TLeftRightSide side)
        {
            switch (side)
            {
                case TLeftRightSide.eRightSide: return TRotationBy90.eRotate0;
                case TLeftRightSide.eTopSide: return TRotationBy90.eRotate90;
                case TLeftRightSide.eLeftSide: return TRotationBy90.eRotate180;
                case TLeftRightSide.eBottomSide: return TRotationBy90.eRotate270;
                default: throw new ArgumentOutOfRangeException($"Unhandled value for side: {side}");
            }
        }

        public static TLeftRightSide Rotate(TLeftRightSide side, TRotationBy90 rotateBy) =>
            Convert((TRotationBy90)(((int)ToRotation(side) + (int)rotateBy) % 4));

        /// <summary>Distance from the point (x, y) to the segment from (x1, y1) to (x2, y2).</summary>
        public static double PointToLineDist(int x, int y, int x1, int y1, int x2, int y2) =>
            DistanceToSegment(new TLocation { X = x, Y = y }, new TLocation { X = x1, Y = y1 }, new TLocation { X = x2, Y = y2 });

        /// <summary>Mirroring about a vertical axis swaps left and right.</summary>
        public static TLeftRightSide Mirror(TLeftRightSide side)
        {
            switch (side)
            {
                case TLeftRightSide.eLeftSide: return TLeftRightSide.eRightSide;
                case TLeftRightSide.eRightSide: return TLeftRightSide.eLeftSide;
                default: return side;
            }
        }
    }
}
