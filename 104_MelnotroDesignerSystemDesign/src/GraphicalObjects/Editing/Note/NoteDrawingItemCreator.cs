/*
 * Places a note with a single click. Mouse moves hit-test pages only and keep the model on the
 * page under the cursor, moving it between pages and refreshing its renderer, while its StartPoint
 * follows the cursor. A left click applies the user defaults again, positions the note once more
 * and commits it. OnEndEdit removes the preview from its page and, unless cancelled, adds it back
 * through a command run on the document's command context.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Primitives;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Note;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Infrastructure.Commands.Types;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Note
{
    [Export(typeof(IDrawingItemEditor))]
    internal class NoteDrawingItemCreator : DrawingItemEditor<NoteDocumentItem>
    {
        /// <summary>
        /// Saved in OnBeginEdit and restored by OnEndEdit.
        /// </summary>
        private Cursor previousCursor;
        [Import]
        private ITextCachingService textCachingService = null;
        [Import]
        private IPrimitiveDefaultsService primitiveDefaultsService = null;

        private const double BulletSpacing = 3;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) 
                && data.HasItemType(DrawingDocumentItemType.Note)
                && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            // Defaults go onto the model before it first appears under the cursor.
            primitiveDefaultsService.SetUserDefaultsToPrimitive(Model);

            this.previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.MouseCursor = this.previousCursor;

                // Captured before Remove so the add command still has the page the preview was on.
                DrawingDocumentPage page = Model.Page;
                if (page != null)
                {
                    // The preview always leaves the page first; a commit re-adds it only through
                    // the command.
                    Model.Page.Remove(Model);
                }

                if (cancel)
                {
                    // Returning still runs the finally block, which restores the cursor and calls
                    // the base OnEndEdit.
                    return;
                }

                if (page != null)
                {
                    page.Document.CommandContext.Execute(new AddOrRemoveDocumentItemCommand(page, Model, AddOrRemoveOperation.Add));
                }
            }
            finally
            {
                EditingData.UI.MouseCursor = this.previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        private double GetBulletSize()
        {
            var formattedText = textCachingService.GetFormattedText(
                "99.",
                Model.ElementFont,
                Model.ElementTextColor,
                Implementation.Alignment.HorizontalAlignment.Left);

            return Math.Max(formattedText.Width, formattedText.Height) + 2 * BulletSpacing;
        }

        public override bool RightMouseClickStopsEditing => true;

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hit = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);

            // A click that misses every page, or hits a page other than the one holding the
            // preview, cancels the note.
            if (hit.Page == null || (hit.Page != Model.Page && Model.Page != null))
            {
                OnEndEdit(true);
                return true;
            }

            // Defaults are set once more right before the final placement.
            primitiveDefaultsService.SetUserDefaultsToPrimitive(Model);

            // Positions the note at the click point before committing, so the result does not
            // depend on the last mouse move.
            UpdatePageAndLocation(hit, hit.Page);
            OnEndEdit(false);
            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            // PagesOnly hit test: only the page under the cursor matters, and a move off every
            // page returns false and leaves the note where it was.
            DrawingHitTestResult hit = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly);

            if (hit.Page == null)
                return false;
            UpdatePageAndLocation(hit, hit.Page);
            return true;
        }

        /// <summary>
        /// When the hit page differs from the model's page, the note is moved: it is removed from
        /// its old page if it has one, added to the new page, and its item renderer is fetched from
        /// the new page's renderer. The start point is then computed from the hit point, the sheet
        /// properties and the offset from the current StartPoint.
        /// </summary>
        private void UpdatePageAndLocation(DrawingHitTestResult hitTestResult, DrawingDocumentPage page)
        {
            if(hitTestResult.Page != Model.Page)
            {
                Model.Page?.Remove(Model);
                hitTestResult.Page.Add(Model);
                ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);
            }

            if (page != null)
            {
                // The last argument is the vector from the current StartPoint to the hit point: a
                // StartPoint of (100,100) and a hit at (110,95) pass (10,-5).
                Model.StartPoint = GetCreationPointSnapped(hitTestResult.PointOnPage, null, page.SheetProperties, hitTestResult.PointOnPage - Model.StartPoint);
            }
        }
    }
}
