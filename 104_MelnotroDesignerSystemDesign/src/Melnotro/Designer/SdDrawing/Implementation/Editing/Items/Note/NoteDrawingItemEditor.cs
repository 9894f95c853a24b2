/*
 * Edits a note item in selected-items mode. OnBeginEdit takes the editing item as the model and
 * marks it selected, and OnEndEdit clears that flag after the base teardown. A left press that
 * hits this note asks its renderer for the note element at the page point and makes it the
 * selected element. Mouse moves keep editing going except over a different page than the note's.
 * The editor needs no mouse capture or grid cursor and survives document deactivation.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Editing.Items.Note
{
    using System.Windows;
    using Melnotro.Designer.SdDrawing.Interfaces.Rendering;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Extensions;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    using Export = System.ComponentModel.Composition.ExportAttribute;

    [Export(typeof(IDrawingItemEditor))]
    internal class NoteDrawingItemEditor : DrawingItemEditor<NoteDocumentItem>
    {
        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data)
                && data.HasItemType(DrawingDocumentItemType.Note)
                && data.EditingMode == DrawingItemEditingMode.SelectedItemsEditing;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            this.Model = this.EditingItem;
            this.Model.Selected = true;
        }

        public override void OnEndEdit(bool cancel)
        {
            base.OnEndEdit(cancel);

            this.Model.Selected = false;
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult result = this.EditingData.UI.HitTest(cursorLocationInWindow);
            // The press returns false in both cases. SelectedElement changes only when the hit is
            // this note and the renderer finds an element at that point.
            if(result.DrawingItem == this.Model &&
                (result.DrawingItemRenderer as INoteDocumentItemRenderer).GetNoteElementAtPoint(result.PointOnPage)is NoteElementItem hitElment)
            {
                this.Model.SelectedElement = hitElment;
                return false;
            }

            return false;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult result = this.EditingData.UI.HitTest(cursorLocationInWindow);
            // No page under the cursor returns true. A page other than the note's returns false
            // unless the note has no page; a cursor over the note's own page returns true.
            if(result.Page is null)
            {
                return true;
            }

            if(result.Page == null || result.Page != this.Model.Page && this.Model.Page != null)
            {
                return false;
            }

            return true;
        }

        public override bool DocumentDeactivationStopsEditing
        {
            get
            {
                return false;
            }
        }

        public override bool NeedsMouseCapture
        {
            get
            {
                return false;
            }
        }

        public override bool NeedGridCursor
        {
            get { return false; }
        }
    }
}
