/*
 * Drags a whole connection group with ConnectionGroupDragDrawingTool and turns the result into
 * undoable commands. OnBeginEdit hands the group to the tool and starts it. Each mouse move
 * refreshes the hit-test context and moves the point, and a left click applies the point and, once
 * applied, ends editing. OnEndEdit passes PrepareCommands to EndDrawingTools, where moved
 * connection points are rolled back and their new positions recorded as commands. The tool is
 * built in InitPage, so it has to exist before clicks, Validate or HasCollisions reach it.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    using System.Windows;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Infrastructure.Commands.Interfaces;
    using Melnotro.Infrastructure.Commands.PropertySets;

    public class ConnectionGroupDragByDeltaEditor : DrawingToolEditor<ConnectionGroupDragDrawingTool>
    {
        #region Base

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            // The editing item must be a ConnectionGroupDrawingDocumentItem; any other type makes
            // this cast throw.
            var connection = (ConnectionGroupDrawingDocumentItem)EditingItem;

            DrawingTool.SetGroup(connection);
            DrawingTool.StartTool();
        }

        private void PrepareCommands(CommandBuilder commandBuilder)
        {
            var r = DrawingTool.GetResult();

            // Each moved point's current values are captured, then the point is reset to its start
            // state, so the move reaches the page only through the position command and can be
            // undone.
            foreach (var pointBranched in r.ChangedItems.ConnectionPoints())
            {
                var originalState = r.GetOriginalState(pointBranched);
                var changeState = originalState.Clone(pointBranched);

                originalState.ApplyTo(pointBranched);

                commandBuilder.ChangeConnectionPointPosition(pointBranched, changeState.GetValue(p => p.Position));
            }

            foreach (var connectionGroup in r.ChangedItems.ConnectionGroups())
            {
                // Groups touched by the drag get their linked-property visuals invalidated.
                commandBuilder.AddInvalidateVisualCommand(connectionGroup, SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType.LinkedProperty);
            }
        }

        public override void OnEndEdit(bool cancel)
        {
            // Unlike ConnectionPointEditor, this editor passes false for the transaction flag.
            EndDrawingTools(DrawingTool, PrepareCommands, false, cancel);
            base.OnEndEdit(cancel);
        }

        public override bool HasCollisions(bool ignoreChildren = false)
        {
            return DrawingTool.HasCollisions();
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            UpdateContext(cursorLocationInWindow);
            // The click is consumed (true) even when the tool is invalid; it is simply ignored.
            if (!DrawingTool.IsValid())
            {
                return true;
            }

            if (DrawingTool.IsStarted && DrawingTool.ApplyPoint())
            {
                // When ApplyPoint reports the drag finished, editing ends, cancelled if the tool
                // is invalid after applying.
                OnEndEdit(!DrawingTool.IsValid());
                return true;
            }

            return true;
        }

        protected override void InitPage()
        {
            DrawingTool = new ConnectionGroupDragDrawingTool(EditingPage, DrawingToolContext);
            ComponentCompositionService.SatisfyImportsOnce(DrawingTool);
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            UpdateContext(cursorLocationInWindow);
            // The null check lets mouse moves arrive before InitPage has built the tool.
            DrawingTool?.MovePoint();
            return true;
        }

        public void Validate()
        {
            DrawingTool.Validate();
        }

        private void UpdateContext(Point cursorLocationInWindow)
        {
            // Before a tool exists every hit counts; afterwards the tool decides which items may
            // be hit.
            var tests = HitTests(cursorLocationInWindow, i => DrawingTool == null || DrawingTool.CanBeHitTest(i));

            DrawingToolContext.UpdateContexts(tests);
        }

        #endregion
    }
}
