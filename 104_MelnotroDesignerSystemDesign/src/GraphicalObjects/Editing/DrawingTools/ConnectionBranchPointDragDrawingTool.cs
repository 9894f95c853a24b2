/*
 * Lets the user drag one end point of a connection branch and reroutes the branch live through a
 * path-finding behaviour, optionally pinning the point to a host item on drop. SetEditItem chooses
 * the branch and point, and InitBehaviors registers the behaviours; only then can
 * StartToolInternal run. In drag-only mode the actual editing setup is deferred until the point
 * moves past a small threshold (via MovePointWithHost); otherwise it happens at start. Each move
 * calls Validate, which rebuilds the path and flags the branch as erroneous, and ApplyPoint
 * finalises the position, host and path. The path is split into a fixed prefix (initialPath) and a
 * rerouted tail beginning at startPoint.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.ComponentModel.Composition;

    using GraphicalObjects.Implementation;
    using GraphicalObjects.Behaviours.DrawingTools;
    using GraphicalObjects.Implementation.Connection;
    using GraphicalObjects.Helpers;
    using GraphicalObjects.Implementation.Geometry;
    using GraphicalObjects.Helpers.Shortcuts;
    using GraphicalObjects.Implementation.Metadata;
    using GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.Helpers;
    using Services.Settings;
    using Melnotro.Designer.SystemDesign.Implementation.Extensions;
    using Interfaces.Graphics;
using ICollisionService = Melnotro.Designer.SystemDesign.Interfaces.Graphics.ICollisionService;
using IAdvancedSettingsService = Melnotro.Designer.SystemDesign.Services.Settings.IAdvancedSettingsService;

    public class ConnectionBranchPointDragDrawingTool : DrawingTool<ConnectionDocumentItem>
    {
        /// <summary>
        /// When true, the point is only moved: it is not detached from its host at start, not
        /// pinned to a host on apply, and a missing host does not make the drop invalid.
        /// </summary>
        private readonly bool dragOnly;

        #region Imports

        [Import]
        ICollisionService collisionService;

        [Import]
        IAdvancedSettingsService advancedSettings;

        #endregion

        #region Behaviours

        /// <summary>
        /// These are assigned by InitBehaviors, and the two contexts are fetched again in
        /// StartToolInternal. The path-finder-dependent methods assume InitBehaviors has run.
        /// </summary>
        ItemHostDrawingToolContext hostContext;
        HostMouseOverBehaviour hostMouseOverBehaviour;
        MouseDrawingToolContext mouseContext;
        PathFinderBehaviour pathFinder;

        #endregion

        #region Fields

        /// <summary>
        /// Set by SetEditItem to the edit point's connect position and read with .Value in
        /// CheckPointMoveThreshold, so SetEditItem must run before any threshold check.
        /// </summary>
        private Point? startPositionOnGrid;
        /// <summary>
        /// Stays false until StartToolAfterMovementThreshold runs. Until then MovePoint,
        /// TrackItemPathByEditPoint and BeginMovePointWithHost return early.
        /// </summary>
        private bool isMovementTresholdPassed;

        /// <summary>
        /// startPoint is where the rerouted part of the path begins. initialPath holds the corner
        /// points before it, which are passed unchanged to the path finder.
        /// </summary>
        private ConnectionPointDocumentItem startPoint;
        private CornerPointItem[] initialPath = new CornerPointItem[0];

        /// <summary>
        /// Segments the path finder is told to ignore as obstacles while rerouting.
        /// </summary>
        private ConnectionDocumentItem[] editSegments = new ConnectionDocumentItem[0];

        private const double StartPathRebuildThreshold = 1;

        #endregion

        #region Properties

        /// <summary>
        /// Built on each read from the path finder, with initialPath prepended as the fixed prefix.
        /// </summary>
        public CornerPointItem[] CreatedPath => pathFinder.GetPath(false, initialPath);

        public ConnectionPointDocumentItem EditPoint { get; private set; }

        #endregion

        #region Constructors

        public ConnectionBranchPointDragDrawingTool(DrawingDocumentPage page, DrawingToolContext context, bool dragOnly) : base(page, context)
        {
            this.dragOnly = dragOnly;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false and changes nothing when the pointer is on the page with no top item but
        /// several items under it; otherwise it commits the move and recomputes the path.
        /// </summary>
        public bool ApplyPoint()
        {
            if (mouseContext.IsInsidePage && mouseContext.TopItemOver == null)
                if (mouseContext.ItemsOver?.Length > 1)
                    return false;
            MovePoint();

            if (!dragOnly)
            {
                // With no host to pin to, the free end is pointed opposite to the last direction
                // the path creator produced, so the branch arrives head-on.
                EditPoint.PinItem = hostContext.Host;
                if (EditPoint.PinItem == null)
                    EditPoint.Direction = -pathFinder.PathCreator.LastDirection;
            }

            TrackItemPathByEditPoint();

            return true;
        }

        /// <summary>
        /// A candidate host must carry an IDragDropHost behaviour and must not be the edited
        /// branch, one of its children or either of its end points.
        /// </summary>
        public bool CanBeHitTest(DrawingDocumentItem item) => item.GetBehaviours().Any(b => b is IDragDropHost)
                                                              && (Item == null || (item.Parent != Item && item != Item && item != Item.FirstPoint && item != Item.SecondPoint));

        protected override void CancelToolInternal()
        {
            base.CancelToolInternal();
            Item.ConnectionGroup.InvalidateVisual();
        }

        /// <summary>
        /// Read from advanced settings on each access. EditPointsCount is one more, because N
        /// segments span N + 1 points.
        /// </summary>
        int EditSegmentsCount => advancedSettings.Connection.RebuildSegmentsCount;
        private int EditPointsCount => EditSegmentsCount + 1;

        public void InitBehaviors()
        {
            hostMouseOverBehaviour = RegisterBehaviour<HostMouseOverBehaviour>(Context);
            pathFinder = RegisterBehaviour<PathFinderBehaviour>(Context, Page);
            mouseContext = Context.Get<MouseDrawingToolContext>();
            hostContext = Context.Get<ItemHostDrawingToolContext>();
        }

        /// <summary>
        /// The host condition is skipped when isDragOnly is true, but IsValidHost itself reads the
        /// dragOnly field.
        /// </summary>
        public bool IsValid(bool isDragOnly)
        {
            return IsValidDrag() && (isDragOnly || IsValidHost());
        }

        public void MovePoint()
        {
            hostMouseOverBehaviour.HostHitTest(EditPoint);
            // The host hit test still runs before the threshold is passed, so host feedback is
            // updated even before editing has begun.
            if (!IsStarted || !isMovementTresholdPassed)
                return;

            hostContext.SetDirectionLookFrom(pathFinder.LookFrom);
            hostContext.SetPositionLookFrom(pathFinder.LookFrom);

            if (hostContext.ValidHost)
            {
                // A valid host takes priority: its connect position is snapped to the grid and its
                // direction is used. The raw mouse position with an empty direction is used only
                // inside the page.
                EditPoint.Position = SnapToGrid(hostContext.HostConnectPosition.Value);
                EditPoint.Direction = hostContext.HostConnectDirection;
            }
            else if (mouseContext.IsInsidePage)
            {
                EditPoint.Position = mouseContext.Position;
                EditPoint.Direction = Vectors.Empty;
            }

            Validate();
        }

        public void MovePointWithHost()
        {
            // Requires HostConnectPosition to have a value; a null value throws here.
            var snappedToGridPosition = SnapToGrid(hostContext.HostConnectPosition.Value);
            EditPoint.Position = snappedToGridPosition;
            EditPoint.Direction = hostContext.HostConnectDirection;
            // In drag-only mode, this is what starts editing once the point has moved far enough
            // from where it started.
            CheckPointMoveThreshold(EditPoint.ConnectToPosition);

        }
        /// <summary>
        /// Gets path points by visual segments points (prev with next point and etc)
        /// </summary>
        private CornerPointItem[] GetPointsByVisualSegments(ConnectionPointDocumentItem fromPoint)
        {
            return Item.GetSegmentPoints(fromPoint)
                .Select(p => new CornerPointItem { Direction = p.Direction, Position = p.ConnectToPosition})
                .ToArray();
        }
        /// <summary>
        /// Gets path points by Path points (path point N and NEXT path point)
        /// </summary>
        private CornerPointItem[] GetPointsByBranchEditingPath(ConnectionPointDocumentItem fromPoint)
        {
            var pos = fromPoint.ConnectToPosition;

            // PathPoints is returned as stored when its first point is near fromPoint, and
            // reversed otherwise. An empty PathPoints yields an empty array.
            if (Item.PathPoints.Any() && Item.PathPoints[0].Position.IsNearby(pos))
                return Item.PathPoints;
            return Item.PathPoints.Reverse().ToArray();
        }

        private void InitStartPoint()
        {
            var otherPoint = Item.OtherPoint(EditPoint);
            var allEditPoints = Item.GetSegmentPoints(otherPoint).ToArray();
            var allSegments = Item.GetSegments(EditPoint).ToArray();
            // Only the tail near the edited end is rerouted when a positive rebuild count is set,
            // there are more points than it covers, and the other end is not itself being edited.
            if (EditSegmentsCount > 0 && allEditPoints.Length > EditPointsCount && !otherPoint.IsEditing)
            {
                // The points run from the other end. For example, with a rebuild count of 2,
                // EditPointsCount is 3; with 6 points, startPoint is index 3, and the first 3
                // points become the fixed initialPath.
                startPoint = allEditPoints[allEditPoints.Length - EditPointsCount];
                var allPathPoints = allEditPoints
                    .Select(p => new CornerPointItem { Direction = p.Direction, Position = p.ConnectToPosition})
                    .ToArray();

                initialPath = new CornerPointItem[allPathPoints.Length - EditPointsCount];
                Array.Copy(allPathPoints, initialPath, allPathPoints.Length - EditPointsCount);

                // Only the first EditSegmentsCount segments listed from the edit point are ignored
                // as obstacles.
                editSegments = new ConnectionDocumentItem[EditSegmentsCount];
                Array.Copy(allSegments, editSegments, EditSegmentsCount);
            }
            else
            {
                // Otherwise the whole branch is rerouted from its opposite end, and initialPath
                // keeps its previous value.
                startPoint = Item.OtherPoint(EditPoint);
                editSegments = allSegments;
            }
        }

        public void RebuildPath()
        {
            pathFinder.UpdateObstacles();
            // Junction starts and visual-type starts may lie inside an obstacle without blocking
            // the route, and so may an entry point at the end.
            pathFinder.IgnoreStartPointObstacle = startPoint.IsJunction || startPoint.ConnectionItemType == ConnectionDrawingItemTypes.Visual;
            pathFinder.IgnoreEndPointObstacle = EditPoint.IsEntry;
            pathFinder.MoveFirstStopPoint(startPoint.ConnectToPosition, startPoint.Direction);
            pathFinder.MoveLastStopPoint(EditPoint.ConnectToPosition, EditPoint.Direction);
            // initialPath is passed so the untouched prefix stays part of the applied path.
            pathFinder.ApplyPathPoints(Item, initialPath);
            collisionService.InvalidateCollisions();
            UpdateLinkedProperty();
        }

        /// <summary>
        /// Linked property items under both end points and the connection group are invalidated so
        /// they follow the moved branch.
        /// </summary>
        private void UpdateLinkedProperty()
        {
            if (Item == null) return;
            InvalidateChildren<LinkedPropertyDocumentItem>(Item.FirstPoint);
            InvalidateChildren<LinkedPropertyDocumentItem>(Item.SecondPoint);
            InvalidateChildren<LinkedPropertyDocumentItem>(Item.ConnectionGroup);
        }

        public void SetEditItem(ConnectionDocumentItem branch, ConnectionPointDocumentItem point)
        {
            Item = branch;
            EditPoint = point;
            startPositionOnGrid = EditPoint.ConnectToPosition;
        }

        protected override void ReleaseToolInternal()
        {
            EditPoint.IsEditing = false;
            Item.IsEditingPoints = false;
            UpdateLinkedProperty();
            Item.ConnectionGroup.InvalidateVisual();
        }

        /// <summary>
        /// Both contexts must be present, or the tool refuses to start. Item and point state are
        /// saved before any change is made to them.
        /// </summary>
        protected override bool StartToolInternal()
        {
            mouseContext = Context.Get<MouseDrawingToolContext>();
            hostContext = Context.Get<ItemHostDrawingToolContext>();
            if (mouseContext == null || hostContext == null) return false;

            DrawingToolsBuilder.SaveItem(Item);
            DrawingToolsBuilder.SaveItem(EditPoint);
            IsChanged = false;
            isMovementTresholdPassed = false;

            // Drag-only tools wait for the movement threshold; other tools begin editing at once.
            if (!dragOnly) StartToolAfterMovementThreshold();

            return true;
        }

        private void StartToolAfterMovementThreshold()
        {
            Item.IsEditingPoints = true;
            // Clearing the stored path points forces the path to be regenerated from the path
            // finder's start and stop points.
            Item.PathPoints = CollectionHelper.Empty<CornerPointItem>();
            InitStartPoint();
            pathFinder.StartNewPath(startPoint.ConnectToPosition, startPoint.Direction);
            pathFinder.AddStopPoint(EditPoint.ConnectToPosition, EditPoint.Direction);

            // Junction ends lose their fixed direction, so the path finder may leave them in any
            // direction.
            if (Item.FirstPoint.IsJunction)
                Item.FirstPoint.Direction = Vectors.Empty;
            if (Item.SecondPoint.IsJunction)
                Item.SecondPoint.Direction = Vectors.Empty;

            EditPoint.IsEditing = true;

            if (!dragOnly)
            {
                // The current pin target is kept in the host context before the point is
                // disconnected and unpinned, so it can still be found as a host.
                hostContext.SetHost(EditPoint.PinItem);
                hostMouseOverBehaviour.HostDisconnect(EditPoint);
                EditPoint.PinItem = null;
            }

            pathFinder.SetEditingItemToIgnoreObstacles(editSegments, EditPoint);
            IsChanged = true;
            isMovementTresholdPassed = true;
        }

        private bool CheckPointMoveThreshold(Point point)
        {
            if (!isMovementTresholdPassed)
            {
                // Editing starts only if the shift exceeds 1 on either axis. From (10,10), moving
                // to (11.5,10) starts it; moving to (11,11) does not.
                var shift = point - startPositionOnGrid.Value;
                if (Math.Abs(shift.X) > StartPathRebuildThreshold ||
                    Math.Abs(shift.Y) > StartPathRebuildThreshold)
                    StartToolAfterMovementThreshold();
            }
            return isMovementTresholdPassed;
        }

        public bool HasCollisions()
        {
            return collisionService.HasCollisions(Item) ||
                   collisionService.HasCollisions(EditPoint, true);
        }

        public void Validate()
        {
            if (!IsChanged) return;
            RebuildPath();
            // The same result goes to the branch and to its BranchItem.
            Item.BranchItem.IsError = Item.IsError = !IsValid(dragOnly);
        }

        private bool IsValidDrag()
        {
            // Without a registered path finder, the drag counts as valid. Otherwise a route must
            // exist, must not cross obstacles and must cause no collisions.
            return pathFinder == null || 
                   pathFinder.HasPath && !pathFinder.HasPathThroughObstacles &&
                    !HasCollisions();
        }

        private bool HasAnyOtherConnectedPoints()
        {
            // Looks for any other point in the same connection group that is pinned to an item.
            return EditPoint.ConnectionGroup.ConnectionPoints.Any(c => c.PinItem != null && c != EditPoint);
        }

        private bool IsValidHost()
        {
            // A valid host with exactly one item under the pointer is enough. Otherwise the drop
            // must be on an empty page spot, and unless dragOnly holds, some other point in the
            // group must be pinned.
            if (!(hostContext?.ValidHost ?? false) || !(mouseContext.ItemsOver?.Length == 1))
                return mouseContext.IsInsidePage && mouseContext.TopItemOver == null && (dragOnly || HasAnyOtherConnectedPoints());
            return true;
        }

        private void TrackItemPathByEditPoint()
        {
            if (!IsStarted || !isMovementTresholdPassed)
                return;

            // Obstacles are ignored while several items overlap under the pointer.
            pathFinder.IgnoreObstacles = mouseContext.ItemsOver?.Length > 1;
            pathFinder.MoveLastStopPoint(EditPoint.ConnectToPosition, EditPoint.Direction);
            pathFinder.ApplyPathPoints(Item, initialPath);
        }

        public void BeginMovePointWithHost()
        {
            // Once editing has started, the stored path points are cleared before the point is
            // moved with its host.
            if (!IsStarted || !isMovementTresholdPassed) 
                return;
            Item.PathPoints = CollectionHelper.Empty<CornerPointItem>();
        }
        #endregion
    }
}
