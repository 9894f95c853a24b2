/*
 * Reshapes or moves an existing region while a control point or the whole item is dragged. A drag
 * that starts without a control point snapshots every segment as a SegmentState, and mouse moves
 * shift the whole region. With a control point, SetupEditors picks a vertex or edge editor from
 * the segments around it, and each move passes the snapped point to that editor. On the first
 * move, Ctrl either breaks the edge under the cursor into a vertex or deletes the dragged vertex;
 * Shift+Space cycles the editor type and Delete removes a vertex. When the edit ends, the recorded
 * changes are executed together as one MultiCommand.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.EdgeEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.SegmentCreators;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region.VertexEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Widgets;
using Melnotro.Designer.SystemDesign.Services.PolygonRendering;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Region
{
    [Export(typeof (IDrawingItemEditor))]
    public class RegionDrawingItemEditor : RegionDrawingItemEditorBase
    {
        /// <summary>
        /// Mode counts for the Shift+Space cycles; they match the cases in
        /// CreateVertexEditorByIndex and CreateEdgeEditorByIndex.
        /// </summary>
        private const int VertexEditorsCount = 3;
        private const int EdgeEditorsCount = 3;

        /// <summary>
        /// Offset from the target segment to the segment after the dragged edge's far end.
        /// </summary>
        private const int NextSegmentIndexShift = 2;

        /// <summary>
        /// Not reset in OnBeginEdit, so the chosen editor type carries over to later drags on this
        /// instance.
        /// </summary>
        private int currentVertexEditingMode;
        private int currentEdgeEditingMode;

        private IVertexEditor currentVertexEditor;
        private IEdgeEditor currentEdgeEditor;
        /// <summary>
        /// Set only when Ctrl breaks an edge; kept so its changes are committed along with those of
        /// the editor that then drags the result.
        /// </summary>
        private IEdgeEditor breakingEdgeEditor;

        /// <summary>
        /// Segments around the dragged point. For a vertex, secondSegment is null; for an edge,
        /// target and second are its ends, previous comes before the target and next comes after
        /// second.
        /// </summary>
        private DrawingPolySegment previousSegment;
        private DrawingPolySegment targetSegment;
        private DrawingPolySegment nextSegment;
        private DrawingPolySegment secondSegment;

        private int segmentIndex;

        /// <summary>
        /// Cursor point of the previous whole-region move; null until the first move, which only
        /// records it.
        /// </summary>
        private Point? lastCursorPoint;
        /// <summary>
        /// Non-null only during a whole-region drag, holding one saved state per segment.
        /// </summary>
        private SegmentState[] movableSegments;

        /// <summary>
        /// Set after the first handled move; Ctrl break and Ctrl delete act only before it.
        /// </summary>
        private bool firstMouseMoveDone;

        [Import]
        private IPolygonRenderingService polygonRenderingService;

        private bool IsVertexEditorCreated
        {
            get { return currentVertexEditor != null; }
        }

        private bool IsEdgeEditorCreated
        {
            get { return currentEdgeEditor != null; }
        }

        [Import]
        private IVertexEditorsFactory VertexEditorsFactory { get; set; }

        [Import]
        private IEdgeEditorsFactory EdgeEditorsFactory { get; set; }

        [Import]
        private IRegionControlPointIndexer ControlPointIndexer { get; set; }

        public override bool CanEdit(DrawingDocumentEditingData data)
        {
            // Handles region items while a control point or the whole object is dragged.
            return base.CanEdit(data) && data.HasItemType(DrawingDocumentItemType.Region) && (data.EditingMode == DrawingItemEditingMode.ControlPointDrag || data.EditingMode == DrawingItemEditingMode.ObjectDrag);
        }

        public override void OnBeginEdit(DrawingDocumentEditingData data)
        {
            base.OnBeginEdit(data);

            lastCursorPoint = null;
            firstMouseMoveDone = false;
            breakingEdgeEditor = null;

            int? currentControlPointIndex = ItemEditingData.MouseDraggingControlPointIndex;

            // No control point means the whole region is dragged, so no editor is made and all
            // segments are snapshotted.
            if (!currentControlPointIndex.HasValue)
            {
                currentVertexEditor = null;
                currentEdgeEditor = null;
                targetSegment = null;

                movableSegments = Model.Segments.Select(s => new SegmentState(s)).ToArray();
                return;
            }

            movableSegments = null;
            SetupEditors(currentControlPointIndex.Value);
        }

        private void SetupEditors(int controlPointIndex)
        {
            movableSegments = null;
            currentVertexEditor = null;
            currentEdgeEditor = null;

            segmentIndex = ControlPointIndexer.GetSegmentIndex(Model, controlPointIndex);

            previousSegment = Model.GetPreviousSegmentForIndex(segmentIndex);
            targetSegment = Model.GetSegmentByIndex(segmentIndex);
            nextSegment = Model.GetNextSegmentForIndex(segmentIndex);

            // If the index is neither a vertex point nor an edge point, both editors stay null
            // while targetSegment is set, so mouse moves only refresh the model.
            if (ControlPointIndexer.IsVertexControlPoint(controlPointIndex, Model))
            {
                currentVertexEditor = CreateVertexEditorByIndex(currentVertexEditingMode);
                secondSegment = null;
            }
            else if (ControlPointIndexer.IsEdgeControlPoint(controlPointIndex, Model))
            {
                secondSegment = nextSegment;
                // For an edge, the old next segment becomes the far end and next moves one
                // further, wrapping; with 5 nodes and segmentIndex 4 it becomes index (4+2)%5 = 1.
                nextSegment = nextSegment = Model.GetSegmentByIndex((segmentIndex + NextSegmentIndexShift) % Model.NodesCount);

                currentEdgeEditor = CreateEdgeEditorByIndex(currentEdgeEditingMode);
            }
        }

        public override bool OnLeftMouseButtonDown(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly, null);

            // A press off the current page or off any item cancels the edit; the event is reported
            // handled either way.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult) || hitTestResult.DrawingItem == null)
            {
                OnEndEdit(true);
                return true;
            }
            
            return true;
        }

        public override bool OnLeftMouseButtonUp(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly, null);

            // Releasing off the current page cancels; releasing anywhere else commits.
            if (!IsCurrentPageSpec.IsSatisfiedBy(hitTestResult))
            {
                OnEndEdit(true);
                return true;
            }
            
            OnEndEdit(false);
            return true;
        }

        public override bool OnMouseMove(Point cursorLocationInWindow)
        {
            DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly, null);

            // Moves over a page other than the edited item's page are ignored.
            if (hitTestResult.Page == null || 
                hitTestResult.Page != EditingItemRenderer.DrawingItem.Page)
            {
                return false;
            }


            DrawingSnapPrimitive  snapPoint = GetSnapPoint(hitTestResult);
            Point contentPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint, hitTestResult.Page.SheetProperties);

            // Ctrl tries an edge break first, then a vertex deletion; each acts only before the
            // first move, and either one ends the handling of this move.
            if (CtrlPressed)
            {
                if (TryBreakEdgeByCtrlClick(contentPoint))
                {
                    return true;
                }

                if (TryDeleteVertexOnCtrlMouseMove())
                {
                    return true;
                }
            }

            if (movableSegments != null)
            {
                // The first move only records the cursor; later moves shift by the difference,
                // e.g. from (10,10) to (13,8) the region moves by (3,-2).
                if (!lastCursorPoint.HasValue)
                {
                    lastCursorPoint = contentPoint;
                    return true;
                }

                MoveItem(contentPoint - lastCursorPoint.Value);

                lastCursorPoint = contentPoint;
            }

            // A whole-region drag has no target segment, so it stops here.
            if (targetSegment == null)
            {
                return true;
            }

            Model.SubscribeOnSegments(targetSegment, secondSegment);

            if (IsVertexEditorCreated)
            {
                currentVertexEditor.EditSegments(contentPoint);
            }
            else if (IsEdgeEditorCreated)
            {
                currentEdgeEditor.EditSegments(contentPoint);
            }

            Model.NotifySegmentsChanged();

            firstMouseMoveDone = true;
            return true;
        }

        private bool TryDeleteVertexOnCtrlMouseMove()
        {
            // Deletion needs a vertex drag, must come before any move and must leave at least
            // three nodes.
            if (firstMouseMoveDone || !IsVertexEditorCreated || targetSegment == null || Model.NodesCount <= 3)
            {
                return false;
            }
 
            DeleteVertex(targetSegment, previousSegment);
            // Cancelling ends the edit without ExecuteSegmentsChangedCommands, because the
            // deletion has already run as its own command and movableSegments is null.
            OnEndEdit(true);
            return true;
        }

        private bool TryBreakEdgeByCtrlClick(Point contentPoint)
        {
            // Only before the first move, and only when the drag did not start on a vertex.
            if (firstMouseMoveDone || IsVertexEditorCreated)
            {
                return false;
            }
            double delta;

            // Each segment's edge runs from its point to the next segment's point; lines are
            // tested with IsPointOnEdge and arcs with SegmentHelper.IsPointOnArc, both within the
            // document snapping distance, and the first hit wins.
            foreach (DrawingPolySegment segment in Model.Segments)
            {
                DrawingPolySegment nextSegment = Model.GetNextSegmentForIndex(Model.GetIndexBySegment(segment));
                delta = Model.Document.DocumentOptions.SnappingDistance;
                bool isLineHit = segment.Kind == PolySegmentKind.Line &&
                                 contentPoint.IsPointOnEdge(segment.Point, nextSegment.Point, delta);
                bool isArcHit = segment.Kind == PolySegmentKind.Arc &&
                                SegmentHelper.IsPointOnArc(segment, contentPoint, polygonRenderingService, delta);
                if (!isLineHit && !isArcHit)
                {
                    continue;
                }

                targetSegment = segment;
                
                // Read before the break edits the model.
                int targetEdgeIndex = Model.GetIndexBySegment(targetSegment);

                // A line-to-vertex editor is applied at the cursor to break the edge at that
                // point.
                breakingEdgeEditor = EdgeEditorsFactory.NewLineToVertexEdgeEditor(Model, targetSegment);
                breakingEdgeEditor.EditSegments(contentPoint);

                Model.SubscribeOnSegments(null, null);
                Model.NotifySegmentsChanged();

                // Takes the segment after the broken one, wrapping with the node count read after
                // the edit, and doubles it to get the control point index passed to SetupEditors;
                // e.g. index 5 with 6 nodes gives 0. The drag then continues with a fresh editor
                // on that point.
                targetEdgeIndex = ((targetEdgeIndex + 1)%Model.NodesCount);
                SetupEditors(targetEdgeIndex*2);

                // Ends any whole-region drag and blocks a second break in the same edit.
                movableSegments = null;
                firstMouseMoveDone = true;
                return true;
            }
            return false;
        }

        public override bool OnKeyUp(Key key, Point cursorLocationInWindow)
        {
            if (SpacePressed)
            {
                DrawingHitTestResult hitTestResult = EditingData.UI.HitTest(cursorLocationInWindow, DrawingHitTestOptions.PagesOnly, null);

                if (hitTestResult.Page == null ||
                    hitTestResult.Page != EditingItemRenderer.DrawingItem.Page)
                {
                    return base.OnKeyUp(key, cursorLocationInWindow);
                }

                DrawingSnapPrimitive  snapPoint = GetSnapPoint(hitTestResult);
                Point contentPoint = GetEditingPoint(hitTestResult.PointOnPage, snapPoint, hitTestResult.Page.SheetProperties);

                // Shift+Space cancels the active editor, advances its mode modulo three and
                // applies the new editor at the cursor; mode 2 wraps to 0, and only one of the two
                // editors is cycled.
                if (ShiftPressed)
                {
                    if (currentVertexEditor != null)
                    {
                        currentVertexEditor.Cancel();
                        currentVertexEditingMode = ++currentVertexEditingMode%VertexEditorsCount;
                        currentVertexEditor = CreateVertexEditorByIndex(currentVertexEditingMode);
                        currentVertexEditor.EditSegments(contentPoint);

                        Model.NotifySegmentsChanged();
                    }
                    else if (currentEdgeEditor != null)
                    {
                        currentEdgeEditor.Cancel();
                        currentEdgeEditingMode = ++currentEdgeEditingMode%EdgeEditorsCount;
                        currentEdgeEditor = CreateEdgeEditorByIndex(currentEdgeEditingMode);
                        currentEdgeEditor?.EditSegments(contentPoint);

                        Model.NotifySegmentsChanged();
                    }
                }
            }

            // Releasing Shift clears both flags, ending any Shift+Space combination.
            if (key == Key.LeftShift || key == Key.RightShift)
            {
                ShiftPressed = false;
                SpacePressed = false;
            }

            if (key == Key.LeftCtrl || key == Key.RightCtrl)
            {
                CtrlPressed = false;
            }

            if (key == Key.Space)
            {
                SpacePressed = false;
            }

            return base.OnKeyUp(key, cursorLocationInWindow);
        }

        public override bool OnKeyDown(Key key, Point cursorLocationInWindow)
        {
            // Delete removes the target segment while more than three nodes remain, then cancels
            // the edit because the removal has already run as its own command.
            if (key == Key.Delete && targetSegment != null && Model.NodesCount > 3)
            {
                DeleteVertex(targetSegment, previousSegment);
                OnEndEdit(true);
            }

            return base.OnKeyDown(key, cursorLocationInWindow);
        }

        /// <summary>
        /// Maps the vertex mode to a factory call in cycle order; indices outside 0 to 2 return
        /// null.
        /// </summary>
        private IVertexEditor CreateVertexEditorByIndex(int vertexEditorIndex)
        {
            switch (vertexEditorIndex)
            {
                case 0:
                    return VertexEditorsFactory.NewSimpleVertexEditor(Model, previousSegment, targetSegment, nextSegment);
                case 1:
                    return VertexEditorsFactory.NewVertexToLineEditor(Model, previousSegment, targetSegment, nextSegment);
                case 2:
                    return VertexEditorsFactory.NewVertexToArcEditor(Model, previousSegment, targetSegment, nextSegment);
            }

            return null;
        }

        private IEdgeEditor CreateEdgeEditorByIndex(int edgeEditorIndex)
        {
            switch (edgeEditorIndex)
            {
                case 0:
                    // Mode 0 picks the move editor by the target's kind: arc-move for anything
                    // other than a line, line-move otherwise.
                    if (targetSegment.Kind != PolySegmentKind.Line)
                    {
                        return EdgeEditorsFactory.NewArcMoveEditor(previousSegment, targetSegment, secondSegment, nextSegment);
                    }
                    return EdgeEditorsFactory.NewLineMoveEditor(previousSegment, targetSegment, secondSegment, nextSegment);
                case 1:
                    return EdgeEditorsFactory.NewLineToVertexEdgeEditor(Model, targetSegment);
                case 2:
                    return EdgeEditorsFactory.NewLineToArcEdgeEditor(targetSegment, secondSegment);
            }

            return null;
        }

        public override void OnEndEdit(bool cancel)
        {
            try
            {
                // A whole-region drag is recorded even when cancelled, because its moves stay on
                // the page.
                if (!cancel || movableSegments != null)
                {
                    ExecuteSegmentsChangedCommands();
                }

                EditingData.UI.Editing.HighlightedItems = null;
                // Clears the segments passed to the model during the drag and refreshes it.
                Model.SubscribeOnSegments(null, null);
                Model.NotifySegmentsChanged();
            }
            finally
            {
                base.OnEndEdit(cancel);
            }
        }
        
        private void ExecuteSegmentsChangedCommands()
        {
            // Bundles all changes so they are executed as one command.
            MultiCommand mc = new MultiCommand();

            // A whole-region drag records one ChangeSegmentCommand per segment whose state reports
            // a change.
            if (movableSegments != null)
            {
                foreach (SegmentState movableSegment in movableSegments)
                {
                     if (movableSegment.IsChanged())
                    {
                        mc.AddCommand(new ChangeSegmentCommand(Model, movableSegment));
                    }
                }
            }
            else
            {
                // Otherwise the break's changes come first, then those of the edge and vertex
                // editors; null or empty lists are skipped.
                mc.AddIfNotNullOrEmpty(breakingEdgeEditor?.GetChangedCommands(Model));
                mc.AddIfNotNullOrEmpty(currentEdgeEditor?.GetChangedCommands(Model));
                mc.AddIfNotNullOrEmpty(currentVertexEditor?.GetChangedCommands(Model));
            }

            // Nothing is executed when no change was recorded.
            if (mc.Commands.Any())
            {
                Model.Document.CommandContext.Execute(mc);
            }
        }
        
        public override bool HasSnapPointsAround(DrawingHitTestResult hitTestResult)
        {
            return GetSnapPoint(hitTestResult) != null;
        }

        /// <summary>
        /// Every step of the drag moves all vertices, and also arc centres so arcs keep their
        /// shape; the whole move is recorded as one command when the edit ends.
        /// </summary>
        public void MoveItem(Vector shift)
        {
            // Only a whole-region drag moves the item; otherwise this returns without effect.
            if (movableSegments == null)
            {
                return;
            }
 
            foreach (SegmentState state in movableSegments)
            {
                state.Segment.Point += shift;
                if (state.Segment.Kind == PolySegmentKind.Arc)
                {
                    state.Segment.Center += shift;
                }
                // Saved so that IsChanged reports the move when the edit ends.
                state.Save();
            }
            
            Model.NotifySegmentsChanged();
        }

        private void DeleteVertex(DrawingPolySegment targetVertex, DrawingPolySegment previousVertex)
        {
            // The previous segment is snapshotted before it is changed so the command can record
            // the change.
            SegmentState previousSegmentState = new SegmentState(previousVertex);
            // If the previous segment is an arc it becomes a line, and the state is saved again to
            // record that.
            if (previousVertex.Kind == PolySegmentKind.Arc)
            {
                previousVertex.Kind = PolySegmentKind.Line;
                previousSegmentState.Save();
            }

            CommitRemoveCommand(targetVertex, previousSegmentState);
        }

        private void CommitRemoveCommand(DrawingPolySegment targetVertex, SegmentState previousSegmentState)
        {
            // The change to the previous segment and the removal of the target run together as one
            // MultiCommand.
            MultiCommand mc = new MultiCommand();
            mc.AddCommand(new ChangeSegmentCommand(Model, previousSegmentState));
            mc.AddCommand(new RemoveSegmentCommand(Model, targetVertex));
            Model.Document.CommandContext.Execute(mc);
        }
    }
}
