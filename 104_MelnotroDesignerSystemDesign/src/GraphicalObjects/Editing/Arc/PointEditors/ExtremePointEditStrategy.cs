/*
 * Moves one end point and treats the change in the chord between the ends as a rotation and
 * scaling of the whole arc. Start and end angles turn with the chord, and the radius scales with
 * the chord length. The centre and middle point are then rebuilt from the first end point. The
 * arc's angular span stays the same.
 */
using System;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors
{
    /// <summary>Provides point editing for specified extreme arc control point.</summary>
    public class ExtremePointEditStrategy : IControlPointEditStrategy
    {
        /// <summary>
        /// Must be 1 or 2; any other value throws only when EditPoint is called.
        /// </summary>
        public int ExtremeControlPointIndex { get; }

        public ExtremePointEditStrategy(int extremeControlPointIndex)
        {
            ExtremeControlPointIndex = extremeControlPointIndex;
        }

        public void EditPoint(IArcFigure arc, Point point)
        {
            // Half the span is taken before editing; it sets the middle point's angle from the
            // first end below.
            var halfAngle = (ArcGeometryHelper.GetFullArcAngle(arc) / 2.0).ToRadians();
            var previousExtreme12Vector = arc.ExtremePoint2 - arc.ExtremePoint1;
            SetTargetExtremePoint(arc, point);
            var currentExtreme12Vector = arc.ExtremePoint2 - arc.ExtremePoint1;

            // Vector.AngleBetween gives a signed angle in degrees, which is how the arc's angles
            // are kept.
            var rotationAngle = Vector.AngleBetween(previousExtreme12Vector, currentExtreme12Vector); 
            
            arc.StartAngle = ArcGeometryHelper.NormalizeAngle(arc.StartAngle + rotationAngle);
            arc.EndAngle = ArcGeometryHelper.NormalizeAngle(arc.EndAngle + rotationAngle);
            // Scale factor is the ratio of chord lengths: a chord going from 10 to 20 doubles the
            // radius, for example 5 to 10.
            arc.Radius *= Math.Sqrt(currentExtreme12Vector.LengthSquared / previousExtreme12Vector.LengthSquared);
            
            var radiusShift = ArcGeometryHelper.Normal.RotateCounterClockwise(arc.StartAngle.ToRadians(), arc.Radius);
            // The centre is set so that the first end point lies at StartAngle and Radius from it.
            arc.CenterPoint = arc.ExtremePoint1 - radiusShift;
            var middlePointRotationAngle = arc.IsClockwiseAngle ? -halfAngle : halfAngle;
            arc.MiddlePoint = arc.ExtremePoint1.Rotate(middlePointRotationAngle, arc.CenterPoint);
        }

        private void SetTargetExtremePoint(IArcFigure arc, Point point)
        {
            switch (ExtremeControlPointIndex)
            {
                case 1:
                    arc.ExtremePoint1 = point;
                    break;
                case 2:
                    arc.ExtremePoint2 = point;
                    break;
                default:
                    throw new ArgumentException(string.Format("Wrong extreme control point index: {0}", ExtremeControlPointIndex));
            }
        }
    }
}
