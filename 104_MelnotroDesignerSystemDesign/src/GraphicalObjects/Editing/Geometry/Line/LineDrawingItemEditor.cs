/*
 * Drags one control point of an existing line. OnBeginEdit snapshots the renderer's control
 * points. Each mouse move copies that snapshot, moves the dragged point onto a snap or by the
 * mouse offset, and applies it to the renderer as a preview. OnEndEdit compares the renderer's
 * points with the snapshot and puts the snapshot back. When the edit is committed and something
 * changed, it then executes a command with the dragged points. Snapping uses the document's
 * snapping distance and accepts vertices, line centers and circle centers.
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

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Line
{
    [Export(typeof(IDrawingItemEditor))]
    internal class LineDrawingItemEditor: DrawingItemEditor<LineDocumentItem>
    {
        #region fields        
        /// <summary>
        /// Control points at drag start. Offsets are measured from them, and they are restored
        /// before a commit.
        /// </summary>
        private ControlPointData[] savedControlPoints;
        #endregion

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   data.HasItemType(DrawingDocumentItemType.Line) &&
                   data.IsEditingMode(DrawingItemEditingMode.ControlPointDrag);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Model is the renderer's item when a renderer exists, otherwise EditingItem;
            // GetSnapPoint relies on it to skip the line itself.
            Model = EditingItemRenderer != null ? (LineDocumentItem)EditingItemRenderer.DrawingItem : EditingItem;
            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
        }

        public override void OnEndEdit(bool cancel)
        {
            ControlPointData[] controlPoints = EditingItemRenderer.ControlPoints.ToArray();
            // Element-by-element comparison of the current points with the snapshot, using
            // ControlPointData equality.
            bool noChanges = savedControlPoints.SequenceEqual(controlPoints);
            if (!noChanges)
            {
                // Restoring the snapshot first means a cancel leaves the line unchanged, and the
                // command starts from the pre-drag geometry.
                EditingItemRenderer.ApplyControlPointLocations(savedControlPoints);
            }

            try
            {
                if (cancel)
                {
                    return;
                }
                if (noChanges)
                {
                    return;
                }

                // controlPoints holds the dragged positions captured before the restore.
                EditingItemRenderer.DrawingItem.Page.Document.CommandContext.Execute(new ChangeDocumentItemControlPointsCommand(EditingItem, controlPoints, EditingItemRenderer.PageRenderer));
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
            // Releasing off the line's page cancels the drag; otherwise it commits.
            if (hitTestResult.Page == null || !ReferenceEquals(hitTestResult.Page, EditingItemRenderer.DrawingItem.Page))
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
            // Snaps must be point-based and be a vertex, line center or circle center whose option
            // is on; the line's own snaps are skipped.
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, options.SnappingDistance,
                item => !ReferenceEquals(item, Model),
                (i, s) => s.SnapType == DrawingSnapType.PointBased &&
                          ((options.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.Vertex) ||
                           (options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter) ||
                           (options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter)), out _);
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);
            // Moves over any page other than the line's own are ignored.
            if (hitTestResult.Page == null || !ReferenceEquals(hitTestResult.Page, EditingItemRenderer.DrawingItem.Page))
            {
                return false;
            }

            // A fresh copy of the snapshot, so offsets never add up across moves.
            ControlPointData[] controlPoints = savedControlPoints.ToArray();            
            DrawingSnapPrimitive snap = GetSnapPoint(hitTestResult);

            Point mousePointOnPage = GetEditingPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page.SheetProperties);            
            // With grid snapping on, the offset is measured from the saved control point,
            // otherwise from the drag start. For example, a grab at (20,20) on an endpoint at
            // (20,18), moved to (25,20), gives offset (5,0) and puts the endpoint at (25,18).
            Point controlPointLocation = GridSnappingSevice.SnappingToGridEnabled(hitTestResult.Page.Document.DocumentOptions)
                ? controlPoints[ItemEditingData.MouseDraggingControlPointIndex.Value].Location
                : ItemEditingData.MouseDraggingStartPointOnPage;
            Vector offset = mousePointOnPage - controlPointLocation;

            SnapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hitTestResult.Page, snap != null ? new[] { snap } : null);

            if (EditingData.EditingMode == DrawingItemEditingMode.ControlPointDrag)
            {
                int index = ItemEditingData.MouseDraggingControlPointIndex.Value;
                // A snap places the point at the snap's top-left corner; otherwise
                // OffsetControlPoint shifts the saved point by the offset.
                controlPoints[index] = snap != null
                        ? new ControlPointData { Index = index, Location = snap.Bounds.TopLeft }
                        : OffsetControlPoint(controlPoints[index], offset);
                
                // Only the dragged point is passed to the renderer.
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
