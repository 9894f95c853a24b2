/*
 * Lets the user create a module by clicking two opposite corners on a page; it is chosen only in
 * Creation mode. The first click puts a preview item on the page, mouse moves stretch its
 * rectangle, and the second click finishes. OnEndEdit always takes the preview back off the page.
 * When creation is not cancelled, it re-adds the item through commands together with a new logical
 * module and its linked properties, all inside one undoable transaction. The cursor is swapped to
 * a cross at the start and restored at the end.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Metadata;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.Localization;
using Melnotro.Infrastructure.Commands;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using LogicalModule = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules.Module;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Module
{
    [Export(typeof(IDrawingItemEditor))]
    public class ModuleCreator : DrawingItemEditor<ModuleDocumentItem>
    {
        [Import]
        ILinkedPropertyCreator propertyCreator;

        /// <summary>
        /// Counts placed corners: 0 before the first click, 1 after it; OnMouseMove stretches the
        /// rectangle only while this is 1.
        /// </summary>
        int currentPointIndex;
        /// <summary>
        /// Cursor saved at the start of creation so the finally block in OnEndEdit can restore it.
        /// </summary>
        Cursor previousCursor;

        Point firstPoint;
        Point secondPoint;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // Save the cursor before replacing it, since OnEndEdit puts this value back.
            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;
            // Reset so each creation session starts at the first corner.
            currentPointIndex = 0;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;
                DrawingDocumentPage drawingDocumentPage = Model.Page;

                // The preview was added straight to the page on the first click, outside any
                // command, so it is removed here before the real add is recorded.
                if (drawingDocumentPage != null)
                    Model.Page.Remove(Model);

                // On cancel this return still runs the finally block, so the cursor and
                // intersection display are restored.
                if (cancel)
                    return;

                LogicalDocument logicalDocument = drawingDocumentPage.Document.LogicalDocument;

                // A fresh id from the logical document ties the new logical module to the
                // graphical item before either is added.
                var module = new LogicalModule(logicalDocument.GenObjectId());
                Model.LogicalObject = module;

                ICommandContext commandContext = drawingDocumentPage.Document.CommandContext;
                // Adding the page item, adding the logical module to "Modules" and creating linked
                // properties share one transaction, so a failure rolls all of them back together.
                commandContext.BeginTransaction();
                try
                {
                    commandContext.Execute(new AddOrRemoveDocumentItemCommand(drawingDocumentPage, Model, AddOrRemoveOperation.Add));
                    commandContext.Execute(new AddOrRemoveLogicalObjectCommand<LogicalModule>(logicalDocument, module, AddOrRemoveOperation.Add, "Modules"));
                    propertyCreator.Create(drawingDocumentPage, Model);
                    commandContext.CommitTransaction();
                }
                catch
                {
                    commandContext.RollbackTransaction();
                    throw;
                }
            }
            finally
            {
                // Cancelling before any corner was placed and with no collisions also ends the
                // editing session.
                if (cancel && !HasCollisions(Model, false) && currentPointIndex == 0)
                    EndEditing();

                EditingData.UI.MouseCursor = previousCursor;
                HideIntersections();
                base.OnEndEdit(cancel);
            }
        }

        public override bool RightMouseClickStopsEditing
        {
            get { return true; }
        }

        public override bool RepeatCreationAfterThisFinishes
        {
            get { return true; }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);
            // Clicking off the current page or on a collision cancels creation instead of placing
            // a corner.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) ||
                HasCollisions(false))
            {
                OnEndEdit(true);
                return true;
            }

            if (currentPointIndex == 0)
            {
                // The first click adds the model as a preview and binds its renderer so the
                // stretched rectangle is drawn while the mouse moves.
                hitTestResult.Page.Add(Model);
                ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);
                ItemEditingData.Item = Model;
                this.firstPoint = GetPoint(hitTestResult.PointOnPage);
                // Starts as a zero-size rectangle at the grid-snapped click point.
                Model.Rect = new Rect(firstPoint, firstPoint);
                this.currentPointIndex++;
                this.BeginEditing();
            }
            else
            {
                this.secondPoint = GetPoint(hitTestResult.PointOnPage);
                // Rect(Point, Point) normalises the corners, so corners can be clicked in any
                // order; for example, first (20,20) and second (5,40) give X=5, Y=20, width 15,
                // height 20.
                Model.Rect = new Rect(firstPoint, secondPoint);
                OnEndEdit(false);
            }

            return true;
        }

        /// <summary>
        /// Snaps a page point to the grid using the sheet properties of the page the model is on,
        /// so the model must already be on a page.
        /// </summary>
        Point GetPoint(Point pointOnPage)
        {
            return GetPointOnGrid(pointOnPage, Model.Page.SheetProperties);
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None);
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) || currentPointIndex != 1)
                return false;

            this.secondPoint = GetPoint(hitTestResult.PointOnPage);
            Model.Rect = new Rect(firstPoint, secondPoint);
            return true;
        }
    }
}
