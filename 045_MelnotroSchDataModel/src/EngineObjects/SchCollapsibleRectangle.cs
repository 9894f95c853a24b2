/*
 * Wraps a typed collapsible-rectangle data object and stores its collapsed flag there. When
 * collapsed, the own bounding box shrinks to a fixed 1000000 square at the shape's left and top
 * edges. The collapse button is then inset 100000 inside that box. The popup text depends on the
 * flag and on the object id.
 */
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchCollapsibleRectangle : SchRectangle, Rt_Schematic.ISch_CollapsibleRectangle, SCHInterfaces.ICollapsibleRectangle
    {
        private SchDataCollapsibleRectangle DataObject { get; }
        protected SchCollapsibleRectangle(SchDataCollapsibleRectangle dataObject) : base(dataObject)
        {
            // With a null argument, the base's data object is cast instead, and the result is null
            // if it is not of this type.
            DataObject = dataObject ?? base.DataObject as SchDataCollapsibleRectangle;
        }

        public static SchCollapsibleRectangle Create(SchDataCollapsibleRectangle dataObject)
        {
            return new SchCollapsibleRectangle(dataObject);
        }

        public override bool SetState_FromParameters(string parameters)
        {
            // Parameter strings are never applied here and false is returned for every input.
            return false;
        }

        /// <summary>
        /// Set whether this rectangle is expanded or collapsed
        /// </summary>
        public void SetState_Collapsed(bool collapsed)
        {
            this.DataObject.SetCollapsed(collapsed);
        }

        /// <summary>
        /// Get whether this rectangle is expanded or collapsed.
        /// </summary>
        public bool GetState_Collapsed()
        {
            return this.DataObject.GetCollapsed();
        }

        public override string GetState_PopupString()
        {
            string prefix = this.DataObject.GetCollapsed() ? "Collapsed " : "Active ";
            string stateString = RtSchematicExt.GetStateStringObjectId[(int)GetState_ObjectId()];
            return prefix + stateString;
        }

        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            // Only the collapsed state is overridden; an expanded rectangle keeps the base bounds.
            if (this.DataObject.GetCollapsed() == false)
            {
                return base.GetState_OwnBoundingRectangle();
            }
            var location = GetState_Location();
            var corner = GetState_Corner();
            // Location and corner are adjusted by reference before use, so the square is anchored
            // at location.X and has corner.Y as its top.
            GeometryUtils.ConvertToPositiveSlope(ref location, ref corner);
            var result = new Basic.TCoordRect()
            {
                Left = location.X,
                Bottom = corner.Y - 1000000,
                Right = location.X + 1000000,
                Top = corner.Y
            };
            return result;
        }

        /// <summary>
        /// Returns the collapse button&apos;s rectangle.
        /// Valid only if the element is collapsed.
        /// </summary>
        public Basic.TCoordRect GetState_CollapseButtonRectangle()
        {
            // The button is computed from the current own bounds, so on an expanded rectangle it
            // sits at the top-left corner of the full rectangle.
            var ownBoundingRect = GetState_OwnBoundingRectangle();
            var rtButton = new Basic.TCoordRect();
            // A collapsed box with Left 0 and Top 1000000 gives a button spanning X 100000..900000
            // and Y 100000..900000, leaving a 100000 margin on every side.
            rtButton.Left = ownBoundingRect.Left + 100000;
            rtButton.Bottom = ownBoundingRect.Top - 100000 - 800000;
            rtButton.Right = ownBoundingRect.Left + 100000 + 800000;
            rtButton.Top = ownBoundingRect.Top - 100000;
            return rtButton;
        }
    }
}
