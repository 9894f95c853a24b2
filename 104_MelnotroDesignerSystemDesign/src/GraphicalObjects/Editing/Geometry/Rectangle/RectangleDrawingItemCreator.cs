/*
 * Creates a rectangle item from two clicks. The first click on an accepted page adds the model as
 * a preview, attaches its item renderer and fixes a snapped first corner. Mouse moves and the
 * second click then set the opposite corner, which is taken from a nearby snap's top-left when one
 * is found. OnEndEdit removes the preview and, unless the edit was cancelled, adds the item back
 * through a command executed on the document's command context, then restores the saved cursor.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Utils;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Infrastructure.Commands.Types;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Rectangle
{
    [Export(typeof(IDrawingItemEditor))]
    internal class RectangleDrawingItemCreator : DrawingItemEditor<RectangleDocumentItem>
    {
        /// <summary>
        /// 0 until the first corner is placed, then 1; OnBeginEdit sets it back to 0 for each new
        /// creation.
        /// </summary>
        private int currentPointIndex;

        private Cursor previousCursor;
        private Point firstPoint;

        /// <summary>
        /// Latest opposite corner, written by every mouse move and by the second click.
        /// </summary>
        private Point secondPoint;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data)
            && data.HasItemType(DrawingDocumentItemType.Rectangle)
            && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            this.currentPointIndex = 0;

            this.PrimitiveDefaultsService.SetUserDefaultsToPrimitive(this.Model);

            // Saved so OnEndEdit can restore the cursor however editing ends.
            this.previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;

                // Captured before Remove so the add command still targets the page that held the
                // preview.
                var page = this.Model.Page;
                if (page != null)
                {
                    // The preview always leaves the page first; a commit adds it again only
                    // through the command.
                    this.Model.Page.Remove(this.Model);
                }

                if (cancel)
                {
                    // Returning still runs the finally block.
                    return;
                }

                if (page != null)
                {
                    page.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(page, this.Model, AddOrRemoveOperation.Add));
                }
            }
            finally
            {
                if (cancel)
                {
                    // EndEditing is called only for a cancel.
                    EndEditing();
                }

                EditingData.UI.MouseCursor = this.previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        public override bool HasEditingStarted => this.currentPointIndex > 0;

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = this.EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);

            // IsCurrentPageSpec decides whether the click is on an acceptable page; any other
            // click cancels the creation.
            if (this.IsCurrentPageSpec.IsSatisfiedBy(hit) == false)
            {
                this.OnEndEdit(true);
                return true;
            }

            var snap = this.GetSnapPoint(hit);

            if (this.currentPointIndex == 0)
            {
                hit.Page.Add(this.Model);
                // Looked up right after Add, from the clicked page's renderer, and kept in
                // ItemEditingData for the rest of the edit.
                this.ItemEditingData.Renderer = this.EditingData.UI.GetPageRenderer(hit.Page).GetItemRenderer(Model);

                // The filter passed to SnapPoint stops the first corner from snapping to the model
                // itself.
                this.firstPoint = this.SnapPoint(hit.PointOnPage, snap, hit.Page, prim => prim != this.Model);
                // A zero-size rectangle makes the preview exist before the mouse moves.
                this.Model.Rect = new Rect(this.firstPoint, this.firstPoint);
                this.currentPointIndex++;
            }
            else
            {
                // Uses the same rule as mouse moves, so for an unmoved cursor the final corner
                // matches the last preview.
                this.secondPoint = this.GetSecondPoint(hit.PointOnPage, snap);

                // Rect normalises the corners: first (50,50) and second (20,80) give X=20, Y=50,
                // width 30, height 30.
                this.Model.Rect = new Rect(this.firstPoint, this.secondPoint);
                this.OnEndEdit(false);
            }

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = this.EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);

            // A move off the preview's page is ignored rather than cancelling.
            if (hit.Page == null || (hit.Page != this.Model.Page && this.Model.Page != null))
            {
                return false;
            }

            var snap = this.GetSnapPoint(hit);
            // Highlighting runs on every move, including before the first click; null clears it.
            this.SnapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hit.Page, snap != null ? new[] { snap } : null);

            if (this.currentPointIndex != 1)
            {
                return false;
            }

            this.secondPoint = this.GetSecondPoint(hit.PointOnPage, snap);

            // The method returns true only when the rectangle has changed.
            this.Model.Rect = new Rect(this.firstPoint, this.secondPoint);
            return true;
        }

        /// <summary>
        /// Returns the closest qualifying snap within SnappingDistance, or null when snapping is
        /// disabled. The model is excluded, and only Centers-type snaps whose designation is
        /// enabled in the document options count.
        /// </summary>
        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!this.Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            DrawingDocumentOptions options = this.Model.Document.DocumentOptions;

            IDrawingItemRenderer renderer;

            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, options.SnappingDistance,
                item => item != this.Model,
                (i, s) => (s.SnapType == DrawingSnapType.Centers && ((options.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.Vertex)
                || (options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter)
                || (options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter))),
                out renderer);
        }

        /// <summary>
        /// Without a snap, the page point goes through GetEditingPoint with the sheet properties of
        /// the model's page; that page is set by the first click, which comes before every call
        /// here. With a snap, the corner lands exactly on the top-left of the snap's bounds.
        /// </summary>
        private Point GetSecondPoint(Point pointOnPage, DrawingSnapPrimitive snap)
        {
            if (snap == null)
            {
                return GetEditingPoint(pointOnPage, null, this.Model.Page.SheetProperties);
            }

            return snap.Bounds.TopLeft;
        }

        /// <summary>
        /// True when a snap that passes the same filters is within SnappingDistance.
        /// </summary>
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }

        /// <summary>
        /// Creation starts again after each finished rectangle.
        /// </summary>
        public override bool RepeatCreationAfterThisFinishes => true;
    }
}
