/*
 * Moves an existing entry along the sides of its parent module by dragging. OnBeginEdit snapshots
 * the module bounds and the offset and dock of every entry in the same module, then starts a
 * multi-connection drag behaviour. Each mouse move snaps the entry to the nearest side center of
 * its parent and updates Offset and DockedToModuleSide live. On end, GetChangeCommands compares
 * the live values with the snapshot, puts the snapshot back, and returns commands carrying the new
 * values. Those commands run in one transaction with the connection behaviour's end, unless the
 * edit is cancelled or the model has errors.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.ModuleEntry
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Helpers;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;
    using Melnotro.Infrastructure.Commands.Implementation;
    using Melnotro.Infrastructure.Commands.Interfaces;
    using Melnotro.Infrastructure.Composition;

    [Export(typeof(IDrawingItemEditor))]
    internal class ModuleEntryDragEditor : ModuleEntryEditorBase
    {
        /// <summary>
        /// Tolerance used to inflate the parent rectangle, so snap points lying exactly on its edge
        /// still count as inside despite rounding.
        /// </summary>
        private const double Delta = 0.01;

        [Import]
        private IComponentCompositionService compositionService;

        /// <summary>
        /// While its IsActive is true, OnMouseMove ignores all movement.
        /// </summary>
        private DelayBehaviour delayBehavior;

        /// <summary>
        /// Module bounds at drag start; GetChangeCommands compares them to the current bounds to
        /// detect a module change.
        /// </summary>
        private Rect savedParentBounds;
        /// <summary>
        /// Last accepted snap. It decides whether highlighting is cleared on end, and it is
        /// re-highlighted when a snap outside the module is rejected.
        /// </summary>
        private DrawingSnapPrimitive prevSnapPoint = null;
        /// <summary>
        /// Snapshot of every entry in the parent module, so any entry whose position changed during
        /// the drag gets its own command.
        /// </summary>
        private IList<EntryItemState> states;
        private MultiConnectionGroupDragBehaviour connectionGroupDragBehavior = null;

        private struct EntryItemState
        {
            public EntryItemState(ModuleEntryDocumentItem item, Vector offset, SystemDesign.Interfaces.Data.Document.Page.Dock dock)
            {
                this.Item = item;
                this.Offset = offset;
                this.Dock = dock;
            }

            public ModuleEntryDocumentItem Item { get; }

            public Vector Offset { get; }

            public SystemDesign.Interfaces.Data.Document.Page.Dock Dock { get; }
        }

        public override bool NeedGridCursor => false;

        public override bool CanEdit(SystemDesign.Interfaces.Editing.DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                data.EditingMode == DrawingItemEditingMode.ObjectDrag;
        }

        public override void OnBeginEdit(SystemDesign.Interfaces.Editing.DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
            // DelayBehaviour may be absent, hence the null-conditional calls here and in
            // OnMouseMove.
            this.delayBehavior = this.Model.GetBehaviour<DelayBehaviour>();
            this.delayBehavior?.Start();
            // The snapshot must be taken before any mouse move changes the offsets.
            this.SaveItemsStates(this.Model);
            this.connectionGroupDragBehavior 
                = MultiConnectionGroupDragBehaviour.BeginEdit(this.compositionService);
        }

        public override void OnEndEdit(bool cancel)
        {
            // Clears snap highlighting by passing an empty set, but only if a snap was ever
            // accepted.
            if (prevSnapPoint != null)
            {
                SnapHighlightingService.HighlightSnaps(
                    EditingData.UI.Editing,
                    DocumentPage,
                    CollectionHelper.Empty<DrawingSnapPrimitive>());
            }

            // An invalid model forces cancel; command execution is then skipped, but the
            // connection behaviour still ends with cancel.
            if (Model.HasErrors)
            {
                cancel = true;
            }

            ICommandContext commandContext = EditingData.Document.CommandContext;
            commandContext.BeginTransaction();
            try
            {
                // GetChangeCommands also reverts the items to their snapshot, so executing the
                // commands reapplies the new positions.
                var commands = GetChangeCommands();

                try
                {
                    // The connection end runs inside the transaction, so its changes commit or
                    // roll back together with the entry moves.
                    this.connectionGroupDragBehavior.EndEdit(cancel);
                    if (!cancel && commands.Length > 0)
                    {
                        commandContext.Execute(commands);
                    }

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
                ((this.Model?.Parent) as ItemsHostDrawingDocumentItem)?.ValidateChildren();
                base.OnEndEdit(cancel);
                // Cleared after the base call, whether committing succeeded or threw.
                this.EditingData = null;
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            var hitTestResult = this.EditingData.UI.HitTest(cursorLocationInWindow);
            // A button press ends the drag. It is cancelled unless the cursor is over a drawing
            // item on the current page with no collisions and no connection errors.
            if (!this.IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) ||
                hitTestResult.DrawingItem == null ||
                this.HasCollisions(false) || this.connectionGroupDragBehavior.HasErrors)
            {
                this.OnEndEdit(true);
            }
            else
            {
                OnEndEdit(false);
            }

            return true;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            var hitTestResult = this.EditingData.UI.HitTest(cursorLocationInWindow);
            // Release differs from press in that it does not require a drawing item under the
            // cursor.
            if (!this.IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) ||
                this.HasCollisions(false) || this.connectionGroupDragBehavior.HasErrors)
            {
                this.OnEndEdit(true);
            }
            else
            {
                OnEndEdit(false);
            }

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            if (this.delayBehavior?.IsActive == true)
            {
                return false;
            }

            var hitTestResult = this.EditingData.UI.HitTest(
                cursorLocationInWindow,
                DrawingHitTestOptions.None,
                item => item.ItemType == SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.Module);

            if (hitTestResult.Page is null)
            {
                return false;
            }

            DocumentPage = hitTestResult.Page;
            // Only the current parent's snaps are searched, so the entry cannot move to another
            // module.
            var snapSidetCenterPoint = GetSnapSideCenterPoint(
                hitTestResult,
                Model.Parent);

            if (snapSidetCenterPoint is null)
            {
                return false;
            }

            var docSideId = GetDockSideBySnapId(snapSidetCenterPoint.Id);
            var possibleLocation = GetLocationBySnapPoint(
                hitTestResult,
                snapSidetCenterPoint,
                docSideId,
                true);

            // The first snap point is checked against the parent bounds inflated by Delta. A snap
            // outside them is rejected, the previous snap is re-highlighted, and Offset is left
            // unchanged.
            var upLeft = snapSidetCenterPoint.Points.First();
            var parentRect = Model.Parent.GetBounds();
            parentRect.Inflate(new Size(Delta, Delta));

            if (!parentRect.Contains(upLeft))
            {
                var prevSnaps = prevSnapPoint != null ? new[] { prevSnapPoint } : CollectionHelper.Empty<DrawingSnapPrimitive>();
                SnapHighlightingService.HighlightSnaps(
                     EditingData.UI.Editing,
                     DocumentPage,
                     prevSnaps);
                return false;
            }

            prevSnapPoint = snapSidetCenterPoint;
            Model.DockedToModuleSide = docSideId;

            // Same corner convention as the creator: Bottom and Right offsets are measured from
            // BottomRight, Left and Top from TopLeft.
            Model.Offset = (docSideId == SystemDesign.Interfaces.Data.Document.Page.Dock.Bottom || docSideId == SystemDesign.Interfaces.Data.Document.Page.Dock.Right) ?
                possibleLocation - Model.Parent.GetBounds().BottomRight :
                possibleLocation - Model.Parent.GetBounds().TopLeft;

            // Each accepted move runs one begin/end drag cycle of the connection behaviour for the
            // entry.
            this.connectionGroupDragBehavior.BeginDragItem(Model, false);
            this.connectionGroupDragBehavior.EndDrag();

            return true;
        }

        private void SaveItemsStates(ModuleEntryDocumentItem item)
        {
            // A parent that is not an ItemsHostDrawingDocumentItem yields an empty snapshot.
            this.savedParentBounds = item.Parent.GetBounds();
            var items = (item.Parent as ItemsHostDrawingDocumentItem)?.Children.
                OfType<ModuleEntryDocumentItem>().
                ToList() ??                          
                new List<ModuleEntryDocumentItem>();
            var source = items;

            this.states = new List<EntryItemState>(source.Count);

            foreach (var e in source)
            {
                this.states.Add(new EntryItemState(e, e.Offset, e.DockedToModuleSide));
            }
        }

        private ICommand[] GetChangeCommands()
        {
            var commands = new List<CommandBase>(this.states.Count);

            var module = (ModuleDocumentItem)this.Model.Parent;

            // If the module bounds changed during the drag, they are put back and a command
            // carrying the changed rectangle is queued.
            if (this.savedParentBounds != module.GetBounds())
            {
                var parentRect = module.GetBounds();
                module.Rect = this.savedParentBounds;

                commands.Add(
                    new ChangeModuleLocationCommand(
                        module, parentRect));
            }

            foreach (var state in this.states)
            {
                // Only entries whose offset or dock differs from the snapshot get a command; an
                // entry the drag never touched produces none.
                if (state.Offset != state.Item.Offset || state.Dock != state.Item.DockedToModuleSide)
                {
                    var offset = state.Item.Offset;
                    var dock = state.Item.DockedToModuleSide;

                    // Reverts the item to its snapshot, so the command, built with the new offset
                    // and dock as arguments, is what applies them.
                    state.Item.Offset = state.Offset;
                    state.Item.DockedToModuleSide = state.Dock;

                    commands.Add(
                        new ChangeModuleEntryLocationCommand(
                            state.Item,
                            offset,
                            dock));
                }
            }

            return commands.ToArray();
        }
    }
}
