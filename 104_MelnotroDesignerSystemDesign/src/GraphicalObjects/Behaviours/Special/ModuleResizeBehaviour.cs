/*
 * Recomputes the offsets of a module's docked entries when the module is resized, and rejects the
 * resize when the entries would not fit. Execute first checks that the entry count on each side
 * fits the new size and freezes the entries' error events. It then computes height-driven offsets
 * for entries whose side passes IsHorizontal and width-driven offsets for entries whose side
 * passes IsVertical. Growth shifts one side's entries by the full change; shrinking is simulated
 * one grid step at a time by mutating entry offsets, restoring the originals afterwards and
 * applying the results only if every step succeeded. Validate turns the error events back on and
 * revalidates each entry, so it belongs after Execute.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Data.Document.Schematic;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Services;
    using Melnotro.Designer.SystemDesign.Implementation.Extensions;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
    using Melnotro.Infrastructure.Commands.PropertySets;
    using Melnotro.Infrastructure.ObjectPropertyAccession;

    /// <summary>
    /// Behaviour which is responsible for changing size of module.
    /// </summary>
    public class ModuleResizeBehaviour : BehaviourBase<ItemsHostDrawingDocumentItem>
    {
        #region Fields

        /// <summary>
        /// Creates the property sets that StoreOffset uses to snapshot and restore entry offsets
        /// around the step-by-step shrink simulation.
        /// </summary>
        private readonly IPropertyAccessorProvider propertyAccessorProvider = new PropertyAccessorProvider();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns false when the entries cannot fit newBounds or any shrink step fails, and in
        /// that case no computed offset is applied; returns true otherwise, including when neither
        /// dimension changed. A failure after the fit check still leaves the entries' error events
        /// frozen until Validate runs.
        /// </summary>
        public bool Execute(Rect newBounds, int dragPointIndex)
        {
            return this.OffsetItemsByNewParentBounds(this.Container, newBounds, dragPointIndex);
        }
        
        /// <summary>
        /// Clears the freeze flag that OffsetItemsByNewParentBounds sets on every entry, then
        /// validates each entry.
        /// </summary>
        public void Validate()
        {
            foreach (var entry in Container.Children.OfType<ModuleEntryDocumentItem>().ToArray())
            {
                entry.FreezeErrorsChangedEvents = false;
                entry.Validate();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Walks bottom-docked entries from the largest right edge leftwards and tests each one's
        /// bounds shifted horizontally by delta. A left edge past restriction.Left fails the step.
        /// Tested entries keep their Offset; once a tested position overlaps another bottom entry's
        /// current bounds, every later entry gets Offset.X − delta without testing. A false return
        /// can leave offsets partly changed; the caller's finally block restores them.
        /// </summary>
        private static bool ShiftToLeftBottomDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] bottomDockedItems)
        {
            var movement = false;
            foreach (var item in bottomDockedItems.OrderByDescending(i => i.GetBounds().Right))
            {
                if (movement)
                {
                    item.Offset = new Vector(item.Offset.X - delta, item.Offset.Y);
                }
                else
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(delta, 0);
                    if (newBounds.Left < restriction.Left)
                    {
                        return false;
                    }

                    if (bottomDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        movement = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same walk order and test as ShiftToLeftBottomDockedItems, but each tested entry is moved
        /// by Offset.X + delta right after passing the restriction check. The first overlap stops
        /// further testing and moving, so entries after it keep their Offset.
        /// </summary>
        private static bool ShiftToLeftTopDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] topDockedItems)
        {
            var newOffset = false;

            foreach (var item in topDockedItems.OrderByDescending(i => i.GetBounds().Right))
            {
                if (!newOffset)
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(delta, 0);
                    if (newBounds.Left < restriction.Left)
                    {
                        return false;
                    }

                    item.Offset = new Vector(item.Offset.X + delta, item.Offset.Y);

                    if (topDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        newOffset = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks bottom-docked entries from the smallest left edge rightwards and tests bounds
        /// shifted by −delta against restriction.Right. Each passing entry gets Offset.X − delta;
        /// after the first overlap with another bottom entry, the remaining entries are left alone.
        /// </summary>
        private static bool ShiftToRightBottomDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] bottomDockedItems)
        {
            var newOffset = false;

            foreach (var item in bottomDockedItems.OrderBy(i => i.GetBounds().Left))
            {
                if (!newOffset)
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(-delta, 0);
                    if (newBounds.Right > restriction.Right)
                    {
                        return false;
                    }

                    item.Offset = new Vector(item.Offset.X - delta, item.Offset.Y);

                    if (bottomDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        newOffset = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks top-docked entries from the smallest left edge and tests bounds shifted by −delta
        /// against restriction.Right. Tested entries keep their Offset; after the first overlap,
        /// every later entry gets Offset.X + delta untested.
        /// </summary>
        private static bool ShiftToRightTopDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] topDockedItems)
        {
            var movement = false;
            foreach (var item in topDockedItems.OrderBy(i => i.GetBounds().Left))
            {
                if (movement)
                {
                    item.Offset = new Vector(item.Offset.X + delta, item.Offset.Y);
                }
                else
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(-delta, 0);
                    if (newBounds.Right > restriction.Right)
                    {
                        return false;
                    }

                    if (topDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        movement = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// One shrink step when the module's top edge moves down, so restriction already sits count
        /// grid steps lower. Left entries go through ShiftToUpLeftDockedItems when any of them,
        /// with its top adjusted by containerDelta, starts above restriction.Top; otherwise all of
        /// them get Offset.Y + delta. Right entries are touched only when one already starts above
        /// restriction.Top. On success, returns the current Offset of every passed entry, untouched
        /// ones included.
        /// </summary>
        private Optional<Dictionary<ModuleEntryDocumentItem, Vector>> ComputeBottomItemsOffsets(ModuleEntryDocumentItem[] horizontalItems, Rect restriction, double delta, double containerDelta)
        {
            if (horizontalItems.Any(i => i.DockedToModuleSide == Dock.Left && i.GetBounds().Top - containerDelta < restriction.Top))
            {
                if (!ShiftToUpLeftDockedItems(restriction, delta, horizontalItems.Where(i => i.DockedToModuleSide == Dock.Left).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }
            else
            {
                foreach (var item in horizontalItems.Where(i => i.DockedToModuleSide == Dock.Left))
                {
                    item.Offset = new Vector(item.Offset.X, item.Offset.Y + delta);
                }
            }

            if (horizontalItems.Any(i => i.DockedToModuleSide == Dock.Right && i.GetBounds().Top < restriction.Top))
            {
                if (!ShiftToUpRightDockedItems(restriction, delta, horizontalItems.Where(i => i.DockedToModuleSide == Dock.Right).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }

            return horizontalItems.ToDictionary(i => i, i => i.Offset);
        }

        /// <summary>
        /// One width-shrink step when the module's left edge moves right. Top entries go through
        /// ShiftToRightTopDockedItems when any left edge, adjusted by containerDelta, lies left of
        /// restriction.Left; otherwise all of them get Offset.X + delta. Bottom entries are handled
        /// only when one already lies left of restriction.Left. Returns an empty Optional when a
        /// shift fails.
        /// </summary>
        private Optional<Dictionary<ModuleEntryDocumentItem, Vector>> ComputeLeftItemsOffsets(ModuleEntryDocumentItem[] verticalItems, Rect restriction, double delta, double containerDelta)
        {
            if (verticalItems.Any(i => i.DockedToModuleSide == Dock.Top && i.GetBounds().Left - containerDelta < restriction.Left))
            {
                if (!ShiftToRightTopDockedItems(restriction, delta, verticalItems.Where(i => i.DockedToModuleSide == Dock.Top).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }
            else
            {
                foreach (var item in verticalItems.Where(i => i.DockedToModuleSide == Dock.Top))
                {
                    item.Offset = new Vector(item.Offset.X + delta, item.Offset.Y);
                }
            }

            if (verticalItems.Any(i => i.DockedToModuleSide == Dock.Bottom && i.GetBounds().Left < restriction.Left))
            {
                if (!ShiftToRightBottomDockedItems(restriction, delta, verticalItems.Where(i => i.DockedToModuleSide == Dock.Bottom).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }

            return verticalItems.ToDictionary(i => i, i => i.Offset);
        }

        /// <summary>
        /// One width-shrink step when the module's left edge stays put and the right edge moves in.
        /// This handles bottom entries first, with the containerDelta-adjusted right-edge test; top
        /// entries are shifted only if one already crosses restriction.Right.
        /// </summary>
        private Optional<Dictionary<ModuleEntryDocumentItem, Vector>> ComputeRightItemsOffsets(ModuleEntryDocumentItem[] verticalItems, Rect restriction, double delta, double containerDelta)
        {
            // Move bottom items.
            if (verticalItems.Any(i => i.DockedToModuleSide == Dock.Bottom && i.GetBounds().Right + containerDelta > restriction.Right))
            {
                if (!ShiftToLeftBottomDockedItems(restriction, delta, verticalItems.Where(i => i.DockedToModuleSide == Dock.Bottom).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }
            else
            {
                foreach (var item in verticalItems.Where(i => i.DockedToModuleSide == Dock.Bottom))
                {
                    item.Offset = new Vector(item.Offset.X - delta, item.Offset.Y);
                }
            }

            // Move top items.
            if (verticalItems.Any(i => i.DockedToModuleSide == Dock.Top && i.GetBounds().Right > restriction.Right))
            {
                if (!ShiftToLeftTopDockedItems(restriction, delta, verticalItems.Where(i => i.DockedToModuleSide == Dock.Top).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }
            
            return verticalItems.ToDictionary(i => i, i => i.Offset);
        }

        /// <summary>
        /// One height-shrink step with the top edge fixed; the handling mirrors
        /// ComputeBottomItemsOffsets with right entries first. containerDelta is the shrink
        /// accumulated in earlier steps, (count − 1) * gridStep: 0 on the first step and −20 on the
        /// third with a 10-unit grid.
        /// </summary>
        private Optional<Dictionary<ModuleEntryDocumentItem, Vector>> ComputeTopItemsOffsets(ModuleEntryDocumentItem[] horizontalItems, Rect restriction, double delta, double containerDelta)
        {
            if (horizontalItems.Any(i => i.DockedToModuleSide == Dock.Right && i.GetBounds().Bottom + containerDelta > restriction.Bottom))
            {
                if (!ShiftToDownRightDockedItems(restriction, delta, horizontalItems.Where(i => i.DockedToModuleSide == Dock.Right).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }
            else
            {
                foreach (var item in horizontalItems.Where(i => i.DockedToModuleSide == Dock.Right))
                {
                    item.Offset = new Vector(item.Offset.X, item.Offset.Y - delta);
                }
            }

            if (horizontalItems.Any(i => i.DockedToModuleSide == Dock.Left && i.GetBounds().Bottom > restriction.Bottom))
            {
                if (!ShiftToDownLeftDockedItems(restriction, delta, horizontalItems.Where(i => i.DockedToModuleSide == Dock.Left).ToArray()))
                {
                    return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>();
                }
            }
            
            return horizontalItems.ToDictionary(i => i, i => i.Offset);
        }

        /// <summary>
        /// Length taken by entriesCount entries, with each entry rounded up to whole grid cells.
        /// Example: an entry height of 25 on a grid of 10 gives 2 cells, the remainder 5 adds one
        /// to make 3, and 4 entries need 10 * 4 * 3 = 120. A remainder below 1 truncates to 0 and
        /// adds no cell. The horizontal entry height is used for both the height and the width
        /// checks.
        /// </summary>
        private double EntriesGroupBoundLength(int entriesCount)
        {
            var gridStep = Container.Document.DocumentOptions.GridSize;
            // Base entry grid count.
            var entryHeightCount = (int)(RenderingDefaults.ModuleEntry.HorizontalSize.Height / gridStep);
            if ((int)(RenderingDefaults.ModuleEntry.HorizontalSize.Height % gridStep) != 0)
            {
                entryHeightCount++;
            }

            // Zero entries give 0, so an empty side never blocks a resize.
            return gridStep * entriesCount * entryHeightCount;
        }

        /// <summary>
        /// Growth needs no stepping: every entry on the chosen side is shifted by the full delta in
        /// one go. Right entries get Y − delta, Left entries Y + delta, Bottom entries X − delta,
        /// and any other side X + delta. Entries on other sides are left out of the dictionary, so
        /// their offsets are not rewritten.
        /// </summary>
        private Dictionary<ModuleEntryDocumentItem, Vector> GetExpandItemsOffset(Dock dock, double delta, ModuleEntryDocumentItem[] entries)
        {
            var items = entries.Where(i => i.DockedToModuleSide == dock).ToArray();
            switch (dock)
            {
                case Dock.Right:
                    return items.ToDictionary(i => i, i => new Vector(i.Offset.X, i.Offset.Y - delta));
                case Dock.Left:
                    return items.ToDictionary(i => i, i => new Vector(i.Offset.X, i.Offset.Y + delta));
                case Dock.Bottom:
                    return items.ToDictionary(i => i, i => new Vector(i.Offset.X - delta, i.Offset.Y));
                default:
                    return items.ToDictionary(i => i, i => new Vector(i.Offset.X + delta, i.Offset.Y));
            }
        }

        /// <summary>
        /// Three outcomes: null when the height change is within tolerance or no entry passes
        /// IsHorizontal; an Optional holding new offsets on success; an empty Optional when a
        /// shrink step fails.
        /// </summary>
        private Optional<Dictionary<ModuleEntryDocumentItem, Vector>> GetHorizontalItemsOffsets(Rect oldRect, Rect newRect, int dragPointIndex, ModuleEntryDocumentItem[] children)
        {
            Optional<Dictionary<ModuleEntryDocumentItem, Vector>> newOffsets = null;

            var precision = this.Container.Document.DocumentOptions.PrimaryTolerancePrecision;
            // The change is rounded to the document precision; with precision 3 it must exceed
            // 0.001 to count.
            var offsetLength = Math.Round(newRect.Height - oldRect.Height, precision);
            var movableChildren = children.Where(i => i.DockedToModuleSide.IsHorizontal()).ToArray();

            // Detect move or resize need.
            if (Math.Abs(offsetLength) > Math.Pow(0.1, precision) && movableChildren.Length > 0)
            {
                if (offsetLength > 0)
                {
                    // Drag points 2 and 3 shift right-docked entries; all other indexes shift
                    // left-docked ones.
                    newOffsets = this.GetExpandItemsOffset(dragPointIndex == 2 || dragPointIndex == 3 ? Dock.Right : Dock.Left, offsetLength, movableChildren);
                }
                else
                {
                    // Negated so the step shrinks the height; every later use of gridStep relies
                    // on this sign.
                    var gridStep = -Math.Round(this.Container.Document.DocumentOptions.GridSize, precision);
                    // Math.Round rounds halves to even: a change of −25 on a grid of 10 gives 2
                    // steps and −35 gives 4. A change of −4 gives 0 steps, so the loop is skipped
                    // and the unchanged offsets are returned as a success.
                    var deltaCount = Math.Abs(Math.Round(offsetLength / gridStep));

                    // Snapshots every movable entry's Offset, because the simulation below writes
                    // straight to the entries.
                    var disposableDictionary = movableChildren.ToDictionary(i => i, this.StoreOffset);

                    try
                    {
                        // Each step builds the module rectangle that is one grid step smaller than
                        // the last and adjusts the entries against it. Changes made by earlier
                        // steps carry into later ones.
                        for (var count = 1; count <= deltaCount; count++)
                        {
                            var currentHeight = Math.Round(oldRect.Height + (count * gridStep), precision);

                            // Try to set new size.
                            if (dragPointIndex == 2 || dragPointIndex == 3)
                            {
                                // The top-left corner stays at oldRect.Location, so only the
                                // bottom edge moves up.
                                var currentNewSize = new Rect(oldRect.Location, new Size(oldRect.Width, currentHeight));
                                newOffsets = this.ComputeTopItemsOffsets(movableChildren, currentNewSize, gridStep, (count - 1) * gridStep);
                            }
                            else
                            {
                                // The top edge moves down by count grid steps while the height
                                // shrinks by the same amount.
                                var currentNewLocation = new Point(oldRect.Location.X, Math.Round(oldRect.Location.Y + (count * Math.Abs(gridStep)), precision));
                                var currentNewSize = new Rect(currentNewLocation, new Size(oldRect.Width, currentHeight));
                                newOffsets = this.ComputeBottomItemsOffsets(movableChildren, currentNewSize, gridStep, (count - 1) * gridStep);
                            }

                            // If any step causes an error, fail.
                            if (!newOffsets.HasValue)
                            {
                                return newOffsets;
                            }
                        }

                        // The dictionary copies the Vector values before finally restores the
                        // originals, so the result keeps the simulated offsets.
                        return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>(movableChildren.ToDictionary(i => i, i => i.Offset));
                    }
                    finally
                    {
                        // Runs on success, on failure and on exceptions, so the entries always end
                        // with their original offsets; only the caller applies results.
                        foreach (var propertySet in disposableDictionary)
                        {
                            propertySet.Value.ApplyTo(propertySet.Key);
                        }
                    }
                }
            }

            return newOffsets;
        }

        /// <summary>
        /// Width counterpart of GetHorizontalItemsOffsets, with the same null, empty and filled
        /// Optional outcomes. Drag points 1 and 2 keep the left edge; other indexes move it right.
        /// </summary>
        private Optional<Dictionary<ModuleEntryDocumentItem, Vector>> GetVerticalItemsOffsets(Rect oldRect, Rect newRect, int dragPointIndex, ModuleEntryDocumentItem[] children)
        {
            var precision = this.Container.Document.DocumentOptions.PrimaryTolerancePrecision;

            Optional<Dictionary<ModuleEntryDocumentItem, Vector>> newOffsets = null;
            var offsetLength = Math.Round(newRect.Width - oldRect.Width, precision);
            var movableChildren = children.Where(i => i.DockedToModuleSide.IsVertical()).ToArray();

            // Detect move or resize need.
            if (Math.Abs(offsetLength) > Math.Pow(0.1, precision) && movableChildren.Length > 0)
            {
                if (offsetLength > 0)
                {
                    newOffsets = this.GetExpandItemsOffset(dragPointIndex == 1 || dragPointIndex == 2 ? Dock.Bottom : Dock.Top, offsetLength, movableChildren);
                }
                else
                {
                    var gridStep = -Math.Round(this.Container.Document.DocumentOptions.GridSize, precision);
                    // Unlike the height path this count is not rounded; the loop condition floors
                    // it, so −25 on a grid of 10 gives 2.5 and runs 2 steps, and −35 runs 3.
                    var deltaCount = Math.Abs(offsetLength / gridStep);
                    
                    var disposableDictionary = movableChildren.ToDictionary(i => i, this.StoreOffset);

                    try
                    {
                        for (var count = 1; count <= deltaCount; count++)
                        {
                            var currentWidth = Math.Round(oldRect.Width + (count * gridStep), precision);

                            // Try to set new width.
                            if (dragPointIndex == 1 || dragPointIndex == 2)
                            {
                                // System.Windows.Size rejects a negative width, so the width is
                                // clamped at zero here.
                                var currentNewSize = new Rect(oldRect.Location, new Size(currentWidth < 0 ? 0 : currentWidth, oldRect.Height));
                                newOffsets = this.ComputeRightItemsOffsets(movableChildren, currentNewSize, gridStep, (count - 1) * gridStep);
                            }
                            else
                            {
                                var currentNewLocation = new Point(Math.Round(oldRect.Location.X + (count * Math.Abs(gridStep)), precision), oldRect.Location.Y);
                                var currentNewSize = new Rect(currentNewLocation, new Size(currentWidth, oldRect.Height));
                                newOffsets = this.ComputeLeftItemsOffsets(movableChildren, currentNewSize, gridStep, (count - 1) * gridStep);
                            }
                            
                            // If any step causes an error, fail.
                            if (!newOffsets.HasValue)
                            {
                                return newOffsets;
                            }
                        }

                        return new Optional<Dictionary<ModuleEntryDocumentItem, Vector>>(movableChildren.ToDictionary(i => i, i => i.Offset));
                    }
                    finally
                    {
                        foreach (var propertySet in disposableDictionary)
                        {
                            propertySet.Value.ApplyTo(propertySet.Key);
                        }
                    }
                }
            }

            return newOffsets;
        }

        /// <summary>
        /// Fails when the larger of the left and right counts needs more length than the new
        /// height, or the larger of the top and bottom counts needs more than the new width.
        /// Example: 5 left entries of 3 cells on a grid of 10 need 150, which rejects a height of
        /// 140.
        /// </summary>
        private bool IsChildrenInBounds(ModuleEntryDocumentItem[] children, Rect bounds)
        {
            var countRight = children.Count(i => i.DockedToModuleSide == Dock.Right);
            var countLeft = children.Count(i => i.DockedToModuleSide == Dock.Left);
            var maximumVertical = Math.Max(countRight, countLeft);
            if (this.EntriesGroupBoundLength(maximumVertical) > bounds.Height)
            {
                return false;
            }

            var countTop = children.Count(i => i.DockedToModuleSide == Dock.Top);
            var countBottom = Math.Max(children.Count(i => i.DockedToModuleSide == Dock.Bottom), countTop);
            if (this.EntriesGroupBoundLength(countBottom) > bounds.Width)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the fit first, then computes both axes before applying anything, so a failure on
        /// either axis leaves every offset untouched.
        /// </summary>
        private bool OffsetItemsByNewParentBounds(ItemsHostDrawingDocumentItem parent, Rect newBounds, int dragPointIndex)
        {
            var oldParentBounds = parent.GetBounds();
            var children = parent.Children.OfType<ModuleEntryDocumentItem>().ToArray();

            if (!this.IsChildrenInBounds(children, newBounds))
            {
                return false;
            }

            foreach (var entry in children)
            {
                // Freezing happens only after the fit check passes; Validate clears it.
                entry.FreezeErrorsChangedEvents = true;
            }

            var horizontalOffsets = this.GetHorizontalItemsOffsets(oldParentBounds, newBounds, dragPointIndex, children);
            var verticalOffsets = this.GetVerticalItemsOffsets(oldParentBounds, newBounds, dragPointIndex, children);

            // A null result means that axis did not change; only an empty Optional means failure.
            if (verticalOffsets != null && horizontalOffsets == null)
            {
                if (!verticalOffsets.HasValue)
                {
                    return false;
                }

                foreach (var item in verticalOffsets.Value)
                {
                    item.Key.Offset = item.Value;
                }
            }
            else if (verticalOffsets == null && horizontalOffsets != null)
            {
                if (!horizontalOffsets.HasValue)
                {
                    return false;
                }

                foreach (var item in horizontalOffsets.Value)
                {
                    item.Key.Offset = item.Value;
                }
            }
            else if (verticalOffsets != null)
            {
                // When both axes changed, both must have succeeded before either set of offsets is
                // applied.
                if (!horizontalOffsets.HasValue || !verticalOffsets.HasValue)
                {
                    return false;
                }

                foreach (var item in verticalOffsets.Value)
                {
                    item.Key.Offset = item.Value;
                }

                foreach (var item in horizontalOffsets.Value)
                {
                    item.Key.Offset = item.Value;
                }
            }

            // Also reached when both results are null, meaning no size change beyond tolerance or
            // no entries on the affected sides.
            return true;
        }

        /// <summary>
        /// Walks left-docked entries from the largest bottom edge upwards and tests bounds shifted
        /// vertically by delta against restriction.Top. Each passing entry gets Offset.Y + delta;
        /// after the first overlap with another left entry, the remaining entries are left alone.
        /// </summary>
        private bool ShiftToDownLeftDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] leftDockedItems)
        {
            var newOffset = false;
            foreach (var item in leftDockedItems.OrderByDescending(i => i.GetBounds().Bottom))
            {
                if (!newOffset)
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(0, delta);
                    if (newBounds.Top < restriction.Top)
                    {
                        return false;
                    }

                    item.Offset = new Vector(item.Offset.X, item.Offset.Y + delta);

                    if (leftDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        newOffset = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Same order and test as ShiftToDownLeftDockedItems, but tested entries keep their Offset;
        /// after the first overlap, every later entry gets Offset.Y − delta without testing.
        /// </summary>
        private bool ShiftToDownRightDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] rightDockedItems)
        {
            var newOffset = false;

            foreach (var item in rightDockedItems.OrderByDescending(i => i.GetBounds().Bottom))
            {
                if (newOffset)
                {
                    item.Offset = new Vector(item.Offset.X, item.Offset.Y - delta);
                }
                else
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(0, delta);
                    if (newBounds.Top < restriction.Top)
                    {
                        return false;
                    }

                    if (rightDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        newOffset = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks left-docked entries from the smallest top edge and tests bounds shifted by −delta
        /// against restriction.Bottom. Tested entries keep their Offset; after the first overlap,
        /// every later entry gets Offset.Y + delta.
        /// </summary>
        private bool ShiftToUpLeftDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] leftDockedItems)
        {
            var newOffset = false;

            foreach (var item in leftDockedItems.OrderBy(i => i.GetBounds().Top))
            {
                if (newOffset)
                {
                    item.Offset = new Vector(item.Offset.X, item.Offset.Y + delta);
                }
                else
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(0, -delta);
                    if (newBounds.Bottom > restriction.Bottom)
                    {
                        return false;
                    }

                    if (leftDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        newOffset = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Walks right-docked entries from the smallest top edge and tests bounds shifted by −delta
        /// against restriction.Bottom. Each entry gets Offset.Y − delta: tested entries once they
        /// pass the check, and entries after the first overlap without any check.
        /// </summary>
        private bool ShiftToUpRightDockedItems(Rect restriction, double delta, ModuleEntryDocumentItem[] rightDockedItems)
        {
            var newOffset = false;

            foreach (var item in rightDockedItems.OrderBy(i => i.GetBounds().Top))
            {
                if (newOffset)
                {
                    item.Offset = new Vector(item.Offset.X, item.Offset.Y - delta);
                }
                else
                {
                    var newBounds = item.GetBounds();
                    newBounds.Offset(0, -delta);
                    if (newBounds.Bottom > restriction.Bottom)
                    {
                        return false;
                    }

                    item.Offset = new Vector(item.Offset.X, item.Offset.Y - delta);

                    if (rightDockedItems.Where(i => !ReferenceEquals(i, item)).Any(b => b.GetBounds().IntersectsWith(newBounds)))
                    {
                        newOffset = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Records only the Offset property of the entry; ApplyTo on the returned set writes that
        /// recorded value back.
        /// </summary>
        private PropertySet<ModuleEntryDocumentItem> StoreOffset(ModuleEntryDocumentItem entry)
        {
            var disposableEntry = this.propertyAccessorProvider.CreatePropertySet<ModuleEntryDocumentItem>();
            disposableEntry.Trace(i => i.Offset);
            disposableEntry.Store(entry);
            return disposableEntry;
        }
        #endregion
    }
}
