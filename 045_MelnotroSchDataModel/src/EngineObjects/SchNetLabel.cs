/*
 * Specializes the label type for net labels. It reports its own object id, gives new labels the
 * text "NetLabel1", disables hyperlinks and allows wire dragging. It also sizes itself from
 * measured text and mirrors by moving only its hotspot. Create constructs the object and then runs
 * Init, and all state goes through the inherited SchLabel accessors, since no data field is kept
 * here.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.Interfaces.Objects;
using Basic;
using RT_Common_Leaf_OBs;
using Rt_Schematic;
using SCHInterfaces;
using System;
using Melnotro.Sch.Interfaces.DesignCreator;
using TLocation = rt_basic.TLocation;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchNetLabel : SchLabel, ISch_NetLabel, ISchNetLabel
    {
        protected SchNetLabel(SchDataNetLabel dataObject) : base(dataObject)
        {
        }

        public static SchNetLabel Create(SchDataNetLabel dataObject)
        {
            var netLabel = new SchNetLabel(dataObject);
            netLabel.Init();
            return netLabel;
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eNetLabel;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // Only objects not created from a data object get the default text; those loaded from
            // data keep their own.
            if (!byDataObject)
            {
                SetState_Text("NetLabel1");
            }
        }

        protected override bool CanHyperlink()
        {
            return false;
        }

        public override bool CanDragWires()
        {
            return true;
        }

        /// <summary>
        /// Measures the display text with backslashes removed, in its font at the current location,
        /// and stores the absolute width and height. If there is a superscript, its width in the
        /// superscript font plus 200000 is added to XSize, while YSize keeps the main text's
        /// height.
        /// </summary>
        public override void SetState_xSizeySize()
        {
            var location = GetState_Location();
            var text = GetState_DisplayString();
            text = text.Replace("\\", string.Empty);
            var boundingRect = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(location, text, GetState_FontId());
            SetState_XSize(Math.Abs(boundingRect.Right - boundingRect.Left));
            SetState_YSize(Math.Abs(boundingRect.Top - boundingRect.Bottom));

            text = GetState_SuperscriptString();
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("\\", string.Empty);
                boundingRect = IoCProvider.Resolve<IStringSizeCalculator>().GetStringBounds(location, text, GetState_SuperscriptFontId());
                // For example, main text 800000 wide with a superscript 300000 wide gives an XSize
                // of 800000 + 200000 + 300000 = 1300000.
                SetState_XSize(GetState_XSize() + 200000 + Math.Abs(boundingRect.Right - boundingRect.Left));
            }
        }

        /// <summary>
        /// Does not call the base mirror: only the hotspot location is reflected about the axis,
        /// and nothing else about the label is changed here.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            var hotSpotLocation = GetState_Location();
            hotSpotLocation = GeometryUtils.MirrorCoords(axisLocation, hotSpotLocation);
            SetState_Location(hotSpotLocation);
        }
    }
}
