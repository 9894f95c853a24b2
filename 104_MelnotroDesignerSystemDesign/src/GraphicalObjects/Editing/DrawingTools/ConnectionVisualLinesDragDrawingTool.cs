/*
 * Drags a run of connected items that lie along one direction (horizontal or vertical) sideways as
 * a unit, following the mouse on the cross axis. StartToolInternal collects the items in that run,
 * the lines that hang off its points, and the points that may move. It saves all of them so they
 * can be restored or compared. Where the run ends at a fixed end point, it inserts a new point and
 * a bridging line so the end stays put. MovePoint then repositions the points on each mouse
 * update, re-checks collisions and marks the run as an error when it collides; InitBehaviors and
 * StartTool must both run before MovePoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    using Implementation.Connection;
    using Melnotro.Designer.SystemDesign.Implementation.Extensions;
    using Implementation.Page;
    using Implementation;
    using Interfaces.Graphics;
    using RT_SystemDesign.ECO;
    using System.ComponentModel.Composition;
    using System.Windows;
using ICollisionService = Melnotro.Designer.SystemDesign.Interfaces.Graphics.ICollisionService;

    public class ConnectionVisualLinesDragDrawingTool : DrawingTool<ConnectionDocumentItem>
    {
        /// <summary>
        /// Composed through MEF; IsValid and MovePoint use it to test lines for collisions.
        /// </summary>
        [Import]
        private ICollisionService collisionService;

        /// <summary>
        /// Mixed points and lines collinear with the dragged connection, fixed once at start.
        /// </summary>
        private DrawingDocumentItem[] itemsInOneDirection;

        /// <summary>
        /// Lines attached to the run's points but not part of the run; bridging lines created at
        /// start are appended here so they are collision-checked too.
        /// </summary>
        private List<ConnectionDocumentItem> itemsInPerpendicularDirection;

        private MouseDrawingToolContext mouseContext;

        /// <summary>
        /// Points whose cross-axis coordinate follows the mouse: the run's movable points plus any
        /// inserted bridge points.
        /// </summary>
        private List<ConnectionPointDocumentItem> movingPoints;

        /// <summary>
        /// Taken from the dragged connection at construction; its LinkedPropertyDocumentItem
        /// children are repainted when the drag changes something and on release.
        /// </summary>
        private ConnectionGroupDrawingDocumentItem connectionGroup;

        public ConnectionVisualLinesDragDrawingTool(DrawingDocumentPage page,
            DrawingToolContext context, ConnectionDocumentItem draggedConnection)
            : base(page, context)
        {
            Item = draggedConnection;
            connectionGroup = draggedConnection.ConnectionGroup;
        }

        /// <summary>
        /// True only when nothing collides and at least one point differs from its saved state or a
        /// new line has nonzero length.
        /// </summary>
        public bool ApplyPoint()
        {
            return IsValid() && !IsNothingChanged();
        }

        /// <summary>
        /// Must run before MovePoint; Context.Get throws if MouseDrawingToolContext was never
        /// registered.
        /// </summary>
        public void InitBehaviors()
        {
            mouseContext = Context.Get<MouseDrawingToolContext>();
        }

        /// <summary>
        /// Every line in both sets must be free of collisions; a single hit makes the whole drag
        /// invalid.
        /// </summary>
        public override bool IsValid()
        {
            return itemsInOneDirection.All(line => !collisionService.HasCollisions(line, false)) &&
                   itemsInPerpendicularDirection.All(line => !collisionService.HasCollisions(line, false));
        }

        public bool MovePoint()
        {
            Point point = mouseContext.Position;
            // A horizontal run moves vertically: the points keep X and take the mouse Y. With a
            // point at (10,20) and the mouse at (35,50), the point becomes (10,50); for a vertical
            // run it would become (35,20).
            if (Item.IsLineHorizontal)
            {
                foreach (ConnectionPointDocumentItem movingPoint in movingPoints)
                {
                    movingPoint.Position = new Point(movingPoint.Position.X, point.Y);
                }
            }
            else
            {
                foreach (ConnectionPointDocumentItem movingPoint in movingPoints)
                {
                    movingPoint.Position = new Point(point.X, movingPoint.Position.Y);
                }
            }

            // Point moves can change a line's orientation, so every affected line recomputes its
            // direction before the collision check.
            foreach (var connectionLine in itemsInOneDirection.OfType<ConnectionDocumentItem>())
            {
                connectionLine.InvalidateDirection();
            }

            foreach (var connectionLine in itemsInPerpendicularDirection.OfType<ConnectionDocumentItem>())
            {
                connectionLine.InvalidateDirection();
            }

            // Invalidated before IsValid so the check runs against the moved geometry.
            collisionService.InvalidateCollisions();

            bool valid = IsValid();
            // Only lines in the run are flagged; perpendicular lines never get IsError set here.
            foreach (var connectionLine in itemsInOneDirection.OfType<ConnectionDocumentItem>())
            {
                connectionLine.IsError = !valid;
            }
            if (!IsNothingChanged())
            {
                UpdateLinkedProperty();
            }
            return true;
        }

        private void UpdateLinkedProperty()
        {
            InvalidateChildren<LinkedPropertyDocumentItem>(connectionGroup);
        }

        protected override bool StartToolInternal()
        {
            // Points and lines come back together; the OfType filters below split them.
            itemsInOneDirection = GraphicConnectionHelper.GetConnectionItemsInOneDirection(Item).ToArray();

            // For each point in the run, its lines that are not themselves in the run; Distinct
            // drops a line reached from two run points.
            itemsInPerpendicularDirection = itemsInOneDirection
                .OfType<ConnectionPointDocumentItem>()
                .SelectMany(c => c.ConnectedLines.Where(line => itemsInOneDirection.All(lineod => lineod != line)))
                .Distinct()
                .ToList();

            // Open or closed ends stay where they are; only the remaining points follow the mouse.
            movingPoints =
                itemsInOneDirection.OfType<ConnectionPointDocumentItem>().Where(CanPointBeMoved).ToList();

            // Saves state for every point and line in both sets, so CancelTool can restore them
            // and IsNothingChanged can compare. This happens before bridges are built, so the new
            // items show up as NewItems rather than as saved ones.
            foreach (ConnectionPointDocumentItem lineInOneDirection in itemsInOneDirection.OfType<ConnectionPointDocumentItem>())
            {
                DrawingToolsBuilder.SaveItem(lineInOneDirection);
            }

            foreach (ConnectionDocumentItem lineInOneDirection in itemsInOneDirection.OfType<ConnectionDocumentItem>())
            {
                DrawingToolsBuilder.SaveItem(lineInOneDirection);
            }

            foreach (ConnectionPointDocumentItem lineInPerpendicularDirection in itemsInPerpendicularDirection.OfType<ConnectionPointDocumentItem>())
            {
                DrawingToolsBuilder.SaveItem(lineInPerpendicularDirection);
            }

            foreach (ConnectionDocumentItem lineInPerpendicularDirection in itemsInPerpendicularDirection.OfType<ConnectionDocumentItem>())
            {
                DrawingToolsBuilder.SaveItem(lineInPerpendicularDirection);
            }

            // For each fixed end, find its one line leading into the run; Single throws if none or
            // several match. A new point is made at the end's ConnectToPosition, and a visual line
            // is drawn from it to the fixed end. The found line is re-pointed to the new point, so
            // the new point moves while the end stays and the bridge becomes perpendicular.
            foreach (var connectionPoint in itemsInOneDirection.OfType<ConnectionPointDocumentItem>())
            {
                if (!CanPointBeMoved(connectionPoint))
                {
                    var connectionLine = connectionPoint.ConnectedLines
                        .Single(line => line.ConnectionPoints
                        .Any(point => point == connectionPoint &&
                            (movingPoints.Any(i => GraphicConnectionHelper.OtherPoint(line, point) == i) ||
                             itemsInOneDirection.Any(i => GraphicConnectionHelper.OtherPoint(line, point) == i))));

                    var connectionPointNew = DrawingToolsBuilder.CreateConnectionPoint(connectionPoint.ConnectToPosition, Vectors.Empty,
                        null, ConnectionDrawingItemTypes.Visual, connectionLine.BranchItem, TSdConnectionType.Line);

                    var connectedLine = DrawingToolsBuilder.CreateConnectionLine(connectionPointNew, connectionPoint, ConnectionDrawingItemTypes.Visual, connectionLine.BranchItem);

                    itemsInPerpendicularDirection.Add(connectedLine);

                    if (connectionLine.FirstPoint == connectionPoint)
                    {
                        connectionLine.FirstPoint = connectionPointNew;
                    }
                    else
                    {
                        connectionLine.SecondPoint = connectionPointNew;
                    }

                    // Added after movingPoints was built, so the bridge point moves with the run.
                    movingPoints.Add(connectionPointNew);
                }
            }
            // The tool always reports a successful start.
            return true;
        }

        private bool CanPointBeMoved(ConnectionPointDocumentItem connectionPoint)
        {
            return !connectionPoint.IsOpenEnd && !connectionPoint.IsClosedEnd;
        }

        /// <summary>
        /// Unchanged means every new line has collapsed to zero length and every saved point equals
        /// its saved state. For example, after dragging away and back, the bridges are zero length
        /// and the points match, so this returns true. Saved lines are not compared.
        /// </summary>
        private bool IsNothingChanged()
        {
            DrawingToolResult res = GetResult();
            if (!res.NewItems.OfType<ConnectionDocumentItem>().All(line => line.IsLineZero))
            {
                return false;
            }
            foreach (ConnectionPointDocumentItem point in res.ChangedItems.OfType<ConnectionPointDocumentItem>())
            {
                if (!DrawingToolsBuilder.GetSavedState(point).EqualsWith(point))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Repaints linked properties once more, whether or not the drag was applied.
        /// </summary>
        protected override void ReleaseToolInternal()
        {
            UpdateLinkedProperty();
        }
    }
}
