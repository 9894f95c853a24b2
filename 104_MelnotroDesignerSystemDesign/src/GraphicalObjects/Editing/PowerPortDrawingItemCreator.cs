/*
 * Places a single power port with one left click. At begin edit the model gets the user's
 * defaults. A click on a page adds the model there at the grid-snapped cursor point and ends the
 * edit at once. Ending without cancel moves the item out of direct page membership and into two
 * commands run together: one adds a newly numbered PowerPort logical object to the document's
 * power ports, and one adds the item to the page. A click off any page, or onto a page other than
 * the one already holding the model, cancels instead.
 */
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using System.ComponentModel.Composition;
using ICommand = Melnotro.Infrastructure.Commands.Interfaces.ICommand;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    /// <summary>
    /// The editor for power ports.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    internal class PowerPortDrawingItemCreator : DrawingItemEditor<PowerPortDocumentItem>
    {
        /// <summary>
        /// Saved at begin edit and restored in the finally block of OnEndEdit, even when committing
        /// throws.
        /// </summary>
        private Cursor previousCursor;

        /// <inheritdoc />
        public override bool CanEdit(DrawingDocumentEditingData data) => base.CanEdit(data) &&
                                                                        data.HasItemType(DrawingDocumentItemType.PowerPort) &&
                                                                        data.EditingMode == DrawingItemEditingMode.Creation;

        /// <inheritdoc />
        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            PrimitiveDefaultsService.SetUserDefaultsToPrimitive(Model);

            //// Save previous cursor  to restore it later
            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
        }

        /// <inheritdoc />
        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;
                DrawingDocumentPage drawingDocumentPage = Model.Page;
                // The model is taken off its page first, so the only lasting addition is the one
                // made by the command below; the page reference is kept for that command.
                drawingDocumentPage?.Remove(Model);

                if (!cancel)
                {
                    LogicalDocument logicalDocument = drawingDocumentPage.Document.LogicalDocument;
                    // Each placed port gets a fresh id from the logical document.
                    Model.LogicalObject = new PowerPort(logicalDocument.GenObjectId());

                    ICommand[] commands = new ICommand[]
                    {
                        new AddOrRemoveLogicalObjectCommand<PowerPort>(logicalDocument, Model.LogicalObject,
                            Melnotro.Infrastructure.Commands.Types.AddOrRemoveOperation.Add, nameof(logicalDocument.PowerPorts)),
                        new AddOrRemoveDocumentItemCommand(drawingDocumentPage, Model,
                            Melnotro.Infrastructure.Commands.Types.AddOrRemoveOperation.Add)
                    };

                    drawingDocumentPage.Document.CommandContext.Execute(commands);
                }
            }
            finally
            {
                EditingData.UI.MouseCursor = previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        /// <inheritdoc />
        public override bool RightMouseClickStopsEditing => true;

        /// <inheritdoc />
        public override bool RepeatCreationAfterThisFinishes => false;

        /// <inheritdoc />
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow);
            // Cancels when the cursor is over no page, or when the model already sits on a
            // different page.
            if (hitTestResult.Page == null ||
                hitTestResult.Page != Model.Page && Model.Page != null)
            {
                OnEndEdit(true);
                return true;
            }

            hitTestResult.Page.Add(Model);
            ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);
            // With no snap passed, the point is grid-aligned when grid snapping is on and used as
            // is otherwise; the size is kept.
            Model.Rect = new Rect(GetEditingPoint(hitTestResult.PointOnPage, null, hitTestResult.Page.SheetProperties),
                Model.Rect.Size);
            OnEndEdit(false);
            return true;
        }

        /// <inheritdoc />
        public override bool OnMouseMove(Point cursorLocationInWindow) => true;
    }
}
