/*
 * Wraps a rectangle data object so the schematic engine can read, set, transform and serialize its
 * corner, line and fill state. Most state passes straight through to the data object, but the line
 * style is held only in a field on this wrapper, so copying, hashing and defaults handle it on
 * their own. Create builds the object and then runs Init, which applies the defaults for the
 * preferred unit system. RotateBy90, Mirror and SetState_xSizeySize each rebuild the location and
 * corner pair and normalize it before writing it back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// Represents a (filled) rectangle object in the schematic editor.
    /// </summary>
    public class SchRectangle : SchGraphicalObject, ISch_Rectangle
    {
        /// <summary>
        /// Kept here rather than in the data object, so CopyFieldsTo, AddFieldsToHash and
        /// SetState_Default must each handle it explicitly.
        /// </summary>
        private TLineStyle lineStyle;

        /// <summary>
        /// Typed view of the data object, used for the corner, line width and fill accessors.
        /// </summary>
        private SchDataRectangle DataObject { get; }

        protected SchRectangle(SchDataRectangle dataObject) : base(dataObject)
        {
            // When null is passed, falls back to whatever data object the base container ended up
            // with, cast to the rectangle type.
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataRectangle;
        }

        public static SchRectangle Create(SchDataRectangle dataObject)
        {
            var rect = new SchRectangle(dataObject);
            // Init runs after construction because it calls the overridable SetState_Default,
            // which resets lineStyle to solid.
            rect.Init();
            return rect;
        }

        protected override void Init()
        {
            base.Init();
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // Non-short-circuiting | makes every parameter get processed even after an earlier one
            // returns true. Each corner lambda keeps the other coordinate, e.g. corner (10,20)
            // with Corner.X=5 gives (5,20). Corner.Y runs after Corner.X, so it reads the already
            // updated X.
            return base.SetFromParameters(parameters) |
                   ParameterUtils.Process<int>(parameters, "Corner.X", v => DataObject.SetCorner(new rt_basic.TLocation {X = v, Y = DataObject.GetCorner().Y})) |
                   ParameterUtils.Process<int>(parameters, "Corner.Y", v => DataObject.SetCorner(new rt_basic.TLocation {X = DataObject.GetCorner().X, Y = v})) |
                   ParameterUtils.Process<int>(parameters, "LineWidth", v => DataObject.SetLineWidth((TSize)v)) |
                   ParameterUtils.Process<int>(parameters, "LineStyle", v => SetState_LineStyle((TLineStyle)v)) |
                   ParameterUtils.Process<uint>(parameters, "AreaColor", DataObject.SetAreaColor) |
                   ParameterUtils.Process(parameters, "IsSolid", DataObject.SetIsSolid, DataObject.GetIsSolid) |
                   ParameterUtils.Process(parameters, "Transparent", DataObject.SetTransparent, DataObject.GetTransparent);
        }

        #region Methods

        public void SetState_Corner(rt_basic.TLocation location)
        {
            DataObject.SetCorner(location);
        }

        public void SetState_LineStyle(TLineStyle value)
        {
            lineStyle = value;
        }

        public void SetState_LineWidth(TSize size)
        {
            DataObject.SetLineWidth(size);
        }

        public void SetState_IsSolid(bool b)
        {
            DataObject.SetIsSolid(b);
        }

        public void SetState_Transparent(bool b)
        {
            DataObject.SetTransparent(b);
        }

        public rt_basic.TLocation GetState_Corner()
        {
            return DataObject.GetCorner();
        }

        public TLineStyle GetState_LineStyle()
        {
            return lineStyle;
        }

        public TSize GetState_LineWidth()
        {
            return DataObject.GetLineWidth();
        }

        public bool GetState_IsSolid()
        {
            return DataObject.GetIsSolid();
        }

        public bool GetState_Transparent()
        {
            return DataObject.GetTransparent();
        }

        public override bool Import_FromUser()
        {
            throw new NotImplementedException(GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            // Runs after the base defaults; this field lives outside the data object, so the base
            // cannot reset it.
            lineStyle = TLineStyle.eLineStyleSolid;
        }

        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            // Copies the line style only when the target is also a rectangle; other containers get
            // just the base fields.
            if (container is SchRectangle rect) rect.lineStyle = lineStyle;
        }

        public override void RotateBy90(rt_basic.TLocation centerLocation, TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);
            // Rotates only the corner here; the location is read after the base call, so it
            // reflects whatever the base call did.
            var corner = centerLocation.RotateLocation(rotateBy, DataObject.GetCorner());
            var location = DataObject.GetLocation();
            // Both values are passed by reference and may both change, so both are written back.
            GeometryUtils.ConvertToPositiveSlope(ref location, ref corner);
            DataObject.SetCorner(corner);
            DataObject.SetLocation(location);
        }

        public override void Mirror(rt_basic.TLocation axisLocation)
        {
            base.Mirror(axisLocation);
            // Same sequence as RotateBy90, but the corner is mirrored about the axis instead of
            // rotated.
            var corner = axisLocation.MirrorCoords(DataObject.GetCorner());
            var location = DataObject.GetLocation();
            GeometryUtils.ConvertToPositiveSlope(ref location, ref corner);
            DataObject.SetCorner(corner);
            DataObject.SetLocation(location);
        }

        public override void SetState_xSizeySize()
        {
            // Changes no coordinates of its own; it only normalizes the stored location and corner
            // pair through ConvertToPositiveSlope.
            var location = DataObject.GetLocation();
            var corner = DataObject.GetCorner();
            GeometryUtils.ConvertToPositiveSlope(ref location, ref corner);
            DataObject.SetCorner(corner);
            DataObject.SetLocation(location);
        }

        public override string GetState_IdentifierString()
        {
            var unit = this.GetOwnerDocumentUnit();
            // Joins the location and corner display strings in the owning document's unit with no
            // separator.
            return $"{DataObject.GetLocation().GetDisplayStringFromLocation(unit)}{DataObject.GetCorner().GetDisplayStringFromLocation(unit)}";
        }

        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            // The location and the corner are the rectangle's two opposite points.
            return new Basic.TCoordRect {Location1 = DataObject.GetLocation(), Location2 = DataObject.GetCorner()};
        }
        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            // Keys and int casts match those read by SetFromParameters, so hashed values use the
            // same names and types as parsed ones.
            this.AddFieldToHash(parameters, "Corner.X", DataObject.GetCorner().X);
            this.AddFieldToHash(parameters, "Corner.Y", DataObject.GetCorner().Y);

            this.AddFieldToHash(parameters, "IsSolid", DataObject.GetIsSolid());
            this.AddFieldToHash(parameters, "Transparent", DataObject.GetTransparent());
            this.AddFieldToHash(parameters, "LineWidth", (int)DataObject.GetLineWidth());
            this.AddFieldToHash(parameters, "LineStyle", (int)lineStyle);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eRectangle;
        }

        #endregion
    }
}
