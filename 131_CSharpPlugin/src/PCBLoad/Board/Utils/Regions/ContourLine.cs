/*
 * Represents one contour edge between two points, with its midpoint, its direction and the two
 * perpendiculars, and classifies points as lying on its outer side relative to an origin that can
 * be shifted.
 */
using CSharpPlugin.PCBLoad.Board.Items;

using System;

namespace CSharpPlugin.PCBLoad.Board.Utils.Regions
{
    public class ContourLine
    {
        public ContourLine(ContourPoint pointFrom, ContourPoint pointTo)
        {
            PointFrom = pointFrom;
            PointTo = pointTo;

            // The origin starts at the midpoint, and SetExpansion can move it later.
            LineOrigin = new ContourPoint(0.5 * (PointTo.X + PointFrom.X), 0.5 * (PointTo.Y + PointFrom.Y));
            LineDirection = new ContourPoint(PointTo.X - PointFrom.X, PointTo.Y - PointFrom.Y);
            LineDirection.Normalize();

            // In is the direction turned a quarter turn counter-clockwise and Out is the direction
            // turned clockwise; for (0,0)→(10,0) with direction (1,0), In is (0,1) and Out is
            // (0,-1).
            LineVectorIn = new ContourPoint(-LineDirection.Y, LineDirection.X);
            LineVectorOut = new ContourPoint(LineDirection.Y, -LineDirection.X);
        }
        #region Properties
        public ContourPoint PointFrom { get; private set; }
        public ContourPoint PointTo { get; private set; }
        public ContourPoint LineOrigin { get; private set; }
        public ContourPoint LineDirection { get; private set; }
        public ContourPoint LineVectorIn { get; private set; }
        public ContourPoint LineVectorOut { get; private set; }
        #endregion Properties

        #region Методы
        // изменение положения контура платы для пользовательских границ
        public void SetExpansion(int expansionDX, int expansionDY)
        {
            // Moves the origin from PointFrom by the expansion on each axis, signed by the Out
            // vector's component on that axis and zero where that component is 0; e.g. Out (0,-1)
            // with expansion (5,5) gives origin (From.X, From.Y - 5).
            int sdx = LineVectorOut.X > 0 ? expansionDX :
                 LineVectorOut.X < 0 ? -expansionDX : 0;
            int sdy = LineVectorOut.Y > 0 ? expansionDY :
                 LineVectorOut.Y < 0 ? -expansionDY : 0;
            LineOrigin = new ContourPoint(PointFrom.X + sdx, PointFrom.Y + sdy);
        }

        public double GetOuterDistance(double x, double y)
        {
            // Takes the square root of the squared distance that GeometryMath computes from (x, y)
            // to the edge.
            return Math.Sqrt(GeometryMath.GetToLineDistanceSqr(PointFrom.X, PointFrom.Y, PointTo.X, PointTo.Y, x, y));
        }

        public bool IsInOuterSpace(int x, int y)
        {
            // True only when the vector from the origin to (x, y) points toward the Out side;
            // points on the boundary through the origin return false, and the vector's length does
            // not affect the sign.
            ContourPoint inspectVectorNormalized = new ContourPoint(x - LineOrigin.X, y - LineOrigin.Y);
            return LineVectorOut.Dot(inspectVectorNormalized) > 0;
        }
        #endregion Методы
    }
}
