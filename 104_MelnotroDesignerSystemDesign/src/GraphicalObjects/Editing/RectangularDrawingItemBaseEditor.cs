/*
 * Lets the user drag one of the four control points of a rectangle, text or picture item, with
 * optional snapping to other items. The original points are copied at begin edit. Every mouse move
 * rebuilds all four points from that copy, changing only the dragged index, so moves never
 * accumulate. Releasing the left button ends the edit: the saved points are put back, and if the
 * shape changed, a ChangeDocumentItemControlPointsCommand applies the new points through the
 * document's command context.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    /// <summary>
    /// The base editor for rectangular drawing items.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    internal class RectangularDrawingItemBaseEditor : DrawingItemEditor<RectangularDrawingDocumentItem>
    {
        /// <summary>
        /// Snapshot from begin edit that serves as the base for every move and as the state
        /// restored before the command is issued.
        /// </summary>
        private ControlPointData[] savedControlPoints;

        /// <inheritdoc />
        public override bool CanEdit(DrawingDocumentEditingData data) =>
            data.EditingMode == DrawingItemEditingMode.ControlPointDrag &&
            data.HasItemType(DrawingDocumentItemType.Rectangle,
                DrawingDocumentItemType.Text,
                DrawingDocumentItemType.Picture);

        /// <inheritdoc />
        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            // Pointing Model at the edited item lets GetSnapPoint exclude it and read its document
            // options.
            Model = EditingItem;

            savedControlPoints = EditingItemRenderer.ControlPoints.ToArray();
        }

        /// <inheritdoc />
        public override void OnEndEdit(bool cancel)
        {
            try
            {
                ControlPointData[] controlPoints = EditingItemRenderer.ControlPoints.ToArray();
                // Restoring the saved points first means the command starts from the original
                // shape, not from one already changed by the drag.
                EditingItemRenderer.ApplyControlPointLocations(savedControlPoints);

                // Cancelling, or releasing with no change, leaves the restored original points in
                // place and issues no command.
                if (!cancel && !savedControlPoints.SequenceEqual(controlPoints))
                {
                    EditingItemRenderer.DrawingItem.Page.Document.CommandContext.Execute(
                        new ChangeDocumentItemControlPointsCommand(EditingItemRenderer.DrawingItem,
                            controlPoints, EditingItemRenderer.PageRenderer));
                }
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }

        /// <inheritdoc />
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow) => false;

        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            DrawingDocumentOptions options = Model.Document.DocumentOptions;

            IDrawingItemRenderer itemRenderer;

            // Takes the closest snap within SnappingDistance on items other than the edited one.
            // Only finite snaps are accepted, and only those whose designation (vertex, line
            // center or circle center) is enabled in the options.
            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage,
                Model.Document.DocumentOptions.SnappingDistance,
                item => item != Model,
                (item, snap) =>
                    (snap.SnapType == DrawingSnapType.Finite &&
                     ((options.SnapToVertices && snap.SnapDesignation == DrawingSnapDesignation.Vertex) ||
                      (options.SnapToLineCenters && snap.SnapDesignation == DrawingSnapDesignation.LineCenter) ||
                      (options.SnapToCircleCenters && snap.SnapDesignation == DrawingSnapDesignation.CircleCenter))),
                out itemRenderer);
        }

        /// <inheritdoc />
        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);

            // Moving off the page, or onto another page, leaves the last applied points in place
            // and returns false.
            if (hitTestResult.Page == null || hitTestResult.Page != EditingItemRenderer.DrawingItem.Page)
            {
                return false;
            }

            // Nothing is recomputed while the cursor sits on the exact drag start point.
            if (hitTestResult.PointOnPage == ItemEditingData.MouseDraggingStartPointOnPage)
            {
                return true;
            }

            int controlPointIndex = ItemEditingData.MouseDraggingControlPointIndex.Value;

            DrawingSnapPrimitive snap = GetSnapPoint(hitTestResult);

            Point pointSnapped = GetEditingPoint(hitTestResult.PointOnPage, snap, hitTestResult.Page.SheetProperties);
            // With grid snapping on, the delta is measured from the saved point; a saved point at
            // (10,20) and a grid-snapped cursor at (30,20) give (20,0). With grid snapping off, it
            // is measured from where the drag began; a start of (12,21) and a cursor at (15,25)
            // give (3,4).
            Point startPoint = GridSnappingSevice.SnappingToGridEnabled(hitTestResult.Page.Document.DocumentOptions)
                ? savedControlPoints[controlPointIndex].Location
                : ItemEditingData.MouseDraggingStartPointOnPage;
            Vector mouseDelta = pointSnapped - startPoint;

            // Passing null clears snap highlights when nothing is snapped.
            SnapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hitTestResult.Page,
                snap != null ? new[] { snap } : null);

            ControlPointData[] newControlPoints = savedControlPoints.ToArray();

            // A snap puts the point exactly on the snap's top-left corner; otherwise the saved
            // point is offset by the delta.
            newControlPoints[controlPointIndex] = snap != null ? new ControlPointData
            {
                Index = controlPointIndex,
                Location = snap.Bounds.TopLeft
            } : OffsetControlPoint(newControlPoints[controlPointIndex], mouseDelta);

            // All four points are reapplied, with only the dragged one marked Active; this reads
            // indices 0 to 3, so the saved array must hold at least four points.
            EditingItemRenderer.ApplyControlPointLocations(new[]
            {
                new ControlPointData
                {
                    Index = 0,
                    Location = newControlPoints[0].Location,
                    Active = controlPointIndex == 0
                },
                new ControlPointData
                {
                    Index = 1,
                    Location = newControlPoints[1].Location,
                    Active = controlPointIndex == 1
                },
                new ControlPointData
                {
                    Index = 2,
                    Location = newControlPoints[2].Location,
                    Active = controlPointIndex == 2
                },
                new ControlPointData
                {
                    Index = 3,
                    Location = newControlPoints[3].Location,
                    Active = controlPointIndex == 3
                }
            });

            return true;
        }

        /// <inheritdoc />
        public override bool RightMouseClickStopsEditing => true;

        /// <inheritdoc />
        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            // Releasing the left button commits the drag.
            OnEndEdit(false);

            return false;
        }

        /// <inheritdoc />
        public override bool DocumentDeactivationStopsEditing => false;

        /// <inheritdoc />
        public override bool NeedsMouseCapture => false;

        /// <inheritdoc />
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult) =>
            GetSnapPoint(hitTestResult) != null;
    }
}
