/*
 * Places a connection point's linked property labels around it. Planning-group labels get a fixed
 * spot by direction. Other labels are stacked in numbered slots from a SlotsMachine, so several
 * labels on one point do not overlap. GetRelativePosition takes a slot and stores its number in
 * item.Order, and ResetPosition frees it again, so a hidden label gives up its place.
 */
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Matting;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Infrastructure.SlotMachine;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public class ConnectionMattedPartDesignatorBehaviour : RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>,
        ILinkedPropertyBoundsProvider
    {
        /// <summary>
        /// Created on first use and sized to the number of linked property children at that moment.
        /// </summary>
        private SlotsMachine slotsMachine;

        protected ConnectionPointDocumentItem Model => this.Container as ConnectionPointDocumentItem;

        public override LinkedItemRelativePosition GetRelativePosition(LinkedPropertyDocumentItem item)
        {
            // A hard cast: the container must be a connection point, or an InvalidCastException is
            // thrown.
            var box = (ConnectionPointDocumentItem) this.Container;
            var position = new LinkedItemRelativePosition();
            var offset = MeasurementUnitsHelper.MilsToPoints(20);
            if (item.Group == DocumentItemPropertyGroup.Planning)
            {
                if (box.Direction == Vectors.Down)
                {
                    // Up and Down use ParentAnchor with a 90° counter-clockwise rotation, while
                    // Right and Left set the label's own Anchor with no rotation.
                    position.ParentAnchor = AnchorType.BottomRight;
                    position.Rotation = OrthogonalRotation.Ccw90;
                    position.Offset = new Vector(-offset, -offset);
                } 
                else if (box.Direction == Vectors.Up)
                {
                    position.ParentAnchor = AnchorType.BottomLeft;
                    position.Rotation = OrthogonalRotation.Ccw90;
                    position.Offset = new Vector(-offset, offset);
                }
                else if (box.Direction == Vectors.Right)
                {
                    position.Anchor = AnchorType.BottomLeft;
                    position.Rotation = OrthogonalRotation.Ccw0;
                    position.Offset = new Vector(offset, 0);
                }
                else if (box.Direction == Vectors.Left)
                {
                    position.Anchor = AnchorType.BottomRight;
                    position.Rotation = OrthogonalRotation.Ccw0;
                    position.Offset = new Vector(-offset, 0);
                }
            }

            else
            {
                this.InitializeSlotMachineIfNeeded();

                // Hidden or manually placed labels release their slot and return null, so no
                // position is applied.
                if (!item.IsVisible || !item.Autoposition)
                {
                    this.ResetPosition(item);
                    return null;
                }

                var step = -MeasurementUnitsHelper.MilsToPoints(200);

                // An existing Order above zero is kept, so a label keeps its slot across
                // recalculations; TakeSlot is called either way.
                var index = item.Order > 0 ? item.Order : this.slotsMachine.GetEmptySlotIndex();
                this.slotsMachine.TakeSlot(index);
                item.Order = index;

                if (box.Direction == Vectors.Down)
                {
                    position.ParentAnchor = AnchorType.BottomRight;
                    position.Rotation = OrthogonalRotation.Ccw90;
                    // Step is minus 200 mils in points, so index 2 shifts the label by twice that
                    // step along Y. Index 0 would sit on the base offset.
                    position.Offset = new Vector(-offset, step * index);
                }

                else if (box.Direction == Vectors.Up)
                {
                    position.ParentAnchor = AnchorType.BottomLeft;
                    position.Rotation = OrthogonalRotation.Ccw90;
                    // Up stacks downwards by the 200-mil step times the index, mirroring Down.
                    position.Offset = new Vector(-offset, -step * index);
                }

                else if (box.Direction == Vectors.Right)
                {
                    position.Anchor = AnchorType.BottomLeft;
                    position.Rotation = OrthogonalRotation.Ccw0;
                    position.Offset = new Vector(offset, step * index);
                }

                else if (box.Direction == Vectors.Left)
                {
                    position.Anchor = AnchorType.BottomRight;
                    position.Rotation = OrthogonalRotation.Ccw0;
                    position.Offset = new Vector(-offset, step * index);
                }
            }

            return position;
        }

        /// <summary>
        /// Size is fixed at first call; children added later do not grow it.
        /// </summary>
        private void InitializeSlotMachineIfNeeded()
        {
            if (this.slotsMachine == null)
            {
                var items = this.Model.Children.OfType<LinkedPropertyDocumentItem>().ToArray();
                this.slotsMachine = new SlotsMachine(items.Length);
            }
        }

        public override void ResetPosition(LinkedPropertyDocumentItem item)
        {
            this.InitializeSlotMachineIfNeeded();
            // Frees the slot recorded in Order; then Order 0 makes the next autoposition pick a
            // fresh empty slot.
            this.slotsMachine.ReleaseSlot(item.Order);
            item.Order = 0;
        }

        public Rect GetLinkedPropertyBounds()
        {
            // A zero-size rect at Position, not at ConnectToPosition as in the branch designator.
            return new Rect(((ConnectionPointDocumentItem)Container).Position, new Size(0, 0));
        }

        public override void SetRelativePosition(LinkedPropertyDocumentItem item, LinkedItemRelativePosition position)
        {
            item.SetPosition(position);
        }
    }
}
