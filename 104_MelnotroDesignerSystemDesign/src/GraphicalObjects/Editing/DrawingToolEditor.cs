/*
 * Base for interactive editors driven by a drawing tool on a single item. OnBeginEdit sets up a
 * tool context with mouse, item host and document editing contexts, swaps in a custom cursor if
 * one is set, and updates the contexts from the UI. During the edit, hit tests snap points to the
 * document grid and fix the editing page from the first page hit. EndDrawingTools then commits or
 * cancels the tool's changes as commands and always releases the tool and restores the cursor.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    using System.Windows;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using System.Windows.Input;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.Connections;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools.Contexts;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;
    using Melnotro.Infrastructure.Commands.Interfaces;
    using Melnotro.Infrastructure.Commands.PropertySets;
    using Melnotro.Infrastructure.Composition;
    using Melnotro.Designer.SystemDesign.Specifications.GraphicalObjects;

    public abstract class DrawingToolEditor<TDrawingTool> : InteractiveDrawingItemEditorBase where TDrawingTool : IDrawingTool
    {
        #region Fields
        /// <summary>
        /// Cursor shown before the edit, saved only when CustomCursor replaces it.
        /// </summary>
        private Cursor previousCursor;
        #endregion
        protected LogicalObjects.Implementation.Modules.ModuleEntry[] EntriesBeforeEdit { get; set; }
        /// <summary>
        /// When subclasses set this before OnBeginEdit, it is shown during the edit and the
        /// previous cursor comes back in EndDrawingTools.
        /// </summary>
        protected Cursor CustomCursor { get; set; }
        protected TDrawingTool DrawingTool { get; set; }
        protected DrawingToolContext DrawingToolContext { get; set; }
        protected DrawingItemEditingData ItemEditingData =>  this.EditingData.EditingItems.FirstOrDefault();
        protected IDrawingItemRenderer EditingItemRenderer => this.ItemEditingData.Renderer;
        protected DrawingDocumentItem EditingItem => this.ItemEditingData.Item;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return data.EditingItems.Length == 1;
        }

        public void EndDrawingTools(IDrawingTool drawingTool, Action<CommandBuilder> prepareCommandAction, bool implicitTransaction, bool cancel)
        {
            try
            {
                // A cancel or an unchanged tool discards the tool's work without building
                // commands; the finally block still releases the tool.
                if (cancel || !drawingTool.IsChanged)
                {
                    drawingTool?.CancelTool();
                    return;
                }

                // Commands run before EndTool, so a failure while executing them goes to the catch
                // block and cancels the tool instead of ending it.
                this.ExecuteCommands(prepareCommandAction, implicitTransaction);
                drawingTool.EndTool();
            }
            catch
            {
                drawingTool?.CancelTool();
                throw;
            }
            finally
            {
                drawingTool?.ReleaseTool();

                // The same condition as in OnBeginEdit, so the cursor is restored only when it was
                // replaced.
                if (CustomCursor != null)
                {
                    this.EditingData.UI.MouseCursor = previousCursor;
                }
            }
        }

        public void ExecuteCommands(Action<CommandBuilder> builderAction, bool implicitTransaction = false)
        {
            // The builder uses the page fixed by InitPage, through OnBeginEdit or the first
            // successful hit test.
            CommandBuilder commandBuilder = new CommandBuilder(this.EditingPage);

            this.ComponentCompositionService.SatisfyImportsOnce(commandBuilder);
            commandBuilder.ExecuteContext(builderAction, implicitTransaction);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            // The context and its registered sub-contexts are created before the base call, so
            // they exist once the session data is stored.
            this.DrawingToolContext = new DrawingToolContext();
            this.ComponentCompositionService.SatisfyImportsOnce(this.DrawingToolContext);
            this.DrawingToolContext.RegisterContext<MouseDrawingToolContext>();
            this.DrawingToolContext.RegisterContext<ItemHostDrawingToolContext>();
            this.DrawingToolContext.RegisterContext<DocumentEditingDrawingToolContext>();

            base.OnBeginEdit(data);

            if (this.CustomCursor != null)
            {
                this.previousCursor = data.UI.MouseCursor;
                data.UI.MouseCursor = this.CustomCursor;
            }

            // Starts each edit with no module entries recorded.
            this.EntriesBeforeEdit = new LogicalObjects.Implementation.Modules.ModuleEntry[] { };
            this.DrawingToolContext.UpdateContexts(data.UI);
        }

        protected DrawingHitTestResult HitTest(Point cursorLocationInWindow, Func<DrawingDocumentItem, bool> filterFunc)
        {
            return this.HitTestInternal(cursorLocationInWindow, filterFunc);
        }

        protected DrawingHitTestResult[] HitTests(Point cursorLocationInWindow, Func<DrawingDocumentItem, bool> filterFunc)
        {
            return this.HitTestsInternal(cursorLocationInWindow, filterFunc);
        }

        protected bool PointMouseDown(Point cursorLocationInWindow)
        {
            return true;
        }

        private DrawingHitTestResult HitTestInternal(Point cursorLocationInWindow, Func<DrawingDocumentItem, bool> filterFunc)
        {
            // A null filter accepts every item.
            var hitTest = this.EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.None, item => filterFunc == null || filterFunc(item));

            // A hit outside any page returns null, and neither snapping nor page setup happens.
            if (hitTest.Page == null)
            {
                return null;
            }

            // The point is snapped using the hit page's document grid size and sheet properties,
            // so tools receive grid-aligned page coordinates.
            hitTest.PointOnPage = GridSnappingSevice.GetPointOnGrid(hitTest.PointOnPage, hitTest.Page.Document.DocumentOptions.GridSize, hitTest.Page.SheetProperties);
            
            // Fixes the editing page on the first page hit; later hits on other pages do not
            // change it.
            this.InitPage(hitTest.Page);
            
            return hitTest;
        }

        private DrawingHitTestResult[] HitTestsInternal(Point cursorLocationInWindow, Func<DrawingDocumentItem, bool> filterFunc)
        {
            var resultArray = this.EditingData.UI.HitTests(cursorLocationInWindow, DrawingHitTestOptions.None, item => filterFunc == null || filterFunc(item));

            // The first result's page decides: if it is null or there are no results, the array is
            // returned unsnapped and no page is set.
            var page = resultArray.Select(r => r.Page).FirstOrDefault();

            if (page == null)
            {
                return resultArray;
            }

            foreach (var result in resultArray)
            {
                result.PointOnPage = GridSnappingSevice.GetPointOnGrid(result.PointOnPage, result.Page.Document.DocumentOptions.GridSize, result.Page.SheetProperties);
            }

            // The editing page comes from the first result, even though each result's point was
            // snapped with its own page's grid.
            this.InitPage(page);

            return resultArray;
        }

        protected IEnumerable<Melnotro.Infrastructure.Commands.Interfaces.ICommand> GetItemChangeCommands(DrawingDocumentItem item, DrawingToolResult toolResult)
        {
            // The tool result holds the item's state from before the tool changed it.
            IPropertySet originalState = toolResult.GetOriginalState(item);
            IPropertySet newState = originalState.Clone();
            
            // The clone captures the item's current, edited values, and the item is then put back
            // to its original state.
            newState.Store(item);
            originalState.ApplyTo(item);

            // The returned commands move the item from its restored original values to the edited
            // ones, so the change is applied by running them rather than left on the item
            // directly.
            return newState.GetPropertyChangeCommands(item, this.PropertyCommandService);
        }
    }
}
