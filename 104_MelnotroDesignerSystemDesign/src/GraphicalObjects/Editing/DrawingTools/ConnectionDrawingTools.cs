/*
 * Two interactive tools edit connections on a drawing page. The group-drag tool re-snaps a
 * connection group's module-entry points and shifts the group's other points by the same offset.
 * The branch-create tool draws a branch line from a host item and routes it through a path-finder
 * behaviour. Both check results through an imported collision service. The branch tool needs
 * InitBehaviors before any other call, because that is where its behaviours and contexts are
 * fetched. Its StartToolInternal then creates the line, after which MovePoint, ApplyPoint and
 * CancelPoint drive it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.DrawingTools;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools.Contexts;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Validation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using System.ComponentModel.Composition;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    /// <summary>
    /// Drags a whole connection group. The group's points are split once in SetGroup, and that
    /// split is reused on every move, so SetGroup must come before the tool is started or moved.
    /// </summary>
    public class ConnectionGroupDragDrawingTool : DrawingTool<ConnectionGroupDrawingDocumentItem>
    {
        [Import]
        private ICollisionService collisionService;

        public ConnectionGroupDragDrawingTool(DrawingDocumentPage page, DrawingToolContext context) : base(page, context)
        {
        }

        public ConnectionPointDocumentItem[] EntriesPoints { get; private set; }
        public ConnectionPointDocumentItem[] OtherPoints { get; private set; }
        public ConnectionDocumentItem[] EditSegments { get; set; }

        public void SetGroup(ConnectionGroupDrawingDocumentItem group)
        {
            Item = group;
            var entries = group.GetModuleEntries().ToArray();
            // Entry points are the group's connection points pinned, by reference, to one of the
            // group's module entries. Every remaining connection point, plus the segment points,
            // ends up in OtherPoints, with Union removing duplicates.
            EntriesPoints =
                group.ConnectionPoints
                    .Where(p => entries.Any(h => ReferenceEquals(h, p.PinItem))).ToArray();
            OtherPoints = group.GetSegmentPoints().Union(Item.ConnectionPoints.Where(p => !EntriesPoints.Contains(p))).ToArray();
            EditSegments = Item.GetSegments().ToArray();
        }

        public bool ApplyPoint()
        {
            return IsValid();
        }

        /// <summary>
        /// Returns false for every item, so this tool hit-tests nothing while dragging.
        /// </summary>
        public bool CanBeHitTest(DrawingDocumentItem item)
        {
            return false;
        }

        public void MovePoint()
        {
            if (!IsStarted)
            {
                return;
            }

            // The offset is overwritten for each entry point, so the shift applied to OtherPoints
            // is the one from the last entry point. With no entry points it stays Vectors.Empty.
            var diffrence = Vectors.Empty;
            foreach (var point in EntriesPoints)
            {
                var module = point.PinItem as ModuleEntryDocumentItem;
                // Each entry point follows its module entry's observable point for the point's
                // ConnectToPosition, snapped to the grid. For example, moving an entry from
                // (10,10) to a snapped (20,10) gives an offset of (10,0).
                var nearest = SnapToGrid(module.GetObservablePoint(point.ConnectToPosition).Value);
                diffrence = nearest - point.Position;
                point.Position = nearest;
            }

            foreach (var point in OtherPoints)
            {
                point.Position += diffrence;
            }

            UpdateLinkedProperty();
            collisionService.InvalidateCollisions();
        }

        /// <summary>
        /// Refreshes linked-property children of the group and of each entry point, then redraws
        /// the group, so that labels follow the moved points.
        /// </summary>
        private void UpdateLinkedProperty()
        {
            this.InvalidateChildren<LinkedPropertyDocumentItem>(Item);
            foreach (var point in EntriesPoints)
            {
                this.InvalidateChildren<LinkedPropertyDocumentItem>(point);
            }

            Item.InvalidateVisual();
        }

        protected override void ReleaseToolInternal()
        {
            collisionService.InvalidateCollisions();
            UpdateLinkedProperty();
        }

        /// <summary>
        /// Saves every point that MovePoint can change before the drag begins.
        /// </summary>
        protected override bool StartToolInternal()
        {
            foreach (var point in EntriesPoints)
            {
                DrawingToolsBuilder.SaveItem(point);
            }
            foreach (var point in OtherPoints)
            {
                DrawingToolsBuilder.SaveItem(point);
            }
            return true;
        }

        public override bool IsValid()
        {
            return !HasCollisions();
        }

        /// <summary>
        /// Flags each edited segment whose collision check fails, so the errors become visible.
        /// Unlike HasCollisions, it does not check the group item itself.
        /// </summary>
        public void Validate()
        {
            foreach (var connectionDocumentItem in EditSegments)
            {
                connectionDocumentItem.IsError = collisionService.HasCollisions(connectionDocumentItem, true);
            }
        }

        public bool HasCollisions()
        {
            return collisionService.HasCollisions(Item, false) || EditSegments.Any(segment => collisionService.HasCollisions(segment, true));
        }

    }

    /// <summary>
    /// Draws a new branch connection. Before start, EditPoint is a placeholder used only for
    /// hovering. StartToolInternal replaces it with the real free end of the created line.
    /// </summary>
    public class ConnectionBranchCreateDrawingTool : DrawingTool<ConnectionDocumentItem>
    {
        [Import]
        private ICollisionService collisionService;

        private HightlightSnapPointBehavior hightlightSnapPointBehavior;

        private ItemHostDrawingToolContext hostContext;

        private HostMouseOverBehaviour hostMouseOverBehaviour;

        private MouseDrawingToolContext mouseContext;

        private PathFinderBehaviour pathFinder;

        private TSdConnectionType connectionType;

        public ConnectionBranchCreateDrawingTool(DrawingDocumentPage page, DrawingToolContext context) : base(page, context)
        {
            EditPoint = new ConnectionPointDocumentItem(0, ConnectionDrawingItemTypes.Branch) { IsCreating = true };
        }

        public ConnectionDocumentItem Branch => Item;

        /// <summary>
        /// The route the path finder currently holds, read fresh on each access.
        /// </summary>
        public CornerPointItem[] CreatedPath => pathFinder.GetPath(false, CollectionHelper.Empty<CornerPointItem>());

        private ConnectionPointDocumentItem EditPoint { get; set; }

        public bool ApplyPoint()
        {
            // When the mouse is over several items, the click is refused unless those items are a
            // point joining two visual lines.
            if (mouseContext.IsInsidePage && mouseContext.ItemsOver.Length > 1 && !GraphicConnectionHelper.IsPointConnectTwoVisualLines(mouseContext.ItemsOver))
            {
                return false;
            }

            // A click on empty page area adds an intermediate stop point and returns false, so
            // drawing continues. Any other click, including one outside the page, tries to finish
            // on the host under the mouse.
            if (mouseContext.IsInsidePage && mouseContext.TopItemOver == null)
            {
                AddTarget();
                return false;
            }
            else
            {
                MovePoint();
                if (!CanConnectToHost())
                {
                    return false;
                }
            }

            // Pins the free end to the host. The host may be null when the click is outside the
            // page and CanConnectToHost passes.
            EditPoint.PinItem = hostContext.Host;
            return true;
        }

        public bool CanBeHitTest(DrawingDocumentItem item)
        {
            // Only drag-drop hosts can be hit. Once the line exists, it excludes the branch
            // itself, its children, other branch connections and its own two end points, so the
            // free end cannot snap onto its own line.
            if (item.GetBehaviours().OfType<IDragDropHost>().Any())
            {
                if (Item != null)
                {
                    if (item.Parent != Item && item != Item && !(item is ConnectionDocumentItem && ((ConnectionDocumentItem) item).IsBranch) && item != Item.FirstPoint &&
                        item != Item.SecondPoint)
                    {
                        return true;
                    }
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Ends drawing with the end left where it is. Over empty page the end gets no host. Its
        /// direction is cleared if it is pinned to a line; otherwise it faces opposite the path's
        /// last direction. Outside the page it returns false.
        /// </summary>
        public bool CancelPoint()
        {
            if (!IsValid())
            {
                return false;
            }

            if (mouseContext.IsInsidePage && mouseContext.TopItemOver == null)
            {
                if (EditPoint.PinItem is ConnectionDocumentItem)
                {
                    EditPoint.Direction = Vectors.Empty;
                }
                else
                {
                    var pathCreator = pathFinder.PathCreator;
                    EditPoint.Direction = pathCreator == null ? Vectors.Empty : -pathCreator.LastDirection;
                }
                return true;
            }

            if (mouseContext.IsInsidePage)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Chooses the host from the items under the mouse. A single item wins. A junction of two
        /// visual lines resolves to its connection point. Any other overlap yields null, meaning no
        /// host.
        /// </summary>
        public DrawingDocumentItem HostHitTestSelector(IEnumerable<DrawingDocumentItem> hitTestItems)
        {
            var items = hitTestItems.ToArray();
            if (items.Length == 1)
            {
                return items[0];
            }

            if (GraphicConnectionHelper.IsPointConnectTwoVisualLines(items))
            {
                return items.OfType<ConnectionPointDocumentItem>().Single();
            }

            return null;
        }

        public void InitBehaviors()
        {
            hostMouseOverBehaviour = RegisterBehaviour<HostMouseOverBehaviour>(Context);
            if (Context.Has<DocumentEditingDrawingToolContext>())
            {
                hightlightSnapPointBehavior = RegisterBehaviour<HightlightSnapPointBehavior>(Context, Page);
            }

            pathFinder = RegisterBehaviour<PathFinderBehaviour>(Context, Page);
            mouseContext = Context.Get<MouseDrawingToolContext>();
            hostContext = Context.Get<ItemHostDrawingToolContext>();
            hostContext.SetHostSelector(HostHitTestSelector);
        }

        /// <summary>
        /// Tests the classes of the branch's two pins, so Item must already exist.
        /// </summary>
        public bool IsPinPairOfType<T, T1>()
        {
            return IsPinPairOfType<T, T1>(Item.FirstPoint.PinItem, Item.SecondPoint.PinItem);
        }

        public bool IsPinPairOfType<T>()
        {
            return IsPinPairOfType<T>(Item.FirstPoint.PinItem, Item.SecondPoint.PinItem);
        }

        public bool IsPinPairOfType<T, T1>(DrawingDocumentItem pin1, DrawingDocumentItem pin2)
        {
            // True when the pins are one of each type, in either order.
            return pin1 is T && pin2 is T1 || pin1 is T1 && pin2 is T;
        }

        public bool IsPinPairOfType<T>(DrawingDocumentItem pin1, DrawingDocumentItem pin2)
        {
            // True only when exactly one pin is of type T and the other pin is null.
            return (pin1 is T && pin2 == null) || (pin1 == null && pin2 is T);
        }

        public override bool IsValid()
        {
            // Routing is acceptable when there is no path finder, fewer than two targets, or a
            // path that avoids obstacles. Then the end must be on a valid host or, once started,
            // over bare page, and there must be no collisions.
            if (pathFinder == null || pathFinder.PathCreator.Targets.Count<2 || pathFinder.HasPath && !pathFinder.HasPathThroughObstacles)
            {
                if ((hostContext?.ValidHost ?? false) || IsStarted && ((hostContext?.Host == null) && mouseContext.IsInsidePage && mouseContext.TopItemOver == null))
                {
                    return !HasCollisions();
                }
            }

            return false;
        }

        public void MovePoint()
        {
            // Before start, only the host under the mouse and the snap highlight are updated.
            // After start, the end point and the routed path are updated as well.
            hostMouseOverBehaviour.HostHitTest(EditPoint);
            hostContext.SetPositionLookFrom(mouseContext.Position);
            if (!IsStarted)
            {
                hostContext.SetDirectionLookFrom(mouseContext.Position);
                if (hostContext.ValidHost && CanConnectToHost())
                {
                    hightlightSnapPointBehavior?.HighlightSnapPoint();
                }
                else
                {
                    hightlightSnapPointBehavior?.Release();
                }
                return;
            }
            // Once drawing, the host's connect direction is judged from the path finder's
            // look-from point instead of the mouse.
            hostContext.SetDirectionLookFrom(pathFinder.LookFrom);
            if (hostContext.ValidHost)
            {
                EditPoint.Position = hostContext.HostConnectPosition.Value;
                EditPoint.Direction = hostContext.HostConnectDirection;
            }
            else
            {
                EditPoint.Position = mouseContext.Position;
                EditPoint.Direction = Vectors.Empty;
            }

            // Obstacles are ignored while the mouse covers an ambiguous overlap. A start or end
            // that sits on a connection point is not treated as an obstacle to itself.
            pathFinder.IgnoreObstacles = !IsHitTestValid();
            pathFinder.IgnoreStartPointObstacle = Item.FirstPoint.PinItem is ConnectionPointDocumentItem;
            pathFinder.IgnoreEndPointObstacle = hostContext.Host is ConnectionPointDocumentItem;
            pathFinder.MoveLastStopPoint(EditPoint.ConnectToPosition, Vectors.Empty);
            pathFinder.ApplyPathPoints(Item);

            Item.IsError = !IsValid();

            if (!Item.IsError && hostContext.ValidHost && CanConnectToHost())
            {
                hightlightSnapPointBehavior?.HighlightSnapPoint();
            }
            else
            {
                hightlightSnapPointBehavior?.Release();
            }
        }

        private bool CanConnectToHost()
        {
            var host = hostContext.Host;
            // Any host that is not a connection line or connection point, including null, is
            // accepted.
            if (!(host is ConnectionDocumentItem || host is ConnectionPointDocumentItem))
            {
                return true;
            }

            // A connection host must allow branches and have the same connection type as the
            // branch being drawn.
            var connectToType = (host as ConnectionDocumentItem)?.ConnectionType ?? ((ConnectionPointDocumentItem) host).ConnectionType;
            if (!connectToType.ConnectionTypesAllowBranches())
            {
                return false;
            }

            return connectToType == connectionType;
        }

        /// <summary>
        /// Also types the placeholder EditPoint, so hover checks can use it before the line exists.
        /// </summary>
        public void SetConnectionType(TSdConnectionType type)
        {
            connectionType = type;
            EditPoint.ConnectionType = connectionType;
        }

        protected override bool StartToolInternal()
        {
            // Starting requires a valid, type-compatible host under the mouse.
            if (!hostContext.ValidHost || !CanConnectToHost())
            {
                return false;
            }

            var estimatedPosition = hostContext.HostConnectPosition.Value;
            var estimatedDirection = hostContext.HostConnectDirection;

            var firstPoint = DrawingToolsBuilder.CreateConnectionPoint(estimatedPosition, estimatedDirection, hostContext.Host, ConnectionDrawingItemTypes.Branch, null, connectionType);
            // The second point starts at the same place as the first, unpinned and with no
            // direction. It becomes the end that follows the mouse.
            var secondPoint = DrawingToolsBuilder.CreateConnectionPoint(estimatedPosition, Vectors.Empty, null, ConnectionDrawingItemTypes.Branch, null, connectionType);

            Item = DrawingToolsBuilder.CreateConnectionLine(firstPoint, secondPoint, ConnectionDrawingItemTypes.Branch, null);
            EditPoint = secondPoint;

            hostMouseOverBehaviour.HostConnect(firstPoint);

            // The path begins at the host in the host's connect direction, with one stop point
            // that MovePoint later moves.
            pathFinder.StartNewPath(firstPoint.ConnectToPosition, estimatedDirection);
            pathFinder.AddStopPoint(secondPoint.ConnectToPosition, Vectors.Empty);

            // Keeps the new line's own segments and the moving end from counting as obstacles to
            // its route.
            pathFinder.SetEditingItemToIgnoreObstacles(Item.GetSegments(), EditPoint);
            return true;
        }

        private void AddTarget()
        {
            pathFinder.AddStopPoint(mouseContext.Position, Vectors.Empty);
        }

        private bool HasCollisions()
        {
            return collisionService.HasCollisions(Item, false) || collisionService.HasCollisions(EditPoint, true);
        }

        /// <summary>
        /// Valid when at most one item is under the mouse, or the items are a junction of two
        /// visual lines.
        /// </summary>
        private bool IsHitTestValid()
        {
            return mouseContext.ItemsOver.Length <= 1 || GraphicConnectionHelper.IsPointConnectTwoVisualLines(mouseContext.ItemsOver);
        }
    }
}
