/*
 * Stacks auto-positioned linked property items below their parent. Each item gets a numbered slot
 * from a five-slot SlotsMachine, and its vertical offset grows with the slot number. The item's
 * Order holds its slot, and 0 means it has none. GetRelativePosition takes a slot or keeps the
 * current one, and ResetPosition releases it and sets Order back to 0.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Infrastructure.SlotMachine;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special
{
    public class ParametersSlotMachineBehaviour : RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>
    {
        /// <summary>
        /// Created on first use and shared by every item this behaviour instance positions.
        /// </summary>
        private SlotsMachine slotsMachine;

        public override void ResetPosition(LinkedPropertyDocumentItem item)
        {
            InitializeSlotMachineIfNeeded();

            // Releases whatever Order holds, including 0 for an item that never had a slot.
            this.slotsMachine.ReleaseSlot(item.Order);
            item.Order = 0;
        }

        private void InitializeSlotMachineIfNeeded()
        {
            if (this.slotsMachine == null)
            {
                this.slotsMachine = new SlotsMachine(5);
            }
        }

        public override LinkedItemRelativePosition GetRelativePosition(LinkedPropertyDocumentItem item)
        {
            InitializeSlotMachineIfNeeded();


            // Hidden or manually placed items give up their slot and get no relative position.
            if (!item.IsVisible || !item.Autoposition)
            {
                ResetPosition(item);
                return null;
            }

            //item offset
            var offset = -MeasurementUnitsHelper.MilsToPoints(200);

            //take the slot used for the relative offset
            var slot = item.Order > 0
                ? item.Order
                : this.slotsMachine.GetEmptySlotIndex();

            // An item that already has a slot keeps it, so repeated calls leave it in the same
            // place.
            this.slotsMachine.TakeSlot(slot);
            item.Order = slot;

            // Slot 1 sits right at the parent's bottom-left. Slot 3 is shifted by 2 × (-200 mils
            // in points) in Y.
            var linkedPosition = new LinkedItemRelativePosition
            {
                Anchor = AnchorType.TopLeft,
                ParentAnchor = AnchorType.BottomLeft,
                Offset = new Vector(0, (slot - 1) * offset)
            };

            return linkedPosition;
        }

        public override void SetRelativePosition(
            LinkedPropertyDocumentItem item,
            LinkedItemRelativePosition position)
        {
            item.SetPosition(position);
        }
    }
}
