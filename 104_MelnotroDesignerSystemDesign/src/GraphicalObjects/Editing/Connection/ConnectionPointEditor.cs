/*
 * Moves an end of a connection, open or closed, through ConnectionBranchPointDragDrawingTool,
 * either by mouse or by following a host item that is dragged. In the mouse path, CanEdit,
 * OnBeginEdit, mouse moves and a left click drive the tool. In the host path, BeginDragWithHost,
 * repeated TryDragWithHost calls and EndDragWithHost do, and the edit starts on first use. On
 * ending, PrepareCommands rolls the point back and records both its re-pinning to another module
 * entry and its property changes as commands.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    using System.ComponentModel.Composition;
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;

    using Melnotro.Infrastructure.Commands.PropertySets;

    [Export(typeof(IDrawingItemEditor))]
    internal class ConnectionPointEditor : DrawingToolEditor<ConnectionBranchPointDragDrawingTool>
    {
        /// <summary>
        /// Read only in InitPage, where it is handed to the tool, so it must be set before the page
        /// is initialised.
        /// </summary>
        public bool DragOnly { get; set; }

        /// <summary>
        /// Editing counts as started only once the tool has started and something has changed.
        /// </summary>
        public override bool HasEditingStarted => DrawingTool != null && DrawingTool.IsStarted && DrawingTool.IsChanged;

        /// <summary>
        /// Passed to EndDrawingTools when editing ends; true unless a caller turns it off.
        /// </summary>
        public bool ImplicitTransactions { get; set; } = true;

        public override bool RepeatCreationAfterThisFinishes => false;

        public override bool RightMouseClickStopsEditing => true;

        /// <summary>
        /// The cast throws if the editing item is not a connection point.
        /// </summary>
        public ConnectionPointDocumentItem EditPoint => (ConnectionPointDocumentItem)EditingItem;

        #region Base

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            // Only the first editing item is inspected; an empty EditingItems array throws here,
            // and an item that is not a point fails the check.
            var connectionPoint = data.EditingItems[0].Item as ConnectionPointDocumentItem;

            // Requires ControlDrag mode and a point that is either an open or a closed end.
            return data.IsEditingMode(DrawingItemEditingMode.ControlDrag) &&
                   connectionPoint != null && (connectionPoint.IsClosedEnd || connectionPoint.IsOpenEnd);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            var ds = (ConnectionPointDocumentItem)EditingItem;

            // The tool edits the point within the connection it branches from.
            ConnectionDocumentItem parent = ds.BranchItem;

            DrawingTool.SetEditItem(parent, ds);
            DrawingTool.StartTool();
        }

        public override void OnEndEdit(bool cancel)
        {
            EndDrawingTools(DrawingTool, PrepareCommands, ImplicitTransactions, cancel);
            base.OnEndEdit(cancel);
        }

        public override bool HasCollisions(bool ignoreChildren = false)
        {
            return DrawingTool.HasCollisions();
        }

        /// <summary>
        /// Same click rule as the group drag: the click is always consumed, and a successful
        /// ApplyPoint ends the edit, cancelled if the tool is then invalid.
        /// </summary>
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            UpdateContext(cursorLocationInWindow);
            if (!DrawingTool.IsValid())
            {
                return true;
            }

            if (DrawingTool.IsStarted && DrawingTool.ApplyPoint())
            {
                OnEndEdit(!DrawingTool.IsValid());
                return true;
            }

            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            UpdateContext(cursorLocationInWindow);
            DrawingTool?.MovePoint();

            return true;
        }

        public bool TryDragWithHost(DrawingDocumentItem host, IDrawingDocumentUI ui, Point newPosition)
        {
            // With no edit running, the first call starts one on the point connected to the host,
            // in ControlPointDrag mode; OnBeginEdit is called directly, so CanEdit's ControlDrag
            // check is not applied.
            if (EditingData == null)
            {
                var connectionPoint = host.GetConnectionPointConnected();

                OnBeginEdit(
                    new DrawingDocumentEditingData()
                        {
                            UI = ui,
                            EditingItems =
                                new[]
                                    {
                                        new DrawingItemEditingData
                                            {
                                                Item = connectionPoint,
                                                ItemType = DrawingDocumentItemType.ConnectionPoint
                                            }
                                    },
                            EditingMode = DrawingItemEditingMode.ControlPointDrag
                        });
            }

            // The host and its new position replace the mouse context, so the tool moves the point
            // with the host instead of the cursor.
            DrawingToolContext.UpdateContexts(new ItemHostDrawingToolContext(host, newPosition));
            DrawingTool.MovePointWithHost();

            return true;
        }

        public void EndDragWithHost()
        {
            // Ends a host drag by validating the tool; the edit itself stays open.
            DrawingTool.Validate();
        }

        public bool BeginDragWithHost(DrawingDocumentItem host, IDrawingDocumentUI ui, Point newPosition)
        {
            if (EditingData == null)
            {
                var connectionPoint = host.GetConnectionPointConnected();

                OnBeginEdit(
                    new DrawingDocumentEditingData()
                        {
                            UI = ui,
                            EditingItems =
                                new[]
                                    {
                                        new DrawingItemEditingData
                                            {
                                                Item = connectionPoint,
                                                ItemType = DrawingDocumentItemType.ConnectionPoint
                                            }
                                    },
                            EditingMode = DrawingItemEditingMode.ControlPointDrag
                        });
            }

            // Unlike TryDragWithHost, this updates no context and only prepares the tool for host
            // movement.
            DrawingTool.BeginMovePointWithHost();

            return true;
        }

        protected override void InitPage()
        {
            // DragOnly is fixed into the tool here; changing it later does not affect this tool.
            DrawingTool = new ConnectionBranchPointDragDrawingTool(EditingPage, DrawingToolContext, DragOnly);
            ComponentCompositionService.SatisfyImportsOnce(DrawingTool);
            // Behaviours are initialised only after the tool's imports are satisfied.
            DrawingTool.InitBehaviors();
        }

        private void PrepareCommands(CommandBuilder commandBuilder)
        {
            // The original state holds the pin item and other traced values from the start of the
            // drag.
            var originalState = DrawingTool.GetResult().GetOriginalState(DrawingTool.EditPoint);
            var oldEntry = originalState.GetValue(p => p.PinItem) as ModuleEntryDocumentItem;
            // The new pin is read now, before ApplyTo below resets the point; either entry is null
            // when its pin is not a module entry.
            var newEntry = DrawingTool.EditPoint.PinItem as ModuleEntryDocumentItem;
            // Records moving the point from the old entry to the new one along the path the tool
            // created.
            commandBuilder.DragPointToOtherEntry(DrawingTool.EditPoint, oldEntry, newEntry, DrawingTool.CreatedPath);

            var changeState = originalState.Clone(DrawingTool.EditPoint);

            // Rolling back leaves the change to ChangeConnectionPoint, so it is applied and undone
            // as a command.
            originalState.ApplyTo(DrawingTool.EditPoint);

            commandBuilder.ChangeConnectionPoint(DrawingTool.EditPoint, changeState);
        }

        private void UpdateContext(Point cursorLocationInWindow)
        {
            // As in the group drag, every hit counts before the tool exists, and afterwards the
            // tool filters them.
            var tests = HitTests(cursorLocationInWindow, i => DrawingTool == null || DrawingTool.CanBeHitTest(i));

            DrawingToolContext.UpdateContexts(tests);
        }

        #endregion
    }
}
