/*
 * Models an elliptical arc as an arc with a second radius, stored in the SchDataEllipticalArc.
 * Radius is the horizontal semi-axis and SecondaryRadius the vertical one. A quarter-turn rotation
 * swaps the two radii. The bounding box is built from the quadrants that the angle range enters,
 * not from the exact curve.
 */
#region Imports

using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;
using Basic;
using rt_basic;
using static Melnotro.Sch.DataModel.EngineObjects.Utils.GeometryUtils;

#endregion

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchEllipticalArc : SchArc, ISch_EllipticalArc
    {
        private SchDataEllipticalArc DataObject { get; }

        protected SchEllipticalArc(SchDataEllipticalArc dataObject) : base(dataObject)
        {
            // When no data object is passed, this falls back to the base data object cast to
            // SchDataEllipticalArc.
            DataObject = dataObject ?? base.DataObject as SchDataEllipticalArc;
        }

        public static SchEllipticalArc Create(SchDataEllipticalArc dataObject)
        {
            var result = new SchEllipticalArc(dataObject);
            result.Init();
            return result;
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The | operator keeps SecondaryRadius processed even when the base call returns true.
            return base.SetFromParameters(parameters) |
                   parameters.Process("SecondaryRadius", SetState_SecondaryRadius);
        }

        public int GetState_SecondaryRadius() => DataObject.GetSecondaryRadius();

        public void SetState_SecondaryRadius(int radius) => DataObject.SetSecondaryRadius(radius);

        #region ISchGraphicalObject

        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);
            // A quarter turn exchanges the X and Y semi-axes; a 180-degree turn does not.
            if (rotateBy.OneOf(TRotationBy90.ROTATE_BY_90_DEGREE, TRotationBy90.ROTATE_BY_270_DEGREE))
            {
                var ellipseRadius = GetState_Radius();
                var ellipseRadius2 = GetState_SecondaryRadius();
                Utils.GeometryUtils.Swap(ref ellipseRadius, ref ellipseRadius2);
                SetState_Radius(ellipseRadius);
                SetState_SecondaryRadius(ellipseRadius2);
            }
        }

        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var startAngle = GetState_StartAngle();
            var endAngle = GetState_EndAngle();
            // Equal angles are treated as a full ellipse, and 0 and 360 are written back to the
            // object, so this getter changes state.
            if (startAngle.DoubleEqual(endAngle))
            {
                SetState_StartAngle(0);
                SetState_EndAngle(360);
                startAngle = 0;
                endAngle = 360;
            }

            bool growUp, growLeft, growRight, growDown;
            // The flags mark which quadrants the arc enters, in degrees counter-clockwise: growUp
            // covers 0–90, growLeft 90–180, growRight 180–270 and growDown 270–360. A start angle
            // above the end angle wraps through 0, so both growUp and growDown are set.
            if (startAngle > endAngle)
            {
                growUp = true;
                growLeft = startAngle < 180.0 || endAngle > 90.0;
                growRight = startAngle < 270.0 || endAngle > 180.0;
                growDown = true;
            }
            else
            {
                growUp = startAngle < 90.0;
                growLeft = startAngle < 180.0 && endAngle > 90.0;
                growRight = startAngle < 270.0 && endAngle > 180.0;
                growDown = endAngle > 270.0;
            }

            var location = GetState_Location();
            var ownBoundingRect = new TCoordRect
            {
                Left = location.X,
                Right = location.X,
                Bottom = location.Y,
                Top = location.Y
            };

            // The box starts as the centre point and extends by one semi-axis toward each side
            // that holds a touched quadrant. For 0 to 90, only growUp is set, giving the centre to
            // (X + Radius, Y + SecondaryRadius). For 270 to 90, growUp and growDown give the right
            // half, and Left stays at X.
            if (growUp || growDown)
                ownBoundingRect.Right += GetState_Radius();
            if (growLeft || growRight)
                ownBoundingRect.Left -= GetState_Radius();
            if (growUp || growLeft)
                ownBoundingRect.Top += GetState_SecondaryRadius();
            if (growRight || growDown)
                ownBoundingRect.Bottom -= GetState_SecondaryRadius();

            return ownBoundingRect;
        }

        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            this.AddFieldToHash(parameters, "SecondaryRadius", DataObject.GetSecondaryRadius());
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ID_ELLIPTICAL_ARC;
        }

        #endregion ISchGraphicalObject
        #region ISchElliptical_Arc

        #endregion ISchElliptical_Arc
    }
}
