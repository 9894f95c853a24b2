/*
 * Lets the user drag segments of one visual connection with a ConnectionVisualLinesDragDrawingTool
 * and turns the outcome into document commands. InitPage builds and starts the tool and snapshots
 * the selection. Mouse moves refresh the hit-test context and move the tool's point, left button
 * up applies the point and ends editing, and left button down cancels. On end, EditorCommands
 * rebuilds the corner path of each changed visual branch from its live points, writes junction
 * positions and invalidates the group's visuals. The path walk records editingItemTagIndex, which
 * UpdateSelection uses to swap the dragged item in the selection for a child of its branch.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Editing.Items.Geometry.Connection
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.Composition;
    using global::System.Linq.Expressions;
    using global::System.Windows;
    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
    using Melnotro.Designer.SystemDesign.Implementation.Extensions;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Interfaces.Extensions;
    using Melnotro.Designer.SystemDesign.Interfaces.UI;
    using global::System.Linq;

    [Export(typeof(IDrawingItemEditor))]
    internal class ConnectionLineDragEditor : DrawingToolEditor<ConnectionVisualLinesDragDrawingTool>
    {
        /// <summary>
        /// Copy of the UI selection taken in InitPage. UpdateSelection edits this list and writes
        /// it back, so it must not run before InitPage.
        /// </summary>
        private List<DrawingDocumentItem> selectedItems;
        /// <summary>
        /// 1-based position, among the branch's kept corner points, of the first corner after the
        /// edited connection; 0 means none was found. UpdateSelection reads it as a 1-based index
        /// into the branch's connection children.
        /// </summary>
        private int editingItemTagIndex = 0;

        public override bool RepeatCreationAfterThisFinishes { get; }

        public override bool RightMouseClickStopsEditing
        {
            get { return true; }
        }


        /// <summary>
        /// Accepts only a single editing item that is a Visual connection, and only in one of the
        /// three drag modes. A non-connection item makes the `as` cast yield null, which never
        /// equals Visual, so the method falls through to false.
        /// </summary>
        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            if (base.CanEdit(data)
                && data.HasItemType(DrawingDocumentItemType.Connection)
                && data.EditingItems.Length == 1)
            {
                if ((data.EditingItems[0].Item as ConnectionDocumentItem)?.ConnectionItemType == ConnectionDrawingItemTypes.Visual)
                {
                    return data.IsEditingMode(DrawingItemEditingMode.ControlPointDrag, DrawingItemEditingMode.ControlDrag,
                            DrawingItemEditingMode.ObjectDrag);

                }
            }

            return false;
        }


        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return false;
        }


        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);
        }

        /// <summary>
        /// Acts only when the dragged item is in the selection snapshot, has a branch, and the path
        /// walk found an index. It removes the dragged item and adds the branch child at
        /// editingItemTagIndex - 1, skipping the add if that child is already selected so no
        /// duplicate appears. For example, index 2 selects the second ConnectionDocumentItem child.
        /// The UI selection is then replaced with the edited list.
        /// </summary>
        private void UpdateSelection(ConnectionDocumentItem editingItem, ConnectionDocumentItem editingItemBranch)
        {
            if (selectedItems.Contains(editingItem) && editingItemBranch != null && editingItemTagIndex > 0)
            {
                selectedItems.Remove(editingItem);
                var removedItem = editingItemBranch.Children.OfType<ConnectionDocumentItem>().ToArray()[editingItemTagIndex - 1];

                if (!selectedItems.Contains(removedItem))
                {
                    selectedItems.Add(removedItem);
                }

                EditingData.UI.Editing.SelectedItems = selectedItems.ToArray();
            }
        }

        public override void OnEndEdit(bool cancel)
        {
            ConnectionDocumentItem editingItem = (ConnectionDocumentItem)this.EditingItem;
            var editingItemBranch = editingItem.BranchItem;
            // The branch is captured before the tools end. The index is reset before
            // EndDrawingTools, which is handed EditorCommands; the path walk only writes the index
            // while it is 0 or less, so the reset lets a fresh value be recorded before
            // UpdateSelection reads it.
            this.editingItemTagIndex = 0;
            this.EndDrawingTools(this.DrawingTool, this.EditorCommands, false, cancel);

            UpdateSelection(editingItem ,editingItemBranch);

            base.OnEndEdit(cancel);
        }

        /// <summary>
        /// A left press during a drag cancels the edit and is reported as handled.
        /// </summary>
        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            this.OnEndEdit(cancel: true);
            return true;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            // With no started tool, false is returned and the release is not handled here.
            if (!this.DrawingTool.IsStarted)
            {
                return false;
            }

            // ApplyPoint returning false ends the edit as a cancel; true commits it.
            this.OnEndEdit(cancel: !this.DrawingTool.ApplyPoint());
            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            // The context is refreshed first so MovePoint works against what is under the cursor
            // now; without a tool the move returns false.
            this.UpdateContext(cursorLocationInWindow);
            return this.DrawingTool?.MovePoint() ?? false;
        }

        /// <summary>
        /// Steps run in this order: the tool is built for the editing page, context and item, MEF
        /// fills its imports, its behaviours are initialised, and only then is it started.
        /// </summary>
        protected override void InitPage()
        {
            ConnectionDocumentItem item = this.EditingItem as ConnectionDocumentItem;

            this.DrawingTool
                = new ConnectionVisualLinesDragDrawingTool(this.EditingPage, this.DrawingToolContext, item);

            this.ComponentCompositionService.SatisfyImportsOnce(this.DrawingTool);

            this.DrawingTool.InitBehaviors();

            this.DrawingTool.StartTool();

            // The snapshot is taken after the tool starts; UpdateSelection later edits this copy,
            // not the UI's array.
            this.selectedItems = EditingData.UI.Editing.SelectedItems.ToList();
        }

        private void EditorCommands(CommandBuilder builder)
        {
            // Branch paths and junction positions are read while the tool is still active. The
            // tool is cancelled and released only afterwards, by which time the junction points
            // are already copied into the dictionary.
            var result = this.DrawingTool.GetResult();
            var results = this.GetBranchesDrawingToolPath(result);
            var junctions = this.GetJunctionNewPositions(result);

            this.DrawingTool.CancelTool();
            this.DrawingTool.ReleaseTool();


            // Both branches end in EditorCommandsDragPointsOnly, because
            // EditorCommandsCreateNewPoints just delegates to it.
            if (result.NewItems.Count == 0)
            {
                this.EditorCommandsDragPointsOnly(builder, results);
            }
            else
            {
                this.EditorCommandsCreateNewPoints(builder, results);
            }

            // Each moved junction gets a property command setting Position to the value captured
            // before the tool was cancelled.
            foreach (var junction in junctions)
            {
                builder.AddPropertyChangeCommand(junction.Key, j => j.Position, junction.Value);
            }

            {
                // The LinkedProperty, Connection and ConnectionPoint visuals of the edited
                // connection's group are all invalidated so they redraw with the new paths.
                builder.AddInvalidateVisualCommand(((ConnectionDocumentItem)this.EditingItem).ConnectionGroup, DrawingDocumentItemType.LinkedProperty);
                builder.AddInvalidateVisualCommand(((ConnectionDocumentItem)this.EditingItem).ConnectionGroup, DrawingDocumentItemType.Connection);
                builder.AddInvalidateVisualCommand(((ConnectionDocumentItem)this.EditingItem).ConnectionGroup, DrawingDocumentItemType.ConnectionPoint);
            }
        }


        private void EditorCommandsCreateNewPoints(CommandBuilder builder,
            Dictionary<ConnectionDocumentItem, CornerPointItem[]> result)
        {
            this.EditorCommandsDragPointsOnly(builder, result);
        }

        /// <summary>
        /// Walks the branch from FirstPoint to SecondPoint, alternating child line and point
        /// through GetNextNode, and collects each point's ConnectToPosition as corners. A starting
        /// entry holds FirstPoint's position and is removed at the end. A point within 1 of the
        /// previous corner is skipped, and one that extends a horizontal or vertical run moves the
        /// last corner instead of adding one. Example: points (0,0), (10,0), (20,0), (20,5) at
        /// SecondPoint give [(0,0),(10,0)], then (10,0) moves to (20,0), then (20,5) is added;
        /// dropping the start and the end near SecondPoint leaves [(20,0)].
        /// </summary>
        private List<CornerPointItem> GetBranchPathClearingNearbyPoints(ConnectionDocumentItem branch, ConnectionDocumentItem tag)
        {
            var result = new List<CornerPointItem>();
            var point = branch.FirstPoint;
            result.Add(new CornerPointItem { Direction = Vectors.Empty, Position = point.ConnectToPosition });
            ConnectionDocumentItem item = null;

            bool isBeforeBranchTag = false;

            do
            {
                if (point == branch.FirstPoint)
                {
                    // Single requires exactly one child line touching FirstPoint and throws
                    // otherwise.
                    item = branch.Children.OfType<ConnectionDocumentItem>().Single(l => l.ConnectionPoints.Contains(branch.FirstPoint));
                }
                else
                {
                    item = GraphicConnectionHelper.GetNextNode(item, point) as ConnectionDocumentItem;
                }

                point = GraphicConnectionHelper.GetNextNode(point, item)
                    as ConnectionPointDocumentItem;


                var lastPoint = result[result.Count - 1].Position;
                Point currentPoint = point.ConnectToPosition;

                // The flag stays true once the walk passes the tag line, until an index is
                // recorded. A collinear point that hits `continue` does not record it, so the
                // index lands on the next point actually added.
                if (!isBeforeBranchTag)
                {
                    // find a node after which there is a Connection Item
                    // in a visual branch connection for which edit has been started
                    isBeforeBranchTag = item == tag;
                }

                if (!currentPoint.IsNearby(lastPoint, 1))
                {
                    // Remove points which lay on the same line.
                    if (result.Count > 1)
                    {
                        if ((result[result.Count - 2].Position.IsOnHorizonalLine(lastPoint) && lastPoint.IsOnHorizonalLine(currentPoint))
                            || (result[result.Count - 2].Position.IsOnVerticalLine(lastPoint) && lastPoint.IsOnVerticalLine(currentPoint)))
                        {
                            result[result.Count - 1].Position = currentPoint;
                            continue;
                        }
                    }


                    // find edited index
                    if (isBeforeBranchTag && editingItemTagIndex <= 0)
                    {
                        // Only the first index is kept, because the check requires it to be 0 or
                        // less. The value equals the count including the start entry, which is the
                        // 1-based position of the point being added once that entry is removed.
                        editingItemTagIndex = result.Count;
                        isBeforeBranchTag = false;
                    }

                    result.Add(new CornerPointItem { Position = currentPoint });
                }
            }
            while (point != branch.SecondPoint);

            // Drops the starting entry, which only served as the reference for the first distance
            // and line checks.
            result.RemoveAt(0);

            // When the final corner lies within 1 of SecondPoint it is removed, so the rebuilt
            // path holds only the corners between the two end points.
            if (result.Count > 0
                && result.Last().Position.IsNearby(branch.SecondPoint.ConnectToPosition, 1))
            {
                // The path is finished on position near where the path shoul finish.
                result.RemoveAt(result.Count - 1);
            }

            return result;
        }

        /// <summary>
        /// Collects junction points among the changed items with their current positions; a point
        /// listed twice keeps one entry because the indexer overwrites.
        /// </summary>
        private Dictionary<ConnectionPointDocumentItem, Point> GetJunctionNewPositions(
            DrawingToolResult result)
        {
            var junctions = new Dictionary<ConnectionPointDocumentItem, Point>();

            foreach (var junction in result.ChangedItems
                .OfType<ConnectionPointDocumentItem>()
                .Where(r => r.IsJunction))
            {
                junctions[junction] = junction.Position;
            }

            return junctions;
        }

        /// <summary>
        /// Groups changed visual connection items by BranchItem so each branch is rebuilt once. The
        /// group members only identify the branch, and every path is walked with the editing item
        /// as the tag.
        /// </summary>
        private Dictionary<ConnectionDocumentItem, CornerPointItem[]> GetBranchesDrawingToolPath(
            DrawingToolResult result)
        {
            var dictionary = new Dictionary<ConnectionDocumentItem, CornerPointItem[]>();

            foreach (var pair in result.ChangedItems
                .OfType<ConnectionDocumentItemBase>()
                .Where(l => l.ConnectionItemType == ConnectionDrawingItemTypes.Visual)
                .GroupBy(l => l.BranchItem))
            {
                var lineItem = pair.Key;
                var newPath = this.GetBranchPathClearingNearbyPoints(lineItem, (ConnectionDocumentItem)this.EditingItem);
                dictionary[pair.Key] = newPath.ToArray();
            }


            return dictionary;
        }

        private void EditorCommandsDragPointsOnly(CommandBuilder builder,
            Dictionary<ConnectionDocumentItem, CornerPointItem[]> items)
        {
            foreach (var item in items)
            {
                // Endpoints and line style are kept as they are; only the corner list comes from
                // the computed path.
                builder.RebuildConnectionVisualPath(item.Key, item.Key.FirstPoint, item.Key.SecondPoint,
                    item.Value, item.Key.LineStyle);
            }
        }

        private void UpdateContext(Point cursorLocationInWindow)
        {
            // While a tool exists, hit tests keep only connection items; with no tool every item
            // passes.
            var hitTestResults = this.HitTests(cursorLocationInWindow,
                i => this.DrawingTool == null || i is ConnectionDocumentItem);
            this.DrawingToolContext.UpdateContexts(hitTestResults);
        }
    }
}
