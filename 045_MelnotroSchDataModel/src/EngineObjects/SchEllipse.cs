/*
 * Models an ellipse as a circle with a second radius. Radius is the horizontal half-width and
 * SecondaryRadius the vertical half-height, both kept in the SchDataEllipse held in DataObject.
 * Create builds the object and then runs Init, so defaults are applied to a fully constructed
 * object. Parameter import, quarter-turn rotation, the bounding box and the hash each extend the
 * circle behaviour with the second radius.
 */
#region Imports

using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;
using rt_basic;
using Basic;
using SCHInterfaces;

#endregion

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchEllipse : SchCircle, ISch_Ellipse
    {
        private SchDataEllipse DataObject { get; }

        protected SchEllipse(SchDataEllipse dataObject) : base(dataObject)
        {
            // When no data object is passed, this falls back to the base class's data object cast
            // to SchDataEllipse; the cast gives null if that object is of another type.
            DataObject = dataObject ?? base.DataObject as SchDataEllipse;
        }

        public static SchEllipse Create(SchDataEllipse dataObject)
        {
            var result = new SchEllipse(dataObject);
            result.Init();
            return result;
        }

        protected override void Init()
        {
            base.Init();
            SetState_Default(Preferences.SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | makes every Process call run even after an earlier one
            // returns true; the result is true if any of them returned true.
            return base.SetFromParameters(parameters) |
                   parameters.Process("Radius", SetState_Radius) |
                   parameters.Process("SecondaryRadius", SetState_SecondaryRadius) |
                   parameters.Process("AreaColor", SetState_AreaColor);
        }

        public void SetState_SecondaryRadius(int radius) => DataObject.SetSecondaryRadius(radius);

        public int GetState_SecondaryRadius() => DataObject.GetSecondaryRadius();

        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);
            // A quarter turn exchanges the horizontal and vertical extents, so the two radii trade
            // places; a 180-degree turn leaves them as they are.
            if (rotateBy.OneOf(TRotationBy90.ROTATE_BY_90_DEGREE, TRotationBy90.ROTATE_BY_270_DEGREE))
            {
                var ellipseRadius = GetState_Radius();
                var ellipseRadius2 = GetState_SecondaryRadius();
                Utils.GeometryUtils.Swap(ref ellipseRadius, ref ellipseRadius2);
                SetState_Radius(ellipseRadius);
                SetState_SecondaryRadius(ellipseRadius2);
            }
        }

        /// <summary>
        /// This is an axis-aligned box around the centre, with Radius on X and SecondaryRadius on
        /// Y. For a centre at (100, 50) with radii 30 and 10 it gives Left 70, Right 130, Bottom
        /// 40, Top 60.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var location = GetState_Location();
            return new TCoordRect
            {
                Left = location.X - GetState_Radius(),
                Right = location.X + GetState_Radius(),
                Bottom = location.Y - GetState_SecondaryRadius(),
                Top = location.Y + GetState_SecondaryRadius()
            };
        }

        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            this.AddFieldToHash(parameters, "SecondaryRadius", DataObject.GetSecondaryRadius());
        }
        
        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ID_ELLIPSE;
        }

        #region IEllipse

        #endregion IEllipse
    }
}
