/*
 * Lets the user place a new entry on a module. While the mouse moves, the preview item in Model is
 * moved onto the hovered page. It docks to the nearest side of the hovered module, or follows the
 * cursor when no module is under it. A left click ends the edit when the cursor is over a module
 * and the item has no errors or collisions. Ending takes the preview off the page and, unless
 * cancelled, runs one transaction that creates the logical entry and adds the item as the module's
 * child with linked-property, style and invalidation commands. The cursor becomes a cross on begin
 * and is restored on end.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.ModuleEntry
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;
    using Melnotro.Infrastructure.Commands.Interfaces;

    [Export(typeof(IDrawingItemEditor))]
    internal class ModuleEntryCreator : ModuleEntryEditorBase
    {
        /// <summary>
        /// Cursor that was shown before editing began; OnEndEdit restores it in its finally block,
        /// so it comes back even when committing throws.
        /// </summary>
        private System.Windows.Input.Cursor previousCursor;

        public override bool NeedGridCursor => false;

        public override bool RepeatCreationAfterThisFinishes => true;

        public override bool CanEdit(SystemDesign.Interfaces.Editing.DrawingDocumentEditingData data)
        {
            // Limits this editor to creation mode; ModuleEntryDragEditor handles ObjectDrag mode.
            return base.CanEdit(data) &&
                data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(SystemDesign.Interfaces.Editing.DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            BeginEditing();

            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = System.Windows.Input.Cursors.Cross;      
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // Clears any module highlighting left over from mouse moves.
                EditingData.UI.Editing.HighlightedItems = null;

                // The page is captured before the preview is removed, so the later commands can
                // still reach the page and its command context.
                var drawingDocumentPage = this.Model.Page;
                drawingDocumentPage?.Remove(this.Model);

                // A null page means the preview was never placed on a page, so there is nothing to
                // commit.
                if (cancel || drawingDocumentPage == null)
                {
                    return;
                }

                // The cast relies on OnMouseMove having set Parent to the hovered module, which is
                // the case OnLeftMouseButtonDown checks before it ends the edit.
                ModuleDocumentItem graphicalModule = (ModuleDocumentItem)Model.Parent;
                Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules.ModuleEntry logicalEntry;

                // Builds the logical-side command and the new logical entry first; the command
                // only runs later, as part of the multi-command.
                var modifyLogicalCommand = Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing.EntryContainerEditor.GetCreateEntryInModuleCommand(
                        graphicalModule.LogicalObject, out logicalEntry);
                var commandContext = drawingDocumentPage.Document.CommandContext;
                // Graphical and logical changes share one transaction, so an exception rolls back
                // both and is rethrown.
                commandContext.BeginTransaction();
                try
                {
                    CommandBuilder builder = new CommandBuilder(drawingDocumentPage);
                    // Satisfies the builder's MEF imports before any of its helper methods are
                    // called.
                    this.ComponentCompositionService.SatisfyImportsOnce(builder);
                    builder.AddChild(this.Model, graphicalModule);
                    builder.AddCommand(modifyLogicalCommand);
                    // LogicalObject is assigned before the linked-property, style and invalidation
                    // commands are built from Model.
                    Model.LogicalObject = logicalEntry;
                    builder.CreateLinkedProperty(Model);
                    builder.ApplyEntryStyle(Model);
                    builder.AddInvalidateVisualCommand(Model, SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.LinkedProperty);
                    commandContext.Execute(builder.ToMultiCommand());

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
                // EndEditing is paired with BeginEditing from OnBeginEdit, but here it is called
                // only when the edit is cancelled.
                if (cancel)
                {
                     EndEditing();
                }

                EditingData.UI.MouseCursor = previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(
                cursorLocationInWindow,
                DrawingHitTestOptions.None,
                item => item.ItemType == SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.Module);

            // Ends the edit only over a module on the current page with an error-free,
            // collision-free model; otherwise the click does nothing. The method returns true
            // either way.
            if (IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) &&
                hitTestResult.DrawingItem != null &&
                !Model.HasErrors &&
                !this.HasCollisions(Model, false))
            {
                this.OnEndEdit(false);
            }

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(
                cursorLocationInWindow,
                DrawingHitTestOptions.None,
                item => item.ItemType == SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.Module);

            // Outside any page the preview stays where it is.
            if (hitTestResult.Page is null)
            {
                return false;
            }

            DocumentPage = hitTestResult.Page;
            // When the hovered page changes, the preview is moved to that page and its renderer is
            // rebound to that page's renderer.
            if (Model.Page is null || ReferenceEquals(Model.Page, DocumentPage) == false)
            {
                Model.Page?.Remove(Model);
                Model.Page = DocumentPage;
                DocumentPage.Add(Model);
                this.ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);
            }

            // Right is the dock side used when no module is hovered.
            var docSide = SystemDesign.Interfaces.Data.Document.Page.Dock.Right;
            Point newLocation;
            if (hitTestResult.DrawingItem != null)
            {
                // The hit-test predicate lets through only Module items, so the cast matches.
                ModuleDocumentItem module = (ModuleDocumentItem)hitTestResult.DrawingItem;
                var snapSideCenterPoint = GetSnapSideCenterPoint(
                    hitTestResult,
                    module);

                docSide = GetDockSideBySnapId(snapSideCenterPoint.Id);
                newLocation = GetLocationBySnapPoint(
                    hitTestResult,
                    snapSideCenterPoint,
                    docSide,
                    true);

                Model.Parent = module;

                Model.DockedToModuleSide = docSide;
                // For Bottom and Right docks, Offset is measured from the module's bottom-right
                // corner; for Left and Top it is measured from the top-left. For example, location
                // (110, 40) on the Right dock of a module spanning (10,10)-(100,60) gives offset
                // (10, -20).
                Model.Offset = (docSide == SystemDesign.Interfaces.Data.Document.Page.Dock.Bottom || docSide == SystemDesign.Interfaces.Data.Document.Page.Dock.Right) ?
                    newLocation - module.GetBounds().BottomRight :
                    newLocation - module.GetBounds().TopLeft;
            }
            else
            {
                newLocation = GetLocationByMousePosition(hitTestResult);
                // Without a module, the item has no parent and its offset is the absolute page
                // location.
                Model.Parent = null;
                Model.DockedToModuleSide = docSide;
                Model.Offset = (Vector)newLocation;
            }

            return true;
        }

        private Point GetLocationByMousePosition(DrawingHitTestResult hitTestResult)
        {
            // Centers the item vertically on the cursor; for example, height 20 and cursor y 100
            // give a top of y 90.
            var result = hitTestResult.PointOnPage;
            result.Offset(0, -this.Model.Size.Height / 2);

            EditingData.UI.Editing.HighlightedItems = null;

            return result;
        }
    }
}
