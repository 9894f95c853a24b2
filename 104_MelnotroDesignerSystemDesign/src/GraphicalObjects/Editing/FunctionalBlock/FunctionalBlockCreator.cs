/*
 * Lets the user draw a new functional block inside a module with two left clicks. The first click
 * on a module adds a temporary block to the page at a grid-snapped corner. Mouse moves then
 * stretch that block to the cursor, and the second click fixes the opposite corner and finishes.
 * On finishing, the temporary block is taken off the page and, unless cancelled, added back
 * through one Execute call that also creates its logical object and attaches it to the module. The
 * cursor is a cross for the whole session and is restored when editing ends.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;

using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Specifications;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.FunctionalBlock
{
    /// <summary>
    /// Exported through MEF as an IDrawingItemEditor; CanEdit limits it to sessions in Creation
    /// mode.
    /// </summary>
    [Export(typeof(IDrawingItemEditor))]
    internal class FunctionalBlockCreator : FunctionalBlockEditorBase
    {
        /// <summary>
        /// Corner fixed by the first click, already snapped to the grid; secondPoint is recomputed
        /// on every mouse move and on the second click.
        /// </summary>
        private Point firstPoint;
        private Point secondPoint;

        /// <summary>
        /// False until the first valid click on a module, then true until OnEndEdit;
        /// HasEditingStarted reports it.
        /// </summary>
        private bool isCreating;
        /// <summary>
        /// Saved in OnBeginEdit and put back in the finally block of OnEndEdit, so it is restored
        /// on cancel too.
        /// </summary>
        private Cursor previousCursor;

        /// <summary>
        /// Injected by MEF; GetModel uses it to give each new block the user's default styling.
        /// </summary>
        [Import]
        private IPrimitiveDefaultsService primitiveDefaultsService;

        public override bool HasEditingStarted => isCreating;

        public override bool RepeatCreationAfterThisFinishes => false;

        public override bool RightMouseClickStopsEditing => true;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) && data.EditingMode == DrawingItemEditingMode.Creation;
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            previousCursor = data.UI.MouseCursor;
            data.UI.MouseCursor = Cursors.Cross;

            base.OnBeginEdit(data);
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                EditingData.UI.Editing.HighlightedItems = null;

                // The preview block is taken off its page even on commit, because the
                // AddOrRemoveDocumentItemCommand below adds it again. If no click has happened
                // yet, Page is null and nothing is created.
                var oldPage = Model.Page;
                oldPage?.Remove(Model);

                if (cancel)
                {
                    return;
                }

                if (oldPage != null)
                {
                    // The logical object and its id are made only on commit, so a cancelled
                    // creation never calls GenObjectId.
                    Model.LogicalObject = new Designer.SystemDesign.LogicalObjects.Implementation.FunctionalBlock(
                        oldPage.Document.LogicalDocument.GenObjectId());

                    // Three commands go to one Execute call. They register the logical block in
                    // the parent's "FunctionalBlocks" collection, put the item back on the page,
                    // and make it a child of the module.
                    oldPage.Document.CommandContext.Execute(
                        new AddOrRemoveLogicalObjectCommand<Designer.SystemDesign.LogicalObjects.Implementation.FunctionalBlock>(
                            Parent.LogicalObject, Model.LogicalObject,
                            AddOrRemoveOperation.Add,
                            "FunctionalBlocks"),
                        new AddOrRemoveDocumentItemCommand(oldPage, Model,
                            AddOrRemoveOperation.Add),
                        new AddOrRemoveChildrenCommand(
                            ModifyAction.Add, Parent,
                            Model, Placement.Default));
                }
            }
            finally
            {
                // Runs after cancel, after commit and after an exception alike, so the cursor and
                // base cleanup are never skipped.
                EditingData.UI.MouseCursor = previousCursor;
                base.OnEndEdit(cancel);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            // Functional blocks are filtered out of the hit test, so a click on an existing block
            // still reaches the module beneath it.
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None,
                item => item.ItemType != DrawingDocumentItemType.FunctionalBlock);
            var moduleBounds = new ExpressionSpecification<DrawingHitTestResult>(item =>
                item.DrawingItem != null && item.DrawingItem.ItemType == DrawingDocumentItemType.Module);
            // The click must be on the current page and on a module. Once Parent is set it must
            // also be that same module, because GetSelectedModuleSpec accepts any module only
            // while Parent is null. Any other click cancels the whole creation.
            if (!IsCurrentPageSpec.And(moduleBounds).And(GetSelectedModuleSpec(Parent))
                .IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }

            Parent = (ModuleDocumentItem)hitTestResult.DrawingItem;
            if (!isCreating)
            {
                // First click: the model joins the page so it renders as a live preview, starting
                // as a zero-size rectangle at firstPoint.
                hitTestResult.Page.Add(Model);

                ItemEditingData.Renderer = EditingData.UI.GetPageRenderer(hitTestResult.Page).GetItemRenderer(Model);

                firstPoint = GetPointOnGrid(hitTestResult.PointOnPage,
                    Model.Page.SheetProperties);

                // Parent must be set before SetModelGeometry, which computes Offset relative to
                // Parent.Rect.
                Model.Parent = Parent;
                SetModelGeometry(new Rect(firstPoint, firstPoint));

                isCreating = true;
            }
            else
            {
                // Second click: the final corner is applied, then OnEndEdit(false) commits the
                // block.
                secondPoint = GetSecondPoint(hitTestResult.PointOnPage);
                SetModelGeometry(new Rect(firstPoint, secondPoint));

                OnEndEdit(false);
            }

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            var hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None,
                item => item.ItemType != DrawingDocumentItemType.FunctionalBlock);
            // There is no module-type check here. Before the first click Parent is null, so any
            // hit on the current page passes.
            if (!IsCurrentPageSpec.And(GetSelectedModuleSpec(Parent)).IsSatisfiedBy(hitTestResult))
            {
                return false;
            }

            // The page is recorded on every accepted move, even before creation has started.
            DocumentPage = hitTestResult.Page;

            if (!isCreating)
            {
                return false;
            }

            // Example: firstPoint (10,10) and a cursor that snaps to (40,30) give a 30×20
            // rectangle. Rect built from two points takes whichever corners they are, so dragging
            // up or left works too.
            secondPoint = GetSecondPoint(hitTestResult.PointOnPage);
            SetModelGeometry(new Rect(firstPoint, secondPoint));
            return true;
        }

        protected override FunctionalBlockDocumentItem GetModel(DrawingDocumentEditingData data)
        {
            // Each call builds a fresh item with a new document item id, tied to the document but
            // not yet on any page.
            var model = new FunctionalBlockDocumentItem(data.Document.GenItemId());
            model.Document = data.Document;
            primitiveDefaultsService.SetUserDefaultsToPrimitive(model);
            return model;
        }
    }
}
