/*
 * Drags one control point of an existing circle. OnBeginEdit snapshots the renderer's control
 * points. Each mouse move rebuilds the points from that snapshot, moves the dragged point onto a
 * snap or by the mouse offset, and applies it to the renderer as a live preview. When editing
 * ends, OnEndEdit restores the snapshot on the renderer; a committed, changed drag then executes a
 * command that carries the new points. Snapping uses a fixed 3 mm radius converted to points
 * instead of the document's snapping distance.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Units;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Circle
{
    [Export(typeof(IDrawingItemEditor))]
    internal class CircleDrawingItemEditor : DrawingItemEditor<CircleDocumentItem>
    {
        #region import_fields
        [Import]
        private IMeasurementUnitsService measurementUnitsService;
        [Import]
        private ISnapHighlightingService snapHighlightingService;
        #endregion
        #region fields               
        /// <summary>
        /// Control points as they were at drag start. Offsets are measured from them, and they are
        /// restored before the change is committed.
        /// </summary>
        private ControlPointData[] savedControlPoints;        
        #endregion

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   data.HasItemType(DrawingDocumentItemType.Circle) &&
                   data.EditingMode == DrawingItemEditingMode.ControlPointDrag;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Model is set to the edited circle so GetSnapPoint can exclude it and read its
            // document options.
            Model = EditingItem;
            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                ControlPointData[] controlPoints = EditingItemRenderer.ControlPoints.ToArray();
                // Compares the current points with the snapshot element by element, using
                // ControlPointData equality.
                bool noChanges = savedControlPoints.SequenceEqual(controlPoints);                
                if (!noChanges)
                {
                    // The renderer goes back to the saved points before any command runs, so a
                    // cancel leaves the circle unchanged and the command starts from the pre-drag
                    // geometry.
                    EditingItemRenderer.ApplyControlPointLocations(savedControlPoints);
                }
                
                if (cancel)
                {
                    return;
                }

                if (noChanges)
                {
                    return;
                }
                
                // controlPoints holds the dragged positions, read at the top of this method before
                // the restore.
                EditingItemRenderer.DrawingItem.Page.Document.CommandContext.Execute(new ChangeDocumentItemControlPointsCommand(EditingItemRenderer.DrawingItem, controlPoints, EditingItemRenderer.PageRenderer));
            }
            finally
            {
                base.OnEndEdit(cancel);            
            }
        }        

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            // Pressing the left button during a drag cancels it; a normal drag ends on button up.
            OnEndEdit(true);
            return true;
        }

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            // Releasing the button outside the current page cancels the drag; otherwise it
            // commits.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }
            OnEndEdit(false);
            return true;
        }
        #region mouse_move
        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            DrawingDocumentOptions options = Model.Document.DocumentOptions;
            // A 3 mm snapping radius converted through the units service, independent of
            // DocumentOptions.SnappingDistance.
            double snappingDistance = measurementUnitsService.MmsToPoints(3d);
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, snappingDistance,
                item => !ReferenceEquals(item, Model),
                (i, s) => options.SnapToVertices && s.SnapType == DrawingSnapType.PointBased &&
                options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter, out _);
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            // Only moves over the page that holds the circle are handled.
            if (hitTestResult.Page == null || !ReferenceEquals(hitTestResult.Page, EditingItemRenderer.DrawingItem.Page))
            {
                return false;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hitTestResult);
            Point mousePointOnPage = GetEditingPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page.SheetProperties);
            // With grid snapping on, the offset is measured from the saved control point.
            // Otherwise it is measured from the drag start point, so the point keeps its grab
            // offset: a grab at (50,50) on a point at (48,50), moved to (60,50), gives offset
            // (10,0) and puts the point at (58,50).
            Point controlPointLocation = GridSnappingSevice.SnappingToGridEnabled(hitTestResult.Page.Document.DocumentOptions)
                ? savedControlPoints[ItemEditingData.MouseDraggingControlPointIndex.Value].Location
                : ItemEditingData.MouseDraggingStartPointOnPage;
            Vector offset = mousePointOnPage - controlPointLocation;
            // A fresh copy of the snapshot, so each move starts from the drag-start positions
            // instead of adding up offsets.
            ControlPointData[] controlPoints = savedControlPoints.ToArray();
            
            snapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hitTestResult.Page, snap != null ? new[] { snap } : null);

            if (EditingData.EditingMode == DrawingItemEditingMode.ControlPointDrag)
            {
                int index = ItemEditingData.MouseDraggingControlPointIndex.Value;
                // A snap wins and places the point at the snap's top-left corner; without one,
                // OffsetControlPoint shifts the saved point by the offset.
                controlPoints[index] = snap != null
                    ? new ControlPointData { Index = index, Location = snap.Bounds.TopLeft }
                    : OffsetControlPoint(controlPoints[index], offset);

                // Only the dragged control point is handed to the renderer.
                EditingItemRenderer.ApplyControlPointLocations(controlPoints[index]);
            }
            else
            {
                throw new System.Exception();
            }  

            return true;
        }

        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }
        #endregion mouse_move
    }
}
