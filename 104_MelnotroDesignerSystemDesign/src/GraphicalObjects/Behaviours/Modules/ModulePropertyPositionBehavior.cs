/*
 * Positions a module's linked property items relative to the module. Refdes properties sit at a
 * fixed anchor and offset. Other visible, auto-positioned properties each take a numbered slot
 * from a slot machine and are stacked by slot in 200-mil steps, with the slot stored in the item's
 * Order, where 0 means none. Hidden or manually placed properties give back their slot and get no
 * position.
 */
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Infrastructure.SlotMachine;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Modules
{
    public class ModulePropertyPositionBehavior : RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>
    {
        /// <summary>
        /// Created on first use and sized to the number of property children at that moment; it is
        /// not resized later.
        /// </summary>
        private SlotsMachine slotsMachine;

        /// <summary>
        /// Null when the container is not a module, in which case creating the slot machine throws.
        /// </summary>
        protected ModuleDocumentItem Module => Container as ModuleDocumentItem;

        public override LinkedItemRelativePosition GetRelativePosition(LinkedPropertyDocumentItem item)
        {
            switch (item.Group)
            {
                case ModulePropertyGroup.Refdes:
                    return new LinkedItemRelativePosition
                    {
                        Anchor = AnchorType.BottomLeft,
                        ParentAnchor = AnchorType.TopLeft,
                        Offset = new Vector(0, MeasurementUnitsHelper.MilsToPoints(20))
                    };
                default:
                    return GetRelativePositionsForOtherProperties(item);
            }
        }

        /// <summary>
        /// A null position, as returned for hidden or manually placed properties, leaves the item
        /// where it is.
        /// </summary>
        public override void SetRelativePosition(LinkedPropertyDocumentItem item, LinkedItemRelativePosition position)
        {
            if (position == null)
            {
                return;
            }

            item.SetPosition(position);
        }

        public override void ResetPosition(LinkedPropertyDocumentItem item)
        {
            InitializeSlotMachineIfNeeded();

            slotsMachine.ReleaseSlot(item.Order);
            item.Order = 0;
        }

        private LinkedItemRelativePosition GetRelativePositionsForOtherProperties(LinkedPropertyDocumentItem item)
        {
            InitializeSlotMachineIfNeeded();

            if (!item.IsVisible || !item.Autoposition)
            {
                ResetPosition(item);
                return null;
            }

            var spacing = -MeasurementUnitsHelper.MilsToPoints(200);
            // An item that already holds a slot keeps it across calls. Slot 3, for example, yields
            // an offset of two steps, that is 2 times minus 200 mils.
            var propertyIndex = item.Order > 0 ? item.Order : slotsMachine.GetEmptySlotIndex();

            slotsMachine.TakeSlot(propertyIndex);
            item.Order = propertyIndex;
            return new LinkedItemRelativePosition
            {
                Anchor = AnchorType.TopLeft,
                ParentAnchor = AnchorType.BottomLeft,
                Offset = new Vector(0, (propertyIndex - 1) * spacing)
            };

        }

        private void InitializeSlotMachineIfNeeded()
        {
            if (slotsMachine== null)
            {
                var propertyDocumentItems = Module.Children.OfType<LinkedPropertyDocumentItem>().ToArray();
                slotsMachine = new SlotsMachine(propertyDocumentItems.Length);
            }
        }
    }
}
