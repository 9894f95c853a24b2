/*
 * Moves rectangle, text, picture and power-port items as a whole while the editing mode is object
 * drag. OnBeginEdit snapshots the renderer's control points, and each mouse move rebuilds the
 * preview from that snapshot, shifted by the cursor's offset from the drag start and snapped to
 * the grid when the document enables it. Releasing the left button on the item's own page commits.
 * Releasing anywhere else, or pressing the left button again, cancels. OnEndEdit puts the snapshot
 * back on the renderer and, when a real change is committed, runs one command with the dragged
 * locations through the document's command context.
 */
using System.Linq;
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Commands.Commands.Base;

using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    [Export(typeof(IDrawingItemEditor))]
    public class RectangularDrawingItemBaseDragEditor : DrawingItemEditor<RectangularDrawingDocumentItem>
    {
        /// <summary>
        /// Control points captured when editing begins. Every mouse move offsets a fresh copy of
        /// them, so offsets are measured from the drag start and never add up. OnEndEdit compares
        /// against them and restores them.
        /// </summary>
        private ControlPointData[] savedControlPoints;
        
        public override bool CanEdit(DrawingDocumentEditingData data) 
            => data.EditingMode == DrawingItemEditingMode.ObjectDrag &&
               data.HasItemType(DrawingDocumentItemType.Rectangle, 
                    DrawingDocumentItemType.Text, 
                    DrawingDocumentItemType.Picture,
                    DrawingDocumentItemType.PowerPort);

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            Model = EditingItem;
            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // The previewed locations are read before the restore below, which would overwrite
                // what the renderer reports.
                var locations = EditingItemRenderer.ControlPoints.ToArray();
                var locationsNotChanged = savedControlPoints.SequenceEqual(locations);
                if (!locationsNotChanged)
                {
                    // The renderer returns to its starting geometry whether the drag is cancelled
                    // or committed. A cancel therefore leaves the item as it was, and a commit
                    // leaves the change to the command.
                    EditingItemRenderer.ApplyControlPointLocations(savedControlPoints);
                }
                if (cancel)
                {
                    return;
                }
                if (locationsNotChanged)
                {
                    return;
                }
                var command = new ChangeDocumentItemControlPointsCommand(EditingItemRenderer.DrawingItem, 
                    locations, EditingItemRenderer.PageRenderer);
                EditingItemRenderer.DrawingItem.Page.Document.CommandContext.Execute(command);
            }
            finally
            {
                // Runs on the cancel and no-change returns as well, so base cleanup always
                // follows.
                base.OnEndEdit(cancel);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            // A second left press during a drag cancels it without issuing a command.
            OnEndEdit(true);
            return false;
        }
        
        public override bool NeedGridCursor => NeedSnapping;

        /// <summary>
        /// True whenever editing data is present, so the grid cursor follows the same condition as
        /// snapping.
        /// </summary>
        private bool NeedSnapping => EditingData != null;
        
        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            // Only page hits count. Moving off every page, or over another page, keeps the last
            // preview and returns false.
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly, null);
            if (hitTestResult.Page == null || hitTestResult.Page != EditingItemRenderer.DrawingItem.Page)
            {
                return false;
            }
            if (hitTestResult.PointOnPage == ItemEditingData.MouseDraggingStartPointOnPage)
            {
                // The cursor is exactly at the drag start, so nothing is reapplied.
                return true;
            }
            var offsetVector = hitTestResult.PointOnPage - ItemEditingData.MouseDraggingStartPointOnPage;
            if (NeedSnapping)
            {
                var locations = EditingItemRenderer.ControlPoints.ToArray();
                if (locations.Length > 0 && 
                    GridSnappingSevice.SnappingToGridEnabled(this.EditingData.UI.DrawingDocument.DocumentOptions))
                {
                    // The offset is taken from the snapped cursor point instead of the raw cursor,
                    // so the drag-start point lands on the grid position.
                    var pointOnGrid = GridSnappingSevice.GetPointOnGrid(hitTestResult.PointOnPage, 
                            EditingData.UI.DrawingDocument.DocumentOptions.GridSize, EditingItemRenderer.DrawingItem.Page.SheetProperties);
                    offsetVector = pointOnGrid - ItemEditingData.MouseDraggingStartPointOnPage;
                }
            }
            var controlPoints = this.savedControlPoints.ToArray();
            if (EditingData.EditingMode == DrawingItemEditingMode.ControlPointDrag)
            {
                var offsetVectorCopy = offsetVector;
                // Only the grabbed point moves. Value throws if no control point index was
                // recorded.
                var controlPointIndex = ItemEditingData.MouseDraggingControlPointIndex.Value;
                controlPoints[controlPointIndex] = OffsetControlPoint(controlPoints[controlPointIndex], 
                    offsetVectorCopy);
                ItemEditingData.Renderer.ApplyControlPointLocations(new ControlPointData[]
                {
                    controlPoints[controlPointIndex]
                });
            }
            else if (EditingData.EditingMode == DrawingItemEditingMode.ObjectDrag)
            {
                var offsetVectorCopy = offsetVector;
                // Every point gets the same offset. For example, start (10,10) and cursor (14,17)
                // give (4,7), which turns a saved corner (20,0) into (24,7).
                for (var i = 0; i < controlPoints.Length; i++)
                {
                    controlPoints[i] = OffsetControlPoint(controlPoints[i], offsetVectorCopy);
                }
                EditingItemRenderer.ApplyControlPointLocations(controlPoints);
            }
            else
            {
                throw new System.Exception();
            }
            return false;
        }

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            // Releasing over the item's page commits the drag, and releasing elsewhere cancels it.
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly, null);
            if (hitTestResult.Page == null || hitTestResult.Page != EditingItemRenderer.DrawingItem.Page)
            {
                OnEndEdit(true);
                return false;
            }
            OnEndEdit(false);
            return false;
        }
    }

}
