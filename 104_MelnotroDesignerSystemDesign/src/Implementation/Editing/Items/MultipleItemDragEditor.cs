/*
 * Moves a multi-item selection on one page as a rigid group while the mouse drags, then records
 * the final positions as document commands. OnBeginEdit narrows the selection to top-level movable
 * items and snapshots each item's control points and the group's bounding corners. OnMouseMove
 * recomputes a grid-snapped offset from the drag origin and re-applies it to those snapshots, so
 * movement never accumulates. OnEndEdit compares the bounds, puts renderers back on the snapshots
 * and, unless cancelled, issues one control-point command per item. Module items get a
 * connection-group behaviour that brackets each move so their entry children follow.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.Helpers;
using System.Windows;
using System.Linq;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Implementation.Editing.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.Implementation.Editing.Items
{
    /// <summary>
    /// NonShared makes the container create a fresh instance for each import, so the per-drag state
    /// below is not shared between editors.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    internal class MultipleItemDragEditor : InteractiveDrawingItemEditorBase
    {
        /// <summary>
        /// Drag origin on the page, taken from the first root item; every offset is measured from
        /// it, not from the previous mouse position.
        /// </summary>
        private Point mouseDraggingStartPointOnPage;

        /// <summary>
        /// Items of these types are dropped from the dragged set in OnBeginEdit even when they are
        /// selected.
        /// </summary>
        private readonly DrawingDocumentItemType[] restrictedItemTypes = {DrawingDocumentItemType.ModuleEntry, DrawingDocumentItemType.FunctionalBlock, DrawingDocumentItemType.Connection, DrawingDocumentItemType.ConnectionPoint};

        /// <summary>
        /// Control points of each root item as they were at OnBeginEdit; they stay the origin for
        /// every move during the drag.
        /// </summary>
        private readonly Dictionary<DrawingItemEditingData, ControlPointData[]> savedControlPoints = new Dictionary<DrawingItemEditingData, ControlPointData[]>();

        /// <summary>
        /// Holds one entry per root item; the value is null for anything other than a Module, hence
        /// the null-conditional calls.
        /// </summary>
        private Dictionary<DrawingItemEditingData, MultiConnectionGroupDragBehaviour>
            connectionPointDragBehaviours = new Dictionary<DrawingItemEditingData, MultiConnectionGroupDragBehaviour>();

        /// <summary>
        /// Latest grid-snapped offset; CreateCommands turns it into the committed positions.
        /// </summary>
        private Vector offsetVector;

        /// <summary>
        /// Group bounding corners at OnBeginEdit, or null when no item reported alignment points;
        /// OnEndEdit compares against them to detect movement.
        /// </summary>
        private ControlPointData[] savedGroupBounds;

        public override bool RightMouseClickStopsEditing
        {
            get { return true; }
        }

        /// <summary>
        /// Only a drag of more than one item is handled by this editor.
        /// </summary>
        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return data.EditingItems.Length > 1 && data.EditingMode == DrawingItemEditingMode.ObjectDrag;
        }

        private void InitBehaviour(DrawingItemEditingData data)
        {
            connectionPointDragBehaviours[data] = data.ItemType == DrawingDocumentItemType.Module
                    ? MultiConnectionGroupDragBehaviour.BeginEdit(ComponentCompositionService)
                    : null;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            EditingData = data;
            // Example: selecting a module together with one of its entries keeps only the module,
            // since the entry's parent is in the selection.
            DrawingItemEditingData[] rootEditingData = GetRootEditingData(data);
            // When no item qualifies, nothing is snapshotted and EditingItems is left as passed
            // in.
            if (rootEditingData.IsNullOrEmpty())
                return;

            EditingData.EditingItems = rootEditingData;
            DrawingItemEditingData firstEditingData = rootEditingData.First();
            mouseDraggingStartPointOnPage = firstEditingData.MouseDraggingStartPointOnPage;
            InitPage(firstEditingData.Renderer.DrawingItem.Page);
            // Bounds are taken before any move, so they describe the original layout.
            savedGroupBounds = GetPrimitiveGroupBounds(
                rootEditingData.Select(d => d.Renderer).ToArray());

            foreach (DrawingItemEditingData editingData in rootEditingData)
            {
                savedControlPoints.Add(editingData, editingData.Renderer.ControlPoints.ToArray());
                InitBehaviour(editingData);
            }
        }

        /// <summary>
        /// Each command carries the saved points shifted by offsetVector; here OffsetControlPoints
        /// shifts the saved array itself, not a copy. A cancelled edit adds no commands.
        /// </summary>
        private void CreateCommands(CommandBuilder builder, bool cancel)
        {
            if (!cancel)
                foreach (DrawingItemEditingData editingData in EditingData.EditingItems)
                    builder.AddCommand(
                        new ChangeDocumentItemControlPointsCommand(editingData.Item,
                            OffsetControlPoints(savedControlPoints[editingData], offsetVector),
                            editingData.Renderer.PageRenderer));
        }

        /// <summary>
        /// Ends each module behaviour with the cancel flag; items without an entry or with a null
        /// behaviour are skipped.
        /// </summary>
        private void EndEditBehaviours(bool cancel)
        {
            if (EditingData?.EditingItems == null)
                return;
            foreach (DrawingItemEditingData editingData in EditingData.EditingItems)
                if (connectionPointDragBehaviours.ContainsKey(editingData))
                { 
                    connectionPointDragBehaviours[editingData]?.EndEdit(cancel);
                }
        }

        /// <summary>
        /// The outer finally runs base.OnEndEdit on every path, including the early return for an
        /// empty item list.
        /// </summary>
        public override void OnEndEdit(bool cancel)
        {
            try
            {
                if (EditingData.EditingItems.IsNullOrEmpty())
                    return;

                ControlPointData[] afterMovingBoundsPoints = GetPrimitiveGroupBounds(
                    EditingData.EditingItems.Select(d => d.Renderer).ToArray());

                // Missing starting bounds count as no movement, so no command is issued.
                bool unchanged = savedGroupBounds == null ||
                                 savedGroupBounds.SequenceEqual(afterMovingBoundsPoints);

                // A zero offset re-applies the unshifted snapshots, putting renderers back at
                // their start before the commands carry the final positions.
                if (!unchanged)
                    OffsetGroup(new Vector());

                try
                {
                    // BeginUpdate and EndUpdate are paired through finally, so EndUpdate runs even
                    // if a behaviour or command throws.
                    EditingData.Document.BeginUpdate();
                    EndEditBehaviours(cancel);
                    // Commands are built only for a committed drag whose bounds actually changed.
                    if (!cancel && !unchanged)
                        ExecuteInCurrentContext(CreateCommands, cancel);
                }
                finally
                {
                    EditingData.Document.EndUpdate();
                }
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }

        /// <summary>
        /// Pressing the left button during the drag cancels it.
        /// </summary>
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            OnEndEdit(true);
            return false;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            if (EditingData.EditingItems.IsNullOrEmpty())
                return false;

            DrawingHitTestResult result = EditingData.UI.HitTest(
                cursorLocationInWindow,
                DrawingHitTestOptions.PagesOnly);

            // Releasing off any page, over another page, or where HasCollisions(false) is true
            // cancels the drag; otherwise it is committed.
            if (result.Page == null || result.Page != EditingPage || HasCollisions(false))
            {
                OnEndEdit(true);
                return false;
            }
            else
            {
                OnEndEdit(false);
                return false;
            }
        }

        /// <summary>
        /// Each move is absolute: the offset is recomputed from the drag origin and applied to the
        /// snapshots, so repeated events never add up.
        /// </summary>
        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            if (EditingData.EditingItems.IsNullOrEmpty())
                return false;
            DrawingHitTestResult result = EditingData.UI.HitTest(
                cursorLocationInWindow,
                DrawingHitTestOptions.PagesOnly);

            // Off the editing page the last applied offset stays in place.
            if (result.Page == null || result.Page != EditingPage)
                return false;
            // While the cursor is still at the origin nothing moves; this is the only path that
            // returns true.
            if (result.PointOnPage == mouseDraggingStartPointOnPage)
                return true;

            // Module behaviours start a drag of the module's entry children before the group moves
            // and end it right after.
            foreach (DrawingItemEditingData data in EditingData.EditingItems)
            {
                if (data.Item is ModuleDocumentItem)
                    connectionPointDragBehaviours[data]
                        ?.BeginDragChildren<ModuleEntryDocumentItem>((ModuleDocumentItem) data.Item);
            }

            Point pointOnPage = result.PointOnPage;
            Point point = GetEditingPoint(mouseDraggingStartPointOnPage, null, result.Page.SheetProperties);
            Point offset = new Point(pointOnPage.X - point.X, pointOnPage.Y - point.Y);
            // Example: an editing point of (100,100) and a cursor snapping to (130,110) give
            // offsetVector (30,10).
            pointOnPage = GetPointOnGrid(pointOnPage, EditingPage.SheetProperties);
            offset = new Point(pointOnPage.X - point.X, pointOnPage.Y - point.Y);
            offsetVector = (Vector) offset;
            OffsetGroup(offsetVector);

            foreach (DrawingItemEditingData data in EditingData.EditingItems)
            {
                if (data.Item is ModuleDocumentItem)
                    connectionPointDragBehaviours[data]
                        ?.EndDrag();
            }

            return false;
        }

        /// <summary>
        /// Counts ancestors of item, one parent at a time, that are themselves in items; the walk
        /// stops at the first parent outside the set, so an item whose parent was not selected has
        /// depth 0.
        /// </summary>
        private int GetDocumentItemDept(DrawingDocumentItem[] items, DrawingDocumentItem item)
        {
            if (item?.Parent == null)
                return 0;

            DrawingDocumentItem parent = items.FirstOrDefault(i => i == item.Parent);

            if (parent == null)
                return 0;
            return GetDocumentItemDept(items, parent) + 1;
        }

        /// <summary>
        /// Collects every renderer's alignment points (Union drops duplicates, and a null set
        /// counts as empty) and grows a rectangle that starts with zero size at the first point.
        /// Example: points (10,20) and (30,5) give corners (10,5), (30,5), (30,20), (10,20).
        /// </summary>
        private ControlPointData[] GetPrimitiveGroupBounds(IDrawingItemRenderer[] renderers)
        {
            AlignmentPoint[] points = new AlignmentPoint[0];
            points = renderers.Aggregate(points,
                (current, renderer) => current.Union(renderer.GetAlignmentPoints() ?? new AlignmentPoint[0]).ToArray());

            bool first = false;
            Rect bounds = new Rect();
            foreach (AlignmentPoint point in points)
            {
                if (!first)
                {
                    first = true;
                    bounds = new Rect(point.Point, new Size());
                }
                else
                    bounds.Union(point.Point);
            }

            // No alignment points at all gives null rather than a rectangle at the origin.
            if (!first)
                return null;

            // Corners run clockwise from top-left with indices 0 to 3, a fixed order that lets
            // SequenceEqual compare two results.
            ControlPointData[] controlPoints = new ControlPointData[]
            {
                new ControlPointData {Index = 0, Location = bounds.TopLeft},
                new ControlPointData {Index = 1, Location = bounds.TopRight},
                new ControlPointData {Index = 2, Location = bounds.BottomRight},
                new ControlPointData {Index = 3, Location = bounds.BottomLeft}
            };

            return controlPoints;
        }

        /// <summary>
        /// Keeps, in their original order, items with no selected parent whose type is not
        /// restricted.
        /// </summary>
        private DrawingItemEditingData[] GetRootEditingData(DrawingDocumentEditingData data)
        {
            DrawingDocumentItem[] drawingItems = data.EditingItems.Select(d => d.Item).ToArray();
            return
                data.EditingItems.Where(
                    editingData => GetDocumentItemDept(drawingItems, editingData.Item) == 0 &&
                                   !restrictedItemTypes.Contains(editingData.ItemType))
                    .ToArray();
        }

        private ControlPointData OffsetControlPoint(ControlPointData cp, Point delta)
        {
            return new ControlPointData
            {
                Index = cp.Index,
                Location = new Point(cp.Location.X + delta.X, cp.Location.Y + delta.Y)
            };
        }

        /// <summary>
        /// A zero offset returns the array untouched; otherwise its elements are replaced in place
        /// and the same array is returned.
        /// </summary>
        private ControlPointData[] OffsetControlPoints(ControlPointData[] controlPoints, Vector offset)
        {
            if (offset != new Vector())
                for (int i = 0; i < controlPoints.Length; i++)
                    controlPoints[i] = OffsetControlPoint(controlPoints[i], (Point) offset);

            return controlPoints;
        }

        /// <summary>
        /// Works on a copy of each snapshot, so the saved points stay unchanged and a zero offset
        /// restores the starting layout.
        /// </summary>
        private void OffsetGroup(Vector offset)
        {
            foreach (DrawingItemEditingData editingData in savedControlPoints.Keys)
            {
                ControlPointData[] savedControlPoint = savedControlPoints[editingData];
                ControlPointData[] controlPoints = OffsetControlPoints(savedControlPoint.ToArray(), offset);
                editingData.Renderer.ApplyControlPointLocations(controlPoints);
            }
        }
    }
}
