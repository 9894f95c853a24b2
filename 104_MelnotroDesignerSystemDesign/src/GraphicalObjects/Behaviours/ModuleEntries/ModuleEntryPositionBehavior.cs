/*
 * Places a new module entry on the left or right side of a module by treating the module's height
 * as a column of grid-sized slots. GetRelativePosition picks the side with fewer entries and
 * rebuilds a SlotsMachine for that side, marking the slots held by existing entries. It then
 * searches outward from the middle for a free run of slots as tall as one entry. If no run fits,
 * it first grows the module by one entry height. A final fallback takes the first empty sequence.
 * SetRelativePosition copies the resulting dock and offset onto the item, and ChangeHostBounds
 * resizes a module host.
 */
using System;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.ModuleEntries;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Infrastructure.SlotMachine;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.ModuleEntries
{
    /// <summary>
    /// Entry with 1 or 2 pins position behavior;
    /// </summary>
    public class ModuleEntryPositionBehavior : RelativePositionBehavior<ModuleEntryDocumentItem, ModuleEntryRelativePosition>
    {
        /// <summary>
        /// Rebuilt on each GetRelativePosition call; the helper methods depend on it having been
        /// built for the current call.
        /// </summary>
        private SlotsMachine slotsMachine;

        protected ModuleDocumentItem Module => (ModuleDocumentItem)Container;
        /// <summary>
        /// Decimal places used when rounding heights and offsets into slot indexes. Defaults to 3
        /// when the document or its options are null.
        /// </summary>
        protected int Tolerance => Container.Document?.DocumentOptions?.PrimaryTolerancePrecision ?? 3;
        private enum AlgorithmType
        {
            Default,
            Expandable
        }

        /// <summary>
        /// Returns dock side for new item by equality entries count from left and right 
        /// </summary>
        /// <param name="module">module</param>
        /// <param name="item">item</param>
        /// <returns></returns>
        private static Dock GetNewItemDockSide(ModuleDocumentItem module, ModuleEntryDocumentItem item)
        {
            // The item itself is excluded, and only Left and Right entries are counted. Ties go
            // Right: 2 left and 2 right gives Right, while 1 left and 2 right gives Left.
            var entries = module.Children.OfType<ModuleEntryDocumentItem>().Where(i => i != item).ToArray();
            var maxCount = entries.Count(i => i.DockedToModuleSide == Dock.Left);
            return entries.Count(i => i.DockedToModuleSide == Dock.Right) <= maxCount ? Dock.Right : Dock.Left;
        }

        /// <summary>
        /// Returns slot numbers sequence
        /// </summary>
        /// <param name="cellCountInEntry">Count of cells in 1 entry</param>
        /// <param name="middleCell">number of middle slot</param>
        /// <returns>slot numbers sequence</returns>
        private static int[] GetSlotSequence(int cellCountInEntry, int middleCell)
        {
            // The run starts at middleCell rather than being centered on it: 2 cells from 5 gives
            // [5, 6].
            var sequence = new int[cellCountInEntry];
            for (var i = 0; i < cellCountInEntry; i++)
            {
                sequence[i] = middleCell + i;
            }
            return sequence;
        }

        /// <summary>
        /// Returns relative position for a new entry using free slots (SlotsMachine)
        /// </summary>
        public override ModuleEntryRelativePosition GetRelativePosition(ModuleEntryDocumentItem item)
        {
            var result =  new ModuleEntryRelativePosition();
            result.Dock = GetNewItemDockSide(Module, item);
            int cellCountInEntry = GetCellCountInEntry();

            InitializeSlotMachineByDockSide(Module, item, result.Dock, cellCountInEntry);
            // The expandable branch only adds slots and does not set an offset, so the
            // default-offset fallback below does the placement.
            if (GetAlgorithmType(cellCountInEntry) == AlgorithmType.Expandable)
            {
                ExpandModuleBounds(Module, cellCountInEntry);
            }
            else
            {
                FillItemOffsetByBinaryAlgorithm(result, 0, slotsMachine.SlotCount, cellCountInEntry);
            }
            // A zero vector means no slot was chosen.
            if (result.Offset == default(Vector))
            {
                int slotIndex = slotsMachine.GetEmptySlotSequence(cellCountInEntry);
                result.Offset = GetOffsetBySlotNumber(result.Dock, slotIndex);
            }
            return result;
        }

        /// <summary>
        /// Stops once an offset is set or the range is shorter than one entry. For an even length,
        /// it tries the run starting at mid. For an odd length, it tries mid and then a run shifted
        /// back by half an entry. Otherwise it recurses into the half with more empty slots; ties
        /// go to the lower half.
        /// </summary>
        private void FillItemOffsetByBinaryAlgorithm(ModuleEntryRelativePosition result, int start, int length, int cellCountInEntry)
        {
            if (result.Offset != default(Vector) || length < cellCountInEntry)
            {
                return;
            }
            bool isEvenLength = length % 2 == 0;
            // Start 0 and length 10 gives mid 5; start 0 and length 9 gives 4 + 1 = 5.
            int mid = (isEvenLength ? length / 2 : length / 2 + 1) + start;
            if (isEvenLength)
            {
                var sequence1 = GetSlotSequence(cellCountInEntry, mid);
                if (slotsMachine.IsSlotsEmpty(sequence1))
                {
                    result.Offset = GetOffsetBySlotNumber(result.Dock, mid);
                    slotsMachine.TakeSlots(sequence1);
                    return;
                }
            }
            else
            {
                var sequence1 = GetSlotSequence(cellCountInEntry, mid);
                // For a 3-cell entry this is 1, so the second try starts at mid - 1.
                int indentFromCenter = cellCountInEntry / 2;
                if (slotsMachine.IsSlotsEmpty(sequence1))
                {
                    result.Offset = GetOffsetBySlotNumber(result.Dock, mid);
                    slotsMachine.TakeSlots(sequence1);
                    return;
                }

                var sequence2 = GetSlotSequence(cellCountInEntry, mid - indentFromCenter);
                if (slotsMachine.IsSlotsEmpty(sequence2))
                {
                    result.Offset = GetOffsetBySlotNumber(result.Dock, mid - indentFromCenter);
                    slotsMachine.TakeSlots(sequence2);
                    return;
                }
            }
            // Each half counts length / 2 slots, the upper half beginning at start + 1 and the
            // lower half at mid.
            int emptySlotCountUpper = slotsMachine.GetEmptySlotsCount(start + 1, length / 2);
            int emptySlotCountDown = slotsMachine.GetEmptySlotsCount(mid, length / 2);
            if (emptySlotCountUpper > emptySlotCountDown)
            {
                FillItemOffsetByBinaryAlgorithm(result, start, mid, cellCountInEntry);
            }
            else
            {
                FillItemOffsetByBinaryAlgorithm(result, start + mid, length - mid, cellCountInEntry);
            }
        }

        /// <summary>
        /// Returns Offset for module entry by slot number
        /// </summary>
        private Vector GetOffsetBySlotNumber(Dock dockSide, int slotIndex) 
        {
            // Left entries sit one entry width left of the module edge, with y growing with the
            // slot index. Right entries use x 0 and negative y. Both are shifted up by half the
            // entry height. With grid 10, height 20 and slot 3, y is 20 on the left and -40 on the
            // right.
            double x = dockSide == Dock.Left ? -RenderingDefaults.ModuleEntry.HorizontalSize.Width : 0;
            double y = (dockSide == Dock.Left ? 1 : -1) * (slotIndex * Module.Document.DocumentOptions.GridSize) - RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2;
            return new Vector(x, y);
        }

        private int GetCellCountInEntry()
        {
            var gridSize = Container.Document.DocumentOptions.GridSize;
            // Ceiling of entry height over grid size: 25 / 10 gives 2, and the remainder 5 raises
            // it to 3. A remainder below 1, as in 20.5 / 10, truncates to 0 and leaves 2.
            int cellCountInEntry = (int)(RenderingDefaults.ModuleEntry.HorizontalSize.Height / gridSize);
            if ((int)(RenderingDefaults.ModuleEntry.HorizontalSize.Height % gridSize) != 0)
            {
                cellCountInEntry++;
            }
            return cellCountInEntry;
        }

        /// <summary>
        /// Initialize the SlotsMachine with cell count and slots: occupied and free
        /// </summary>
        /// <param name="module">module</param>
        /// <param name="item">item</param>
        /// <param name="dock">module dock side</param>
        /// <param name="cellCountInEntry">count of cells in one entry</param>
        private void InitializeSlotMachineByDockSide(ModuleDocumentItem module, ModuleEntryDocumentItem item, Dock dock, int cellCountInEntry)
        {
            var moduleBounds = module.GetBounds();
            var gridSize = Container.Document.DocumentOptions.GridSize;
            // Module height over grid size, both rounded to the tolerance and then truncated:
            // height 100 with grid 10 gives 10 slots.
            var totalCellCount = (int)(Math.Round(moduleBounds.Height, Tolerance) / Math.Round(Container.Document.DocumentOptions.GridSize, Tolerance));
            var positionOffset = RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2;
            slotsMachine = new SlotsMachine(totalCellCount);
            var chosenDockSideItems = module.Children.OfType<ModuleEntryDocumentItem>().Where(i => i != item && i.DockedToModuleSide == dock).ToArray();
            foreach (ModuleEntryDocumentItem child in chosenDockSideItems)
            {
                // Reverses GetOffsetBySlotNumber, and Abs handles the negative y on the right
                // side. Right offset.Y -40 with half height 10 gives |-30| / 10 = 3.
                var initialSlotIndex = (int)Math.Abs(Math.Round(child.Offset.Y + positionOffset, Tolerance) / Math.Round(gridSize, Tolerance));
                for (int i = 0; i < cellCountInEntry; i++)
                {
                    slotsMachine.TakeSlot(initialSlotIndex + i);
                }
            }
        }

        private AlgorithmType GetAlgorithmType(int cellCountInEntry)
        {
            // Default only when the machine has at least one entry's worth of slots and some empty
            // run of that length exists.
            return slotsMachine.SlotCount >= cellCountInEntry && slotsMachine.HasEmptySlotsSequence(cellCountInEntry) ? AlgorithmType.Default : AlgorithmType.Expandable;
        }

        public override void SetRelativePosition(ModuleEntryDocumentItem item, ModuleEntryRelativePosition position)
        {
            // A null position leaves the item unchanged.
            if (position != null)
            {
                item.DockedToModuleSide = position.Dock;
                item.Offset = position.Offset;
            }
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public override void ResetPosition(ModuleEntryDocumentItem item) {}

        /// <summary>
        /// The top-left corner and width stay fixed while the height grows by cellCount grid cells.
        /// The slot machine gets the same number of new slots.
        /// </summary>
        private void ExpandModuleBounds(ModuleDocumentItem module, int cellCount)
        {
            var gridSize = module.Document.DocumentOptions.GridSize;
            var height = cellCount * gridSize;
            var rebound = new Rect(module.Rect.TopLeft, new Size(module.Rect.Width, module.Rect.Height + height));
            module.Rect = rebound;
            slotsMachine.AddSlots(cellCount);
        }

        public override bool IsHostBoundsChanged(ItemsHostDrawingDocumentItem hostItem, Rect bounds)
        {
            // Exact Rect comparison, without the rounding tolerance.
            return hostItem.GetBounds() != bounds;
        }

        public override void ChangeHostBounds(ItemsHostDrawingDocumentItem hostItem, Rect bounds)
        {
            // Hosts that are not modules are left untouched.
            if (hostItem is ModuleDocumentItem module)
            {
                module.Rect = bounds;
                module.InvalidateVisual();
            }
        }
    }
}
