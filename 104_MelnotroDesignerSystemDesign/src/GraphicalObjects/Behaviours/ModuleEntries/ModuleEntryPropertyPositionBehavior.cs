using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Infrastructure.SlotMachine;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.ModuleEntries
{
    /// <summary>
    /// Places the designator and the other linked properties of a module entry relative to that
    /// entry, giving each non-designator property its own numbered slot so that labels stack
    /// without overlapping.
    /// </summary>
    public class ModuleEntryPropertyPositionBehavior : RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>
    {
        /// <summary>
        /// Created lazily, sized to the number of linked property children present on first use, so
        /// properties added after that point are not counted in its size.
        /// </summary>
        private SlotsMachine slotsMachine;

        /// <summary>
        /// Null when the container is not a module entry, and every member that reads it then
        /// throws.
        /// </summary>
        protected ModuleEntryDocumentItem Model => Container as ModuleEntryDocumentItem;

        /// <summary>
        /// Returns relative position for designator or other linked property
        /// </summary>
        /// <param name="item">Moved item</param>
        /// <returns>Linked item relative position</returns>
        public override LinkedItemRelativePosition GetRelativePosition(LinkedPropertyDocumentItem item)
        {
            // Designators have a fixed spot per side and use no slot; every other group takes a
            // slot.
            return item.Group == LinkedItemGroup.Designator ? GetRelativePositionForDesignator() : GetRelativePositionsForOther(item);
        }

        /// <summary>
        /// Sets relative position 
        /// </summary>
        /// <param name="item">Moved item</param>
        /// <param name="position">Items relative position</param>
        public override void SetRelativePosition(LinkedPropertyDocumentItem item, LinkedItemRelativePosition position)
        {
            item?.SetPosition(position);
        }

        /// <summary>
        /// Releases slot in slotsMachine if position was reseted
        /// </summary>
        /// <param name="item">Moved item</param>
        public override void ResetPosition(LinkedPropertyDocumentItem item)
        {
            InitializeSlotMachineIfNeeded();
            // Order 0 marks an item that holds no slot, so it is cleared only after the slot it
            // named has been released.
            slotsMachine.ReleaseSlot(item.Order);
            item.Order = 0;
        }

        private void InitializeSlotMachineIfNeeded()
        {
            if (slotsMachine == null)
            {
                var items = Model.Children.OfType<LinkedPropertyDocumentItem>().ToArray();
                slotsMachine = new SlotsMachine(items.Length);
            }
        }

        /// <summary>
        /// Returns relative position
        /// </summary>
        /// <param name="item">Moved item</param>
        /// <returns>Linked item relative position</returns>.
        /// Although relative position calcualates correctly on correct bounds, if you change bounds after it, it can be incorrect. To avoid this you need change relative positions if you change bounds
        private LinkedItemRelativePosition GetRelativePositionsForOther(LinkedPropertyDocumentItem item)
        {
            InitializeSlotMachineIfNeeded();
            // A hidden or manually placed property gives its slot back and gets no computed
            // position, so the caller keeps its current location.
            if (!item.IsVisible || !item.Autoposition)
            {
                ResetPosition(item);
                return null;
            }
            // One label step is 200 mils. It serves as the horizontal gap and as the vertical
            // pitch between stacked labels.
            double horizontalOffsetValue = -MeasurementUnitsHelper.MilsToPoints(200);
            // A positive Order keeps the slot the item already holds, so recomputing a position
            // does not move it to a different row.
            int emptySlotNumber = item.Order > 0 ? item.Order : slotsMachine.GetEmptySlotIndex();
            slotsMachine.TakeSlot(emptySlotNumber);
            item.Order = emptySlotNumber;

            switch (Model.DockedToModuleSide)
            {
            case Dock.Bottom:
                return new LinkedItemRelativePosition
                {
                    Anchor = AnchorType.BottomRight,
                    ParentAnchor = AnchorType.TopLeft,
                    Offset = new Vector(horizontalOffsetValue, (emptySlotNumber - 1) * horizontalOffsetValue),
                };

            case Dock.Top:
                return new LinkedItemRelativePosition
                {
                    ParentAnchor = AnchorType.BottomLeft,
                    Anchor = AnchorType.TopRight,
                    Offset = new Vector(horizontalOffsetValue, (emptySlotNumber - 1) * horizontalOffsetValue),
                };

            case Dock.Left:
                return new LinkedItemRelativePosition
                {
                    Anchor = AnchorType.TopRight,
                    ParentAnchor = AnchorType.BottomRight,
                    Offset = new Vector(2 * horizontalOffsetValue, (emptySlotNumber - 1) * horizontalOffsetValue),
                };

            default:
                return new LinkedItemRelativePosition
                {
                    Anchor = AnchorType.TopLeft,
                    ParentAnchor = AnchorType.BottomLeft,
                    Offset = new Vector(2 * -horizontalOffsetValue, (emptySlotNumber - 1) * horizontalOffsetValue),
                };
            }
        }

        /// <summary>
        /// Returns relative position for Designator
        /// </summary>
        /// <returns>Linked item relative position</returns>
        /// Although relative position calcualates correctly on correct bounds, if you change bounds after it, it can be incorrect. To avoid this you need change relative positions if you change bounds
        private LinkedItemRelativePosition GetRelativePositionForDesignator()
        {            
            // The designator sits 20 mils inside the parent's edge. On top and bottom entries it
            // is rotated 90 degrees counterclockwise to run along the edge.
            var offset = MeasurementUnitsHelper.MilsToPoints(20);
            switch (Model.DockedToModuleSide)
            {
            case Dock.Bottom:
                return new LinkedItemRelativePosition
                {                    
                    Anchor = AnchorType.MiddleRight,
                    ParentAnchor = AnchorType.BottomCenter,                    
                    Offset = new Vector(0, -offset),
                    Rotation = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.OrthogonalRotation.Ccw90
                };

            case Dock.Top:
                    return new LinkedItemRelativePosition
                    {
                        Anchor = AnchorType.MiddleLeft,
                        ParentAnchor = AnchorType.TopCenter,
                        Offset = new Vector(0, offset),
                        Rotation = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.OrthogonalRotation.Ccw90,
                    };

            case Dock.Left:
                    return new LinkedItemRelativePosition
                    {
                        Anchor = AnchorType.MiddleLeft,
                        ParentAnchor = AnchorType.MiddleRight,
                        Offset = new Vector(offset, 0),
                    };

            default:
                return new LinkedItemRelativePosition
                {
                    Anchor = AnchorType.MiddleRight,
                    ParentAnchor = AnchorType.MiddleLeft,
                    Offset = new Vector(-offset, 0),
                };
            }
        }
    }
}
