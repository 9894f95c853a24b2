/*
 * Drives interactive creation of connections and branches by passing mouse input to a
 * ConnectionBranchCreateDrawingTool that is built per page. Each mouse event first refreshes the
 * tool context from filtered hit tests. Left clicks then start the tool or apply a point, and the
 * first right-button release of an edit may cancel a point and finish. When editing ends,
 * EditorCommands looks at the kinds of pins the path joins and emits either a new connection or a
 * new branch.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    [Export(typeof(IDrawingItemEditor))]
    internal class ConnectionCreator : DrawingToolEditor<ConnectionBranchCreateDrawingTool>
    {
        private int rightMouseClickCount;
        /// <summary>
        /// Type given to the tool in InitPage and to new connections in EditorCommands; it comes
        /// from the edit state at begin, or is Net when the state is null.
        /// </summary>
        private TSdConnectionType connectionType;

        /// <summary>
        /// False while no tool exists, and it stays true after the tool completes, not only while
        /// the tool is running.
        /// </summary>
        public override bool HasEditingStarted => DrawingTool != null && (DrawingTool.IsStarted || DrawingTool.IsCompleted);

        public override bool RepeatCreationAfterThisFinishes => true;

        public override bool RightMouseClickStopsEditing => true;

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            return base.CanEdit(data) &&
                   data.HasItemType(DrawingDocumentItemType.Connection) &&
                   (data.EditingMode == DrawingItemEditingMode.Creation ||
                    data.EditingMode == DrawingItemEditingMode.ControlPointDrag);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            CustomCursor = Cursors.Cross;
            // Set before the base call; InitPage passes this field to each new tool.
            this.connectionType = (TSdConnectionType?)data.State ?? TSdConnectionType.Net;
            this.rightMouseClickCount = 0;
            base.OnBeginEdit(data);
        }

        public override void OnEndEdit(bool cancel)
        {
            UnselectItems();

            // The callback runs EditorCommands against the builder, so the kind of command depends
            // on the pins that the finished path joins.
            EndDrawingTools(DrawingTool, CommandBuilder => EditorCommands(CommandBuilder), true, cancel);
            base.OnEndEdit(cancel);
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            UpdateContext(cursorLocationInWindow);

            // When the hit context leaves the tool invalid, the click is swallowed without
            // starting or extending the path.
            if (!DrawingTool.IsValid())
            {
                return true;
            }

            if (!DrawingTool.IsStarted)
            {
                DrawingTool.StartTool();
            }
            else if (DrawingTool.ApplyPoint())
            {
                // When ApplyPoint returns true the path is complete, so the edit is ended and
                // committed at once.
                OnEndEdit(false);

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

        public override bool OnRightMouseButtonUp(Point cursorLocationInWindow)
        {
            UpdateContext(cursorLocationInWindow);
            // The counter is reset when editing begins, so only the first right-button release of
            // each edit can end the path through CancelPoint.
            this.rightMouseClickCount++;

            // Ending through CancelPoint commits rather than cancels, and this path returns false
            // instead of the usual true.
            if (HasEditingStarted && this.rightMouseClickCount == 1 && DrawingTool.CancelPoint())
            {
                OnEndEdit(false);

                return false;
            }

            return true;
        }

        protected override void InitPage()
        {
            DrawingTool = new ConnectionBranchCreateDrawingTool(EditingPage, DrawingToolContext);
            // Imports are filled before InitBehaviors runs and before the connection type is set.
            ComponentCompositionService.SatisfyImportsOnce(DrawingTool);
            DrawingTool.InitBehaviors();
            DrawingTool.SetConnectionType(connectionType);
        }

        private void EditorCommands(CommandBuilder commandBuilder)
        {
            // A path between two module entries, or from one module entry, becomes a new
            // connection of the chosen type. A path touching a connection or connection point
            // becomes a branch. Any other pin pair adds no command.
            if (DrawingTool.IsPinPairOfType<ModuleEntryDocumentItem, ModuleEntryDocumentItem>() ||
                DrawingTool.IsPinPairOfType<ModuleEntryDocumentItem>())
            {
                commandBuilder.CreateNewConnection(DrawingTool.Branch, DrawingTool.CreatedPath, this.connectionType);
            }
            else if (DrawingTool.IsPinPairOfType<ModuleEntryDocumentItem, ConnectionDocumentItemBase>()
                     || DrawingTool.IsPinPairOfType<ConnectionDocumentItem>()
                     || DrawingTool.IsPinPairOfType<ConnectionPointDocumentItem>())
            {
                commandBuilder.CreateNewBranch(DrawingTool.Branch, DrawingTool.CreatedPath);
            }
        }

        private void UpdateContext(Point cursorLocationInWindow)
        {
            // Until a tool exists every item passes the filter; after that, only items the tool
            // accepts pass.
            DrawingHitTestResult[] hitTestResults = HitTests(cursorLocationInWindow,
                item =>
                    (DrawingTool == null || DrawingTool.CanBeHitTest(item)));

            DrawingToolContext.UpdateContexts(hitTestResults);
        }
    }
}
