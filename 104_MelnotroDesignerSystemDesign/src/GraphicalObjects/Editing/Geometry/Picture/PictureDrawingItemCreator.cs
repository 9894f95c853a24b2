/*
 * Lets the user place a picture by dragging out a rectangle and then choosing an image file.
 * OnBeginEdit prepares the model and sets a cross cursor. The first left click adds the model to
 * the clicked page as a live preview, mouse moves stretch its rectangle from the stored first
 * point, and the second click fixes the rectangle and opens a file dialog. OnEndEdit takes the
 * preview off the page and, unless the edit was cancelled, puts it back through an add command run
 * on the document's command context. Snap lookup and snap highlighting use the same filter, built
 * from the document options.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Services.Picture;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Infrastructure.Commands.Types;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Geometry.Picture
{
    /// <summary>
    /// Export registers this creator with MEF under IDrawingItemEditor, and the Import field below
    /// is filled by the same composition.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    internal class PictureDrawingItemCreator : DrawingItemEditor<PictureDocumentItem>
    {
        /// <summary>
        /// Supplied by MEF and used only when committing a picture whose MaintainAspectRatio is
        /// set.
        /// </summary>
        [Import]
        private IPictureService pictureService = null;

        /// <summary>
        /// Open-dialog filter written as display|pattern pairs; the first pair combines every
        /// listed extension, so all supported images are shown by default.
        /// </summary>
        private const string SupportedPictureFormat = "Image files|*.png;*.jpeg;*.jpg;*.jpe;*.jfif;*.gif;*.bmp|" +
                                                          "PNG (*.png)|*.png|" +
                                                          "JPEG (*.jpeg;*.jpg;*.jpe;*.jfif)|*.jpeg;*.jpg;*.jpe;*.jfif|" +
                                                          "GIF (*.gif)|*.gif|" +
                                                          "BMP (*.bmp)|*.bmp";

        /// <summary>
        /// 0 until the first corner is placed, then 1. Mouse moves resize the picture only at 1,
        /// and HasEditingStarted reads this value.
        /// </summary>
        private int currentPointIndex;

        private Cursor previousCursor;

        /// <summary>
        /// Corner fixed by the first click; every later rectangle is built from this point and the
        /// current point.
        /// </summary>
        private Point firtsPoint;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.HasItemType(DrawingDocumentItemType.Picture)
                   && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Reset here because OnEndEdit leaves it unchanged, so a repeated creation waits for a
            // new first corner.
            currentPointIndex = 0;

            this.PrimitiveDefaultsService.SetUserDefaultsToPrimitive(Model);
            // Stays true for the whole edit until OnEndEdit clears it.
            Model.InCreation = true;

            // Saved so OnEndEdit can restore the cursor however editing ends.
            this.previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;
                Model.InCreation = false;

                // Captured before Remove so the add command below still targets the page the
                // preview was on.
                DrawingDocumentPage page = Model.Page;

                if (page != null)
                {
                    // The preview is taken off the page first, so a cancel leaves the page
                    // unchanged and a commit adds the item once, through the command.
                    Model.Page.Remove(Model);
                }

                if (cancel)
                {
                    // Returning here still runs the finally block, which ends editing and restores
                    // the cursor.
                    return;
                }

                if (Model.MaintainAspectRatio)
                {
                    // Runs before the add command, so whatever the service changes on the model is
                    // already in place when the item enters the document.
                    pictureService.SetMaintainAspectRatio(Model);
                }

                if (page != null)
                {
                    page.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(page, Model, AddOrRemoveOperation.Add));
                }
            }
            finally
            {
                // EndEditing is called only for a cancel; a commit goes straight to the base
                // OnEndEdit.
                if (cancel)
                {
                    EndEditing();
                }

                EditingData.UI.MouseCursor = this.previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        /// <summary>
        /// Returns the closest snap within SnappingDistance of the hit point, or null when snapping
        /// is off or nothing qualifies. The model itself is excluded so the picture cannot snap to
        /// its own corners. Only Centers-type snaps count, and only when their designation (vertex,
        /// line centre, circle centre) is switched on in the options.
        /// </summary>
        private DrawingSnapPrimitive GetSnapPoint(DrawingHitTestResult hitTestResult)
        {
            if (!this.Model.Document.DocumentOptions.SnapEnabled)
            {
                return null;
            }

            DrawingDocumentOptions options = Model.Document.DocumentOptions;

            IDrawingItemRenderer renderer;

            return hitTestResult.PageRenderer.GetClosestSnap(hitTestResult.PointOnPage, options.SnappingDistance,
                item => item != Model,
                (i, s) => (s.SnapType == DrawingSnapType.Centers && ((options.SnapToVertices && s.SnapDesignation == DrawingSnapDesignation.Vertex)
                || (options.SnapToLineCenters && s.SnapDesignation == DrawingSnapDesignation.LineCenter)
                || (options.SnapToCircleCenters && s.SnapDesignation == DrawingSnapDesignation.CircleCenter))),
                out renderer);
        }

        public override bool HasEditingStarted => currentPointIndex > 0;

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);

            // Cancels when the click misses every page or lands on a page other than the one
            // holding the preview; before the first click Model.Page is null, so any page is
            // accepted.
            if (hit.Page == null || (hit.Page != Model.Page && Model.Page != null))
            {
                OnEndEdit(true);
                return true;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hit);

            if (currentPointIndex == 0)
            {
                // The model goes onto the page at once as a preview; OnEndEdit removes it again.
                hit.Page.Add(Model);

                firtsPoint = GetEditingPoint(hit.PointOnPage, snap, hit.Page.SheetProperties);

                // A zero-size rectangle at the first point makes the preview exist before the
                // mouse moves.
                Model.Rect = new Rect(firtsPoint, firtsPoint);

                currentPointIndex++;
            }
            else
            {
                // WPF's Rect(Point, Point) normalises the corners: a first point (10,20) and a
                // click at (4,30) give X=4, Y=20, width 6, height 10, so dragging in any direction
                // works.
                Model.Rect = new Rect(firtsPoint, GetEditingPoint(hit.PointOnPage, snap, hit.Page.SheetProperties));
                bool opened = false;
                try
                {
                    // System.Drawing.Bitmap raises ArgumentException when the chosen file cannot
                    // be loaded as an image; catching it turns that case into a cancel.
                    opened = OpenImageFile();
                }
                catch (System.ArgumentException)
                {
                }

                // A dismissed dialog or an unreadable file cancels; only a loaded bitmap commits
                // the picture.
                OnEndEdit(!opened);
            }

            return true;
        }

        private bool OpenImageFile()
        {
            var fileDialog = new System.Windows.Forms.OpenFileDialog { Filter = SupportedPictureFormat };
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Assigned before OnEndEdit commits, so the added item already carries the image.
                Model.Bitmap = new System.Drawing.Bitmap(fileDialog.FileName);
                return true;
            }

            return false;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);

            // Unlike a click, a move off the preview's page is ignored and does not cancel.
            if (hit.Page == null || (hit.Page != Model.Page && Model.Page != null))
            {
                return false;
            }

            DrawingSnapPrimitive snap = GetSnapPoint(hit);

            // Highlighting is refreshed on every move, including before the first click, so the
            // snap target of the first corner is visible; passing null clears it.
            SnapHighlightingService.HighlightSnaps(EditingData.UI.Editing, hit.Page, snap != null ? new[] { snap } : null);

            if (currentPointIndex != 1)
            {
                return false;
            }

            // The method returns true only after the rectangle has been updated.
            Model.Rect = new Rect(firtsPoint, GetEditingPoint(hit.PointOnPage, snap, hit.Page.SheetProperties));
            return true;
        }

        /// <summary>
        /// True when some snap that passes the same filters lies within SnappingDistance.
        /// </summary>
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }

        /// <summary>
        /// Creation restarts after each finished picture, and deactivating the document does not
        /// stop it.
        /// </summary>
        public override bool RepeatCreationAfterThisFinishes => true;
        public override bool DocumentDeactivationStopsEditing => false;
    }
}
