/*
 * Creates a text item by dragging a rectangle with two clicks. OnBeginEdit applies user defaults,
 * marks the model as in creation and sets a cross cursor. The first click on an accepted page adds
 * the model as a preview at a zero-size rectangle, mouse moves stretch it from the stored first
 * point, and the second click fixes it and commits. OnEndEdit removes the preview, adds it back
 * through a command on the document's command context unless cancelled, and resets the click
 * counter for the next repeat.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Infrastructure.Commands.Types;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Text
{
    [Export(typeof(IDrawingItemEditor))]
    internal class TextDrawingItemCreator : DrawingItemEditor<TextDocumentItem>
    {
        /// <summary>
        /// This creator imports its own defaults and snap-highlighting services rather than using
        /// inherited ones.
        /// </summary>
        [Import]
        private IPrimitiveDefaultsService primitiveDefaultsService = null;

        [Import]
        private ISnapHighlightingService snapHighlightingService = null;

        /// <summary>
        /// 0 before the first click, 1 after it; OnEndEdit resets it.
        /// </summary>
        private int currentPointIndex;

        private Cursor previousCursor;

        /// <summary>
        /// Corner fixed by the first click; every later rectangle spans from it to the current
        /// point.
        /// </summary>
        private Point firtsPoint;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return data.HasItemType(DrawingDocumentItemType.Text)
                   && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            primitiveDefaultsService.SetUserDefaultsToPrimitive(Model);
            // Cleared again in OnEndEdit on every exit path.
            Model.InCreation = true;

            // Saved so OnEndEdit can restore the cursor.
            this.previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;
                Model.InCreation = false;

                // Captured before Remove so the add command still has the preview's page.
                DrawingDocumentPage page = Model.Page;
                if (page != null)
                {
                    // The preview always leaves the page first; a commit re-adds it only through
                    // the command.
                    Model.Page.Remove(Model);
                }

                if (cancel)
                {
                    // Returning still runs the finally block.
                    return;
                }

                if (page != null)
                {
                    page.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(page, Model, AddOrRemoveOperation.Add));
                }
            }
            finally
            {
                if (cancel)
                {
                    // EndEditing is called only for a cancel.
                    EndEditing();
                }

                EditingData.UI.MouseCursor = previousCursor;
                // Reset in finally so every end, cancelled or committed, leaves the creator
                // waiting for the first click of the next text.
                currentPointIndex = 0;
                base.OnEndEdit(cancel);
            }
        }

        /// <summary>
        /// Returns the closest snap within SnappingDistance, or null when snapping is off. The
        /// model itself is skipped, and only Centers-type snaps whose vertex, line-centre or
        /// circle-centre option is on are accepted.
        /// </summary>
        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            DrawingDocumentOptions options = Model.Document.DocumentOptions;

            if (!options.SnapEnabled)
            {
                return null;
            }

            IDrawingItemRenderer renderer;

            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, options.SnappingDistance,
                                                                item => item != Model,
                                                                (i, s) => ((s.SnapType == DrawingSnapType.Centers) &&
                                                                           ((options.SnapToVertices && s.SnapDesignation == SystemDesign.Interfaces.Rendering.Snaps.DrawingSnapDesignation.Vertex)
                                                                            || (options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter)
                                                                            || (options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter))),
                                                                out renderer);
        }

        public override bool HasEditingStarted => currentPointIndex > 0;

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);
           
            // A click on a page IsCurrentPageSpec rejects cancels the creation.
            if (IsCurrentPageSpec.IsSatisfiedBy(hit) == false)
            {
                OnEndEdit(true);
                return true;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hit);

            if (currentPointIndex == 0)
            {
                // Added as a preview; OnEndEdit takes it off again.
                hit.Page.Add(Model);

                firtsPoint = GetEditingPoint(hit.PointOnPage, snap, hit.Page.SheetProperties);

                // A zero-size rectangle at the first point.
                Model.Rect = new Rect(firtsPoint, firtsPoint);

                currentPointIndex++;
            }
            else
            {
                // Rect normalises the corners: first (30,10) and click (0,40) give X=0, Y=10,
                // width 30, height 30.
                Model.Rect = new Rect(firtsPoint, GetEditingPoint(hit.PointOnPage, snap, hit.Page.SheetProperties));
                // The second click commits at once.
                OnEndEdit(false);
            }

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);

            // A move off the preview's page is ignored rather than cancelling.
            if (hit.Page == null || (hit.Page != Model.Page && Model.Page != null))
            {
                return false;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hit);

            // Highlighting runs on every move, including before the first click; null clears it.
            snapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hit.Page, snap != null ? new[] { snap } : null);

            if (currentPointIndex != 1)
            {
                return false;
            }

            // The method returns true only after the rectangle has been updated.
            Model.Rect = new Rect(firtsPoint, GetEditingPoint(hit.PointOnPage, snap, hit.Page.SheetProperties));
            return true;
        }

        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            // True when a snap that passes the same filters lies within SnappingDistance.
            return GetSnapPoint(hitTestResult) != null;
        }

        /// <summary>
        /// Creation starts again after each finished text.
        /// </summary>
        public override bool RepeatCreationAfterThisFinishes => true;
    }
}
