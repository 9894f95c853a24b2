/*
 * Wraps a SchDataLine so a straight segment can act as a schematic graphical object, with one end
 * at the data object's location and the other at its corner. Every getter, setter and geometry
 * operation here reads or writes that data object directly. Create builds the wrapper and only
 * then runs Init, which applies the default state. Parameter import and hashing use the same four
 * keys (Corner.X, Corner.Y, LineWidth, LineStyle) on top of the base fields. Rotation and
 * mirroring let the base class act first and then transform the corner about the same center or
 * axis.
 */
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using DXP.Workspace.Helper;
using rt_basic;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchLine : SchGraphicalObject, ISch_Line, ISchLine
    {
        /// <summary>
        /// Typed reference to the line's data; the accessors and geometry methods below go through
        /// it rather than keeping copies of their own.
        /// </summary>
        private SchDataLine DataObject { get; }

        protected SchLine(SchDataLine dataObject)
            : base(dataObject)
        {
            // When null is passed, the base class's DataObject is cast instead; if that is not a
            // SchDataLine either, this property stays null.
            DataObject = dataObject ?? base.DataObject as SchDataLine;
        }

        /// <summary>
        /// Init is called here, after the constructor has finished, so an override of Init already
        /// sees DataObject assigned.
        /// </summary>
        public static SchLine Create(SchDataLine dataObject)
        {
            var item = new SchLine(dataObject);
            item.Init();
            return item;
        }

        protected override void Init()
        {
            base.Init();

            // for line and polyline default set as a generic graphic object's default state
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | makes every Process call run even after an earlier one
            // returns true, so the result is true if the base or any key was handled. Corner.X and
            // Corner.Y each rebuild the corner from the current value of the other coordinate. For
            // example, corner (10,20) with Corner.X=5 becomes (5,20), and Corner.Y=7 then gives
            // (5,7). LineWidth and LineStyle are read as integers and cast to their types.
            return base.SetFromParameters(parameters)
                   | ParameterUtils.Process(
                       parameters,
                       "Corner.X",
                       v => DataObject.SetCorner(
                           new TLocation
                           {
                               X = v,
                               Y = DataObject.GetCorner().Y
                           }))
                   | ParameterUtils.Process(
                       parameters,
                       "Corner.Y",
                       v => DataObject.SetCorner(
                           new TLocation
                           {
                               X = DataObject.GetCorner().X,
                               Y = v
                           }))
                   | ParameterUtils.Process<int>(
                       parameters,
                       "LineWidth",
                       v => DataObject.SetLineWidth((TSize)v))
                   | ParameterUtils.Process<int>(
                       parameters,
                       "LineStyle",
                       v => DataObject.SetLineStyle((TLineStyle)v));
        }

        /// <summary>
        /// Writes the same four keys that SetFromParameters reads, with width and style stored as
        /// their integer values.
        /// </summary>
        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            AddFieldToHash(parameters, "LineWidth", (int)DataObject.GetLineWidth());
            AddFieldToHash(parameters, "LineStyle", (int)DataObject.GetLineStyle());
            AddFieldToHash(parameters, "Corner.X", DataObject.GetCorner().X);
            AddFieldToHash(parameters, "Corner.Y", DataObject.GetCorner().Y);
        }

        public TLocation GetState_Corner()
        {
            return DataObject.GetCorner();
        }

        public TSize GetState_LineWidth()
        {
            return DataObject.GetLineWidth();
        }

        public TLineStyle GetState_LineStyle()
        {
            return DataObject.GetLineStyle();
        }

        public void SetState_Corner(TLocation location)
        {
            DataObject.SetCorner(location);
        }

        public void SetState_LineWidth(TSize size)
        {
            DataObject.SetLineWidth(size);
        }

        public void SetState_LineStyle(TLineStyle style)
        {
            DataObject.SetLineStyle(style);
        }

        /// <summary>
        /// The corner is rotated about the same center the base call was given, so both ends move
        /// together.
        /// </summary>
        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            base.RotateBy90(centerLocation, rotateBy);

            var corner = DataObject.GetCorner();
            corner = GeometryUtils.RotateLocation(centerLocation, rotateBy, corner);
            DataObject.SetCorner(corner);
        }

        /// <summary>
        /// Mirrors the corner about the same axis location passed to the base mirror.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            base.Mirror(axisLocation);

            var corner = DataObject.GetCorner();
            corner = GeometryUtils.MirrorCoords(axisLocation, corner);
            DataObject.SetCorner(corner);
        }

        /// <summary>
        /// Builds a rectangle from location to corner and orders the two points with
        /// ConvertToPositiveSlope. It then grows the rectangle in X and Y by the LineWidthArrayC
        /// entry for the current line width, so the box takes in the stroke as well as the
        /// centerline.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var ownBoundingRect = new TCoordRect { Location1 = DataObject.GetLocation(), Location2 = DataObject.GetCorner() };
            GeometryUtils.ConvertToPositiveSlope(ref ownBoundingRect.Location1, ref ownBoundingRect.Location2);
            var inflate = Rt_Schematic.Consts.LineWidthArrayC[DataObject.GetLineWidth()];
            return GeometryUtils.InflateRect(ownBoundingRect, inflate, inflate);
        }

        /// <summary>
        /// The two end points are formatted in the owner document's unit system and joined with no
        /// separator between them.
        /// </summary>
        public override string GetState_IdentifierString()
        {
            var unitSystem = this.GetOwnerDocumentUnit();
            return DataObject.GetLocation().GetDisplayStringFromLocation(unitSystem) + DataObject.GetCorner().GetDisplayStringFromLocation(unitSystem);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eLine;
        }
    }
}
