/*
 * Static helpers for the connection graph of a drawing page. A connection group holds branch lines
 * and branch-type points as children, each branch holds its segment lines and visual points, and a
 * point may be pinned to a module entry. Traversal alternates between points and lines through
 * GetNextNode and OtherPoint, which the segment, point and straight-run walkers build on. The
 * editing helpers (RemapPoints, ChangePointType, ChangePoint, MergeLines) reassign line endpoints
 * and move points between branch and group children, so the order of those steps matters.
 * UpdatePathObstacles turns page items into obstacle rectangles for the orthogonal path router.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Documents;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Documents.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Documents.Module;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Composition;
using RT_SystemDesign.ECO;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
  public static class GraphicConnectionHelper
  {
    /// <summary>
    /// Checks the total count first, so any item that is neither a line nor a point makes the
    /// result false. For example, three items with 2 lines and 1 point expected pass only if
    /// exactly two are lines and one is a point, and then validateFunc decides.
    /// </summary>
    public static bool CheckPointAndLines(DrawingDocumentItem[] items, int linesExpected, int pointsExpected,
      Func<ConnectionDocumentItem[], ConnectionPointDocumentItem[], bool> validateFunc)
    {
      if (items.Length != linesExpected + pointsExpected)
        return false;
      var lineItems = items.OfType<ConnectionDocumentItem>().ToArray();
      var pointItems = items.OfType<ConnectionPointDocumentItem>().ToArray();
      return lineItems.Length == linesExpected &&
             pointItems.Length == pointsExpected &&
             validateFunc(lineItems, pointItems);
    }

    /// <summary>
    /// Найдетпозицию точки, смещенную от текущей позиции в направлении Direction
    /// на 1 сетку странцины
    /// </summary>
    public static Point ConnectTo(this ConnectionPointDocumentItem point, DrawingDocumentPage page)
    {
      // A null page, an empty direction or a junction leaves the position unchanged. Otherwise,
      // with position (100,40), direction (1,0) and grid size 10, the result is (110,40).
      return page == null || point.Direction == Vectors.Empty || point.IsJunction ? 
        point.Position : 
        point.Position + point.Direction*page.Document.DocumentOptions.GridSize;
    }

    public static bool IsAllChildOfType<T>(this ConnectionGroupDrawingDocumentItem connectionGroup, Func<T, bool> predicate)
    {
      // All returns true when the group has no children of type T.
      return connectionGroup.Children.OfType<T>().All(predicate);
    }

    /// <summary>
    /// Возвращает элемент схемы, подключенный к точке.
    /// </summary>
    /// <param name="point">Точка соединения.</param>
    public static ModuleDocumentItem ConnectedModule(this ConnectionPointDocumentItem point)
    {
      return point.ConnectedModuleEntry()?.Parent as ModuleDocumentItem;
    }


    /// <summary>
    /// Возвращает DrawingObject, подключенный к точке.
    /// </summary>
    /// <param name="point">Точка соединения.</param>
    public static ModuleEntryDocumentItem ConnectedModuleEntry(this ConnectionPointDocumentItem point)
    {
      return point.PinItem as ModuleEntryDocumentItem;
    }

    /// <summary>
    /// Определяет, присоединены ли все DrawingObject-ы группы соединений к 1 модулю.
    /// </summary>
    /// <param name="connectionGroup">Группа соединений.</param>
    public static bool IsAllEntryConnectedToOneModule(this ConnectionGroupDrawingDocumentItem connectionGroup)
    {
      // The reference module comes from the first non-junction point. If that point has no module,
      // every other non-junction point must also have none, because null equals null in the
      // comparison below.
      var connectedModule = connectionGroup.Children.OfType<ConnectionPointDocumentItem>().FirstOrDefault(p => !p.IsJunction).ConnectedModule();
      return connectionGroup.IsAllChildOfType<ConnectionPointDocumentItem>(point => point.IsJunction || point.ConnectedModule() == connectedModule);
    }

    public static bool HasModuleEntriesExceptThis(this ConnectionDocumentItemBase item)
    {
      // Subtracts the entries pinned on this item's own branch from those of the whole group, so
      // the result is true only when another branch of the group reaches a module entry.
      var entries = item.ConnectionGroup.GetModuleEntries();
      var entriesBranch = item.BranchItem.GetModuleEntries();
      return entries.Except(entriesBranch).Any();
    }

    public static IEnumerable<ModuleEntryDocumentItem> GetModuleEntries(this ConnectionDocumentItem connectionBranch)
    {
      // Only pinned points count, and pins that are not module entries are dropped by OfType.
      return connectionBranch.ConnectionPoints.OfType<ConnectionPointDocumentItem>().Where(c => c.PinItem != null).Select(c => c.PinItem).OfType<ModuleEntryDocumentItem>();
    }

    public static IEnumerable<ModuleEntryDocumentItem> GetModuleEntries(this ConnectionGroupDrawingDocumentItem connectionGroup)
    {
      return connectionGroup.ConnectionPoints.OfType<ConnectionPointDocumentItem>().Where(c => c.PinItem != null).Select(c => c.PinItem).OfType<ModuleEntryDocumentItem>();
    }

    public static IEnumerable<ConnectionPointDocumentItem> ConnectionPoints(this IEnumerable<DrawingDocumentItem> items)
    {
      return items.OfType<ConnectionPointDocumentItem>();
    }

    public static IEnumerable<ConnectionGroupDrawingDocumentItem> ConnectionGroups(this IEnumerable<DrawingDocumentItem> items)
    {
      // Distinct collapses lines and points of the same group into one group.
      return items.OfType<ConnectionDocumentItemBase>().Select(c => c.ConnectionGroup).Distinct();
    }

    public static IEnumerable<ModuleDocumentItem> GetModules(this ConnectionGroupDrawingDocumentItem connectionGroup)
    {
      // Several entries of one module give that module once.
      return connectionGroup.GetModuleEntries().Select(p => p.Parent).OfType<ModuleDocumentItem>().Distinct();
    }

    public static IEnumerable<ConnectionPointDocumentItem> GetSegmentPoints(this ConnectionGroupDrawingDocumentItem connectionGroup)
    {
      // Collects the visual points held by each branch, not the branch-type points held by the
      // group itself.
      return connectionGroup.GetBranches().SelectMany(c => c.Children.OfType<ConnectionPointDocumentItem>());
    }

    public static ConnectionDocumentItem GetBranchConnection(ConnectionDocumentItemBase item)
    {
      // A line maps to its branch. A point depends on its type, and any other item gives null.
      if (item is ConnectionDocumentItem)
        return item.BranchItem;
      if (item is ConnectionPointDocumentItem)
      {
        var itemCPD = (ConnectionPointDocumentItem)item;

        // A branch-type point is owned by the group, so its branch comes from the lines joined at
        // it. A visual point is a child of its branch line, and the cast throws if its parent is
        // not a line.
        if (itemCPD.ConnectionItemType == ConnectionDrawingItemTypes.Branch)
          return itemCPD.ConnectedBranches.FirstOrDefault();
        else
          return (ConnectionDocumentItem)itemCPD.Parent;
      }
      return null;
    }

    public static bool ConnectionTypesAllowBranches(this TSdConnectionType connectionType)
    {
      // Only output and method connections may branch.
      return connectionType == TSdConnectionType.connOutput || connectionType == TSdConnectionType.connMethod;
    }

    public static bool IsBranchesAllowed(this ConnectionDocumentItemBase connectionItem)
    {
      // The group's type wins. A point's or line's own type is used only when the item has no
      // group, and if all are missing the enum value 0 is tested.
      var connectionType = connectionItem?.ConnectionGroup?.ConnectionType ?? 
                           (connectionItem as ConnectionPointDocumentItem)?.ConnectionType ??
                           (connectionItem as ConnectionDocumentItem)?.ConnectionType;

      return ConnectionTypesAllowBranches(connectionType ?? 0);
    }

    public static bool IsNeedSelectionIndicator(this ConnectionDocumentItemBase connectionDocumentItem)
    {
      return connectionDocumentItem.IsBranchesAllowed();
    }

    public static IEnumerable<ConnectionDocumentItem> GetBranches(this ConnectionGroupDrawingDocumentItem item)
    {
      return item.Children.OfType<ConnectionDocumentItem>();
    }

    public static IEnumerable<ConnectionDocumentItem> GetSegments(this ConnectionGroupDrawingDocumentItem item)
    {
      // Flattens the segment lines of every branch in the group.
      return item.GetBranches().SelectMany(branch => branch.Children.OfType<ConnectionDocumentItem>());
    }

    public static IEnumerable<ConnectionDocumentItem> GetSegments(this ConnectionDocumentItem branch)
    {
      return branch.Children.OfType<ConnectionDocumentItem>();
    }

    public static IEnumerable<ConnectionPointDocumentItem> GetSegmentPoints(this ConnectionDocumentItem branch, ConnectionPointDocumentItem startPoint)
    {
      // Yields the start point and then each point reached while walking segment by segment. The
      // walk stops when the next step from a point gives no line, that is at a pinned point or at
      // a point with no other line.
      yield return startPoint;
      ConnectionPointDocumentItem currentPoint = startPoint;
      // Single throws unless exactly one line at the start point belongs to this branch.
      ConnectionDocumentItem currentLine = startPoint.ConnectedLines.Single(segment => segment.BranchItem == branch);

      while (currentPoint != null && currentLine != null)
      {
        // GetNextNode on a line gives its far point, and on a point gives the next line other than
        // the one just used.
        currentPoint = (ConnectionPointDocumentItem) GetNextNode(currentPoint, currentLine);
        currentLine = GetNextNode(currentLine, currentPoint) as ConnectionDocumentItem;
        yield return currentPoint;
      }
    }

    public static IEnumerable<ConnectionDocumentItem> GetSegments(this ConnectionDocumentItem branch, ConnectionPointDocumentItem startPoint)
    {
      ConnectionPointDocumentItem currentPoint = startPoint;
      // The start point must have exactly one connected line, or Single throws.
      ConnectionDocumentItem currentLine = startPoint.ConnectedLines.Single();
      while (currentPoint != null && currentLine != null)
      {
        yield return currentLine;
        currentPoint = (ConnectionPointDocumentItem) GetNextNode(currentPoint, currentLine);
        // The line reaching a branch-type point is still yielded, but the walk goes no further, so
        // one call covers a single run between branch points.
        if (currentPoint.ConnectionItemType == ConnectionDrawingItemTypes.Branch)
          break;
        currentLine = GetNextNode(currentLine, currentPoint) as ConnectionDocumentItem;
      }
    }

    public static ConnectionDocumentItem GetConnectionSegmentsByFilter(this ConnectionGroupDrawingDocumentItem groupDrawingItem, Func<ConnectionDocumentItem, bool> filter)
    {
      var segments = groupDrawingItem.GetSegments();
      if (segments.IsNullOrEmpty())
        return null;
      // Returns null when there are no segments. Otherwise it prefers the first segment matching
      // the filter and falls back to the first segment.
      return segments.FirstOrDefault(filter) ?? segments.FirstOrDefault();
    }

    public static ConnectionDocumentItem GetConnectionSegmentForSelection(this ConnectionGroupDrawingDocumentItem groupDrawingItem)
    {
      // Prefers a segment whose points are neither open nor closed ends, an inner segment of the
      // connection.
      Func<ConnectionDocumentItem, bool> filter = c => c.ConnectionPoints.All(p => !p.IsOpenEnd && !p.IsClosedEnd);
      return groupDrawingItem.GetConnectionSegmentsByFilter(filter);
    }

    public static ConnectionPointDocumentItem GetBranchStartConnectionPoint(ConnectionDocumentItemBase item)
    {
      // A line is checked at its first point before its second. A point or line that touches no
      // open or closed end gives null.
      if (item is ConnectionPointDocumentItem && IsStartOfConnectionBranch(item))
        return (ConnectionPointDocumentItem)item;
       
      if (item is ConnectionDocumentItem)
      {
        var connectionItem = (ConnectionDocumentItem)item;

        if (IsStartOfConnectionBranch(connectionItem.FirstPoint))
          return connectionItem.FirstPoint;

        if (IsStartOfConnectionBranch(connectionItem.SecondPoint))
          return connectionItem.SecondPoint;
      }
      return null;
    }

    public static string GetConnectionGroupId(ConnectionDocumentItemBase documentItem)
    {
      // A missing logical connection leaves just the prefix, because concatenating null adds
      // nothing.
      return "Connection_" + GetLogicalConnection(documentItem)?.Id;
    }

    public static IEnumerable<DrawingDocumentItem> GetConnectionItemsInOneDirection(ConnectionDocumentItem original)
    {
      var currentConnection = original;
      var currentConnectionPoint = original.FirstPoint;
      // Yields the original line once, then walks outwards from its first point and afterwards
      // from its second. Each pass yields every further collinear line and its far point until no
      // single continuing line is found.
      yield return original;
      while (currentConnection != null)
      {
        if (currentConnection != original)
          yield return currentConnection;

        yield return currentConnectionPoint;

        // At the end the next line is null, so OtherPoint also returns null and the loop exits.
        currentConnection = GetNextConnectionLineWithSameDirection(currentConnection, currentConnectionPoint);
        currentConnectionPoint = OtherPoint(currentConnection, currentConnectionPoint);
      }

      // The second pass restarts from the original line, and the check above keeps it from being
      // yielded twice.
      currentConnection = original;
      currentConnectionPoint = original.SecondPoint;

      while (currentConnection != null)
      {
        if (currentConnection != original)
          yield return currentConnection;

        yield return currentConnectionPoint;
        

        currentConnection = GetNextConnectionLineWithSameDirection(currentConnection, currentConnectionPoint);
        currentConnectionPoint = OtherPoint(currentConnection, currentConnectionPoint);
      }
    }

    public static ConnectionPointDocumentItem GetConnectionPointConnected(this DrawingDocumentItem item)
    {
      var parent = item;
      // Finds the page point whose pin is this item. SingleOrDefault gives null when none exists
      // and throws if two points are pinned to the same item.
      return parent?.Page.Items.OfType<ConnectionPointDocumentItem>().SingleOrDefault(point => point.PinItem == item);
    }

    public static IEnumerable<ConnectionPointDocumentItem> GetConnectionPointsConnected(this DrawingDocumentItem item)
    {
      // Gives an empty sequence, not null, when the item is unpinned or the point has no group.
      return item.GetConnectionPointConnected()?.ConnectionGroup?.ConnectionPoints ?? Enumerable.Empty<ConnectionPointDocumentItem>();
    }

    public static LogicalConnection GetLogicalConnection(this ConnectionDocumentItemBase item)
    {
      return item.ConnectionGroup.LogicalConnection;
    }

    public static DrawingDocumentItem GetNextNode(DrawingDocumentItem itemPrev, DrawingDocumentItem item)
    {
      // itemPrev must be a point when item is a line, and a line when item is a point, or the
      // casts throw.
      if (item is ConnectionDocumentItem)
        return ((ConnectionDocumentItem)item).OtherPoint((ConnectionPointDocumentItem)itemPrev);
      if (item is ConnectionPointDocumentItem)
        return GetOtherConnectionInPoint((ConnectionPointDocumentItem)item, (ConnectionDocumentItem)itemPrev, true);
      return null;
    }

    public static bool IsBranchSame(ConnectionDocumentItem item1, DrawingDocumentItem item2)
    {
      if (item2 is ConnectionDocumentItem)
        return IsConnectionBranchSame(item1, (ConnectionDocumentItem)item2);
      // Any other kind of item is never considered on the same branch.
      return item2 is ConnectionPointDocumentItem && IsConnectionPointBranchSame(item1, (ConnectionPointDocumentItem)item2);
    }

    public static bool IsBranchSame(ConnectionDocumentItemBase item1, ConnectionDocumentItemBase item2)
    {
      ConnectionDocumentItem connection1 = GetBranchConnection(item1);
      ConnectionDocumentItem connection2 = GetBranchConnection(item2);

      // Two items that both resolve to no branch compare as the same.
      return connection2 == connection1;
    }

    public static bool IsConnectionSame(ConnectionDocumentItemBase item1, ConnectionDocumentItemBase item2)
    {
      // Items without a group never count as the same connection, even with each other.
      return item1.ConnectionGroup == item2.ConnectionGroup && !(item1.ConnectionGroup == null);
    }

    public static bool IsPointConnectTwoVisualLines(DrawingDocumentItem[] items)
    {
      // First accepted shape: two visual lines that both end at one visual point and share that
      // point's parent.
      if (CheckPointAndLines(items, 2, 1, (lines, points) =>
      {
        var item0 = lines[0];
        var item1 = lines[1];
        var pointItem = points[0];
        if (item0.ConnectionItemType == ConnectionDrawingItemTypes.Visual &&
            item1.ConnectionItemType == ConnectionDrawingItemTypes.Visual &&
            pointItem.ConnectionItemType == ConnectionDrawingItemTypes.Visual &&
            (item0.FirstPoint == pointItem ||
             item0.SecondPoint == pointItem) &&
            (item1.FirstPoint == pointItem ||
             item1.SecondPoint == pointItem) &&
            item0.Parent == pointItem.Parent &&
            item1.Parent == pointItem.Parent)
          return true;
        return false;
      }))
        return true;

      // Second accepted shape: a single visual line ending at one visual point with the same
      // parent.
      if (CheckPointAndLines(items, 1, 1, (lines, points) =>
      {
        var item0 = lines[0];
        var pointItem = points[0];
        if (item0.ConnectionItemType == ConnectionDrawingItemTypes.Visual &&
            pointItem.ConnectionItemType == ConnectionDrawingItemTypes.Visual &&
            (item0.FirstPoint == pointItem ||
             item0.SecondPoint == pointItem) &&
            item0.Parent == pointItem.Parent)
          return true;
        return false;
      }))
        return true;

      return false;
    }

    public static bool IsSameDirection(this ConnectionDocumentItem first, ConnectionDocumentItem other)
    {
      // A zero-length line counts as matching either direction.
      return first.IsLineVertical && other.IsLineVertical ||
             first.IsLineHorizontal && other.IsLineHorizontal ||
             other.IsLineZero ||
             first.IsLineZero;
    }

    public static bool IsStartOfConnectionBranch(this ConnectionDocumentItemBase item)
    {
      if (item is ConnectionDocumentItem)
      {
        var connectionItem = (ConnectionDocumentItem)item;
        return IsStartOfConnectionBranch(connectionItem.FirstPoint) || IsStartOfConnectionBranch(connectionItem.SecondPoint);
      }
      if (item is ConnectionPointDocumentItem)
      {
        var pointItem = (ConnectionPointDocumentItem)item;
        // A point starts a branch only when it is an open or closed end.
        return pointItem.IsClosedEnd || pointItem.IsOpenEnd;
      }
      return false;
    }

    public static ConnectionPointDocumentItem OtherPoint(this ConnectionDocumentItem connection, ConnectionPointDocumentItem point)
    {
      // When the point is neither end, the first point is returned.
      if (connection == null)
        return null;
      if (connection.FirstPoint == point)
        return connection.SecondPoint;
      return connection.FirstPoint;
    }

    public static void UpdatePathObstacles(ICollisionService collisionService, IEnumerable<ConnectionDocumentItem> editingSegments,
      OrthogonalLinePath pathCreator, ConnectionDocumentItemBase point)
    {
      if (point == null)
        return;

      // Obstacles are every page item except the segments being edited and the points of their
      // branch, plus the branch's remaining segments.
      var branch = point.BranchItem;
      var identifyItems = Enumerable.Empty<DrawingDocumentItem>();
      var connectionBranchObstacles = Enumerable.Empty<ObstacleData>();
      if (branch != null)
      {
        // With no branch, nothing is excluded and every page item becomes a candidate obstacle.
        identifyItems = editingSegments.OfType<DrawingDocumentItem>().Union(branch.ConnectionPoints).ToArray();
        // The branch's other segments are added as obstacles that cannot be walked in either
        // direction.
        connectionBranchObstacles = branch.GetSegments().Except(editingSegments).Select(segment =>
            new ObstacleData
            {
              Item = segment,
              Bounds = segment.Bounds,
              IsWalkableHorizontal = false,
              IsWalkableVertical = false
            }).ToArray();
      }

      // Page items are the source, and the collision service supplies the bounds for each item.
      var pointsDescendants = point.Page.Items.Except(identifyItems).ToArray();

      pathCreator.Obstacles = pointsDescendants
        .SelectMany(item => GetConnectionBranchObstacles(collisionService, item, branch))
        .Union(connectionBranchObstacles)
        .ToArray();
    }

    private static IEnumerable<ObstacleData> GetConnectionBranchObstacles(ICollisionService collisionService, DrawingDocumentItem item, ConnectionDocumentItem branch)
    {
      // The flags are set only for connection lines. A vertical line gets IsWalkableHorizontal and
      // a horizontal line gets IsWalkableVertical, within the default visual point tolerance.
      return collisionService.GetBounds(item, branch, new[] { "IgnoreIntersectionVisualLineConnectedSamePoint" })
        .Select(bounds => new ObstacleData { Item = item, Bounds = bounds.BoundBox, IsWalkableHorizontal = IsWalkableHorizontal(item, bounds, RenderingDefaults.Connection.DefaultVisualPointTolerance),
          IsWalkableVertical = IsWalkableVertical(item, bounds, RenderingDefaults.Connection.DefaultVisualPointTolerance)});
    }

    internal static ConnectionPointEditor TryCreateConnectionPointEditor(DrawingDocumentItem documentItem, IComponentCompositionService componentCompositionService)
    {
      if (documentItem.GetConnectionPointConnected() != null)
      {
        // Built only for items pinned to a connection point. It is drag-only without implicit
        // transactions, and the composition service fills its imports before it is returned.
        var result = new ConnectionPointEditor { DragOnly = true, ImplicitTransactions = false };
        componentCompositionService.SatisfyImportsOnce(result);
        return result;
      }
      return null;
    }

    /* 0 - 1 - 3 - 5
     *      |
     *      4
     *      |
     *      2
     * branch 1 = 2, 3, 4 and all branches from 2, 3, 4 
     */
    private static IEnumerable<ConnectionDocumentItemBase> GetItems(ConnectionDocumentItemBase item, IDictionary<ConnectionDocumentItemBase, bool> processedItems)
    {
      // The assert runs in debug builds only.
      System.Diagnostics.Debug.Assert(item.GetNodes().All(node => node != null));

      // Nodes are filtered lazily, so a node marked by a deeper recursive call is skipped when the
      // outer loop reaches it.
      var items = item.GetNodes().Where(node => !processedItems.ContainsKey(node));

      foreach (var node in items)
      {
        // Marking before recursing stops cycles. Each node is yielded after all nodes reached
        // through it, which gives a depth-first post-order.
        processedItems[node] = true;
        foreach (var childNode in GetItems(node, processedItems))
          yield return childNode;
        yield return node;
      }
    }

    private static ConnectionDocumentItem GetNextConnectionLineWithSameDirection(ConnectionDocumentItem connection, ConnectionPointDocumentItem point)
    {
      // Zero-length lines are excluded on both sides. SingleOrDefault gives null when no line
      // qualifies and throws when more than one does.
      return point
        .ConnectedLines
        .Where(nextConnection => nextConnection.Id != connection.Id && nextConnection.IsSameDirection(connection) && !connection.IsLineZero && !nextConnection.IsLineZero)
        .ToArray()
        .SingleOrDefault();
    }

    private static DrawingDocumentItem GetOtherConnectionInPoint(ConnectionPointDocumentItem point, ConnectionDocumentItem previousConnection, bool forward)
    {
      // A pinned point leads to its pinned item instead of another line, which ends line walks
      // because that item is not a line.
      if (point.PinItem != null)
        return point.PinItem;
      var connectionLines = point.ConnectedLines.ToArray();

      if (connectionLines.Length == 0)
        return null;

      // With no previous line, forward takes the second line, or null if there is only one.
      // Backward takes the first.
      if (previousConnection == null)
      {
        if (connectionLines.Length == 1)
          return forward ? null : connectionLines[0];
        return forward ? connectionLines[1] : connectionLines[0];
      }

      // запоминаем предыдущее соединение
      var localPreviousConnection = previousConnection;
      // Returns the first line other than the one arrived on, so at a point with three or more
      // lines the choice follows ConnectedLines order.
      var arr = connectionLines.Where(line => line != localPreviousConnection).ToArray();

      if (arr.Length == 0)
        return null;
      return arr[0];
    }

    /// <summary>
    /// получить все элементы страницы, относящиеся к одной ветви - BranchOfEntry. 
    /// </summary>
    private static IEnumerable<DrawingDocumentItem> GetSameBranchItemsOnPage(ConnectionDocumentItemBase original)
    {
      // Yields the item, its branch's endpoints and children, and any module entries pinned at the
      // two endpoints.
      yield return original;
      var connectionOriginalBranch = GetBranchConnection(original);
      if (connectionOriginalBranch == null)
        yield break;
      yield return connectionOriginalBranch.FirstPoint;
      foreach (var child in connectionOriginalBranch.Children)
        yield return child;
      yield return connectionOriginalBranch.SecondPoint;
      if (connectionOriginalBranch.FirstPoint.PinItem is ModuleEntryDocumentItem)
        yield return connectionOriginalBranch.FirstPoint.PinItem;
      if (connectionOriginalBranch.SecondPoint.PinItem is ModuleEntryDocumentItem)
        yield return connectionOriginalBranch.SecondPoint.PinItem;
    }

    /// <summary>
    /// A branch line matches itself or its own segments. Two segments match when they share a
    /// branch.
    /// </summary>
    private static bool IsConnectionBranchSame(ConnectionDocumentItem item1, ConnectionDocumentItem item2)
    {
      if (item1.IsBranch && item2.IsBranch)
        return item1 == item2;
      if (item1.IsBranch)
        return item2.BranchItem == item1;
      if (item2.IsBranch)
        return item1.BranchItem == item2;
      return item1.BranchItem == item2.BranchItem;
    }

    private static bool IsConnectionPointBranchSame(ConnectionDocumentItem item1, ConnectionPointDocumentItem item2)
    {
      // A point is on the branch when it is one of the branch's endpoints or one of its children.
      ConnectionDocumentItem branchItem = item1.IsBranch ? item1 : item1.BranchItem;

      return branchItem.FirstPoint == item2 || branchItem.SecondPoint == item2 || item2.Parent == branchItem;
    }

    private static bool IsWalkableHorizontal(DrawingDocumentItem item, Bounds bounds, double tolerance)
    {
      // A connection line whose bounds are vertical within the tolerance gets this flag. Other
      // items never do.
      return item is ConnectionDocumentItem && bounds.IsVertical(tolerance);
    }

    private static bool IsWalkableVertical(DrawingDocumentItem item, Bounds bounds, double tolerance)
    {
      return item is ConnectionDocumentItem && bounds.IsHorizontal(tolerance);
    }

    public static void RemapPoints(ConnectionPointDocumentItem junction, bool isHorizontalLines)
    {
      // Takes the horizontal or the vertical lines at the junction as asked. Any count other than
      // two leaves the junction unchanged.
      var connections = junction.ConnectedLines.Where(c => c.IsLineHorizontal&isHorizontalLines || c.IsLineVertical&&!isHorizontalLines)
               .ToArray();
      if (connections.Length != 2)
        return;
      if (isHorizontalLines)
        RemapPoints(connections[0], connections[1], junction, p => p.X);
      else
        RemapPoints(connections[0], connections[1], junction, p => p.Y);
    }

    private static void ChangePointType(ConnectionPointDocumentItem point, ConnectionDocumentItem newBranch)
    {
      ConnectionGroupDrawingDocumentItem grpCDI = newBranch.ConnectionGroup;
      // A visual point joining more than two lines becomes a branch point owned by the group. A
      // branch point left with two or fewer lines goes back into newBranch as a visual point and
      // loses its pin.
      if (point.ConnectedLines.Count() > 2 && point.ConnectionItemType == ConnectionDrawingItemTypes.Visual)
      {
        point.BranchItem.RemoveChild(point);
        grpCDI.AddChild(point);
        point.ConnectionItemType = ConnectionDrawingItemTypes.Branch;
        point.InvalidateVisual();
      }
      if (point.ConnectedLines.Count() <= 2 && point.ConnectionItemType == ConnectionDrawingItemTypes.Branch)
      {
        grpCDI.RemoveChild(point);
        newBranch.AddChild(point);
        point.ConnectionItemType = ConnectionDrawingItemTypes.Visual;
        point.PinItem = null;
        point.InvalidateVisual();
      }
    }

    private static void RemapPoints(ConnectionDocumentItem line1, ConnectionDocumentItem line2, ConnectionPointDocumentItem junction, Func<Point, double> valueGetter)
    {
      ConnectionPointDocumentItem p1 = line1.OtherPoint(junction);
      ConnectionPointDocumentItem p2 = line2.OtherPoint(junction);
      // Positions are compared along one axis only, X for horizontal lines and Y for vertical
      // ones.
      var xy1 = valueGetter(p1.Position);
      var xy2 = valueGetter(p2.Position);
      var xyCenter = valueGetter(junction.Position);
      ConnectionDocumentItem movedBranch = junction.ConnectedBranches.FirstOrDefault(b => b != line1.BranchItem && b != line2.BranchItem);
      // Swapping the points, lines and coordinates together makes p1 the nearer far end, so only
      // the two cases below need handling.
      if (xy1 > xy2)
      {
        var p = p1;
        p1 = p2;
        p2 = p;
        var l = line1;
        line1 = line2;
        line2 = l;
        var xyTemp = xy1;
        xy1 = xy2;
        xy2 = xyTemp;
      }
      // Handles a junction lying beyond both far ends. For example, junction 0, p1 10 and p2 20:
      // the branches at the junction move to p1, line2 becomes p1–p2 (10 to 20), and line1 (0 to
      // 10) is moved into the moved branch.
      if (xyCenter < xy1)
      {
        // перемещение ветви из центральной точки к левой
        foreach (var connection in junction.ConnectedBranches.ToArray())
        {
          connection.ChangePoint(junction, p1);
        }
        // A further collinear line already ending at p1 is reattached to the junction so that it
        // stays connected.
        var adjacentLine = p1.ConnectedLines.SingleOrDefault(l => l != line2 && l != line1 && l.IsSameDirection(line2));
        if (adjacentLine != null)
        {
          adjacentLine.ChangePoint(p1, junction);
        }
        line2.ChangePoint(junction, p1);
        // Point types are recomputed only after all endpoints have changed, because
        // ChangePointType decides by the current count of connected lines.
        ChangePointType(junction, movedBranch);
        ChangePointType(p1, movedBranch);
        line1.BranchItem.RemoveChild(line1);
        movedBranch.AddChild(line1);
      }
      else if (xyCenter > xy2)
      {
        // Mirror of the case above for a junction lying beyond the larger far end, using p2 and
        // line2.
        foreach (var connection in junction.ConnectedBranches.ToArray())
        {
          connection.ChangePoint(junction, p2);
        }
        var adjacentLine = p2.ConnectedLines.SingleOrDefault(l => l != line1 && l != line2 && l.IsSameDirection(line1));
        if (adjacentLine != null)
        {
          adjacentLine.ChangePoint(p2, junction);
        }
        line1.ChangePoint(junction, p2);
        ChangePointType(junction, movedBranch);
        ChangePointType(p2, movedBranch);
        line2.BranchItem.RemoveChild(line2);
        movedBranch.AddChild(line2);
      }
    }

    private static bool MergeLines(ConnectionDocumentItem line1, ConnectionDocumentItem line2, ConnectionPointDocumentItem point)
    {
      // Merges only collinear lines on the same branch, and returns false without any change
      // otherwise.
      if (line1 == null || line2 == null)
        return false;
      if (!line1.IsSameDirection(line2))
        return false;
      if (line1.BranchItem != line2.BranchItem)
        return false;
      
      ConnectionPointDocumentItem p1 = line1.OtherPoint(point);
      ConnectionPointDocumentItem p2 = line2.OtherPoint(point);
      if (p1 == null || p2 == null)
        return false;

      // Points are ordered by X, or by Y for vertical lines.
      Func<ConnectionPointDocumentItem, double> getValue = c => c.Position.X;
      if (line1.IsLineVertical)
        getValue = c => c.Position.Y;

      ConnectionPointDocumentItem[] arrayPoint = new[] { p1, p2, point }.OrderBy(c => getValue(c)).ToArray();

      // The merge happens only when the shared point lies between the far ends. For example, 0, 5
      // and 10 order as [p1, point, p2], line1 is stretched from 0 to 10, and the middle point and
      // line2 are removed.
      if (point == arrayPoint[1])
      {
        if (line1.FirstPoint == arrayPoint[0])
          line1.SecondPoint = arrayPoint[2];
        else if (line1.SecondPoint == arrayPoint[0])
          line1.FirstPoint = arrayPoint[2];
        else
        if (line1.FirstPoint == arrayPoint[2])
          line1.SecondPoint = arrayPoint[0];
        else
        if (line1.SecondPoint == arrayPoint[2])
          line1.FirstPoint = arrayPoint[0];
        // The middle point and line2 are removed from the branch before being removed from the
        // page.
        line1.BranchItem.RemoveChild(arrayPoint[1]);
        line1.BranchItem.RemoveChild(line2);
        line1.Page.Remove(line2);
        line1.Page.Remove(arrayPoint[1]);
        return true;
      }
      return false;
    }

    public static ConnectionDocumentItem GetVisualConnectionOfBranchToPoint(ConnectionDocumentItem connection, ConnectionPointDocumentItem item)
    {
      // First throws if no segment of the branch touches the point.
      return connection.Children.OfType<ConnectionDocumentItem>().First(c => c.ConnectionPoints.Any(p => p == item));
    }

    public static Rect GetPathObstactleRect(Point point1, Point point2)
    {
      // Normalises the corners so the rectangle is valid in any order. For example, (5,2) and
      // (1,8) give the rectangle from (1,2) to (5,8).
      var x1 = Math.Min(point1.X, point2.X);
      var x2 = Math.Max(point1.X, point2.X);
      var y1 = Math.Min(point1.Y, point2.Y);
      var y2 = Math.Max(point1.Y, point2.Y);
      return new Rect(new Point(x1, y1), new Point(x2, y2));
    }

    public static IEnumerable<Rect> GetPathObstacles(Point[] pathPoints)
    {
      // Gives one bounding rectangle per consecutive pair, so n points give n-1 rectangles, and
      // fewer than two give none.
      for (int i = 0; i < pathPoints.Length - 1; i++)
      {
        Rect bbox = GetPathObstactleRect(pathPoints[i], pathPoints[i + 1]);
        yield return bbox;
      }
    }

    public static EntryType? GetEntryTypeByConnected(ConnectionPointDocumentItem connectionPoint)
    {
      var entry = connectionPoint.PinItem as ModuleEntryDocumentItem;
      if (entry == null)
        return null;
      // Returns the type an opposite end needs: Output for an Input entry, and Input for any other
      // type.
      return entry.EntryType == EntryType.Input ? EntryType.Output : EntryType.Input;
    }

    public static ConnectionPointDocumentItem FindNewConnectionPointForConnectionDesignator(ConnectionGroupDrawingDocumentItem group, ConnectionDocumentItem removedBranch)
    {
      // Picks the open or closed branch-type end outside the removed branch with the largest Y,
      // the lowest on the page in WPF coordinates, or null if none is left.
      return group.Children.OfType<ConnectionPointDocumentItem>()
        .Where(p => p.ConnectionItemType == ConnectionDrawingItemTypes.Branch)
        .Where(p => p.IsClosedEnd || p.IsOpenEnd)
        .Where(p => removedBranch == null || !removedBranch.ConnectionPoints.Contains(p))
        .OrderByDescending(c => c.Position.Y)
        .FirstOrDefault();
    }

    public static IReadOnlyList<ModuleEntry> GetRemainEntries(ConnectionDocumentItem branch)
    {
      // Collects the logical entries pinned at this branch's own points, then returns the group's
      // entries not among them.
      var entryIsBranch = branch.ConnectionPoints.Select(c => c.PinItem)
        .OfType<ModuleEntryDocumentItem>().Select(c => c.LogicalObject).ToArray();
      return branch.ConnectionGroup.ModuleEntries.Where(c => !entryIsBranch.Contains(c)).ToArray();
    }

    public static void ChangePoint(this ConnectionDocumentItem connection, ConnectionPointDocumentItem current, ConnectionPointDocumentItem newValue)
    {
      // Throws when current is not an endpoint of the connection.
      if (connection.ConnectionPoints.All(p => p != current))
        throw new ArgumentException("Current point not exists in connection");
      // FirstPoint is checked first, so when both endpoints equal current only FirstPoint is
      // replaced.
      if (connection.FirstPoint == current)
        connection.FirstPoint = newValue;
      else
        connection.SecondPoint = newValue;
    }
  }
}
