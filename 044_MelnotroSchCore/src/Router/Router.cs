/*
 * Reroutes wires after a schematic edit. Callers register moved objects through
 * RegisterTransformedObject. Route then reverts untouched connections and builds one request for
 * each pin cut off from its wire. It builds obstacles from the canvas and the pending changes,
 * sorts the requests and searches a path for each. Each path is written into its connection, pins
 * are rejoined at the ends, and net labels and directives move onto the new wire. The finished
 * wire becomes an obstacle for later requests. CreateRoute runs one search and returns points
 * without editing any connection.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Utils;
using NLog;
using RT_SchDataModel;
using Rt_Schematic;
using SCHInterfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Connection = Melnotro.Sch.Core.Design.Connection;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.Core.Router
{
	public class Router : IRouter
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		private readonly IRouteCanvas canvas;
		private readonly ModelEditHandler editHandler;
		/// <summary>
		/// Ids passed to RegisterTransformedObject. Connections in this set keep their edits while
		/// other changed connections are reverted. Pins whose owner is in the set stay attached to
		/// their wire.
		/// </summary>
		private readonly HashSet<Layer2Id> transformedObjects = new HashSet<Layer2Id>();

        public Router(IRouteCanvas canvas, ModelEditHandler editHandler)
		{
			this.canvas = canvas;
			this.editHandler = editHandler;
		}

		/// <summary>
		/// Two sources that both face vertically are ordered by X. The order flips when both route
		/// left, and flips again when r1 does not arrive opposite to how it leaves. Two horizontal
		/// sources do the same on Y using RouteBottom. Mixed pairs compare whole source points.
		/// Example: vertical sources at X 10 and 20, both routing right and arriving opposite, put
		/// 10 first. If both route left, 20 comes first.
		/// </summary>
		private void OrderBySource(List<RouteEntry> toRoute)
		{
			
			toRoute.Sort((r1, r2) =>
			{
				if (r1.SrcOrientation.IsVertical() && r2.SrcOrientation.IsVertical())
				{
					int result = r1.SrcLocation.X.CompareTo(r2.SrcLocation.X);

					if (r1.RouteLeft() && r2.RouteLeft())
					{
						result = -result;
					}

					if (r1.DestOrientation != r1.SrcOrientation.Opposite())
					{
						result = -result;
					}

						return result;
				}
				else if (r1.SrcOrientation.IsHorizontal() && r2.SrcOrientation.IsHorizontal())
				{
					int result = r1.SrcLocation.Y.CompareTo(r2.SrcLocation.Y);

					if (r1.RouteBottom() && r2.RouteBottom())
					{
						result = -result;
					}
					if (r1.DestOrientation != r1.SrcOrientation.Opposite())
					{
						result = -result;
					}

					return result;
				}

				return r1.SrcLocation.CompareTo(r2.SrcLocation);
			});
		}

		public List<Point> CreateRoute(Point srcLocation, Orientations srcOrientation,
			Point dstLocation, Orientations dstOrientation, TObjectId connectionType)
		{
			// The canvas must be a SchematicData instance, otherwise this cast throws.
			SchematicObstacle obstacles = new ObstacleBuilder().Build((SchematicData)canvas, editHandler.GetChanges());
			RouterUtils.PrintObstacles(obstacles.Obstacles.Obstacles);

			RouteEntry entry = new RouteEntry(srcLocation, srcOrientation, dstLocation, dstOrientation);

			return Route(obstacles.Obstacles, entry);
		}

		/// <summary>
		/// Reverts every changed connection that was not registered. After this, only registered
		/// connections carry edits into routing.
		/// </summary>
		private void PrepareChanges()
        {
            foreach (ChangeModel<Connection> ch in editHandler.GetChanges<Connection>(chg => !transformedObjects.Contains(chg.Id)))
            {
                editHandler.RestoreOriginal(ch.Id);
            }
        }

		public void Route()
		{
			Stopwatch sw = new Stopwatch();
			sw.Start();

            //If connection was not transformed, restore original
            PrepareChanges();

            List<RouteEntry> toRoute = new List<RouteEntry>();

			// prepare route entry that are connected in netted
			foreach (ChangeModel<Connection> change in editHandler.GetChanges<Connection>(chg => chg.IsUpdated
				&& transformedObjects.Contains(chg.Id)))
            {
				// The original junctions are walked because the edited connection may no longer
				// hold them. Each pin on a part that did not move is detached from the moved wire.
				Connection oldConnection = change.OrgObject;
				Connection connection = change.NewObject;

				foreach (Junction junction in oldConnection.GetJunctions())
				{
					if (editHandler.GetObjectR(junction.PinId) is PinBase pin
						&& !transformedObjects.Contains(pin.OwnerObject.Id))
                    {
						connection.DisconnectPin(pin.Id);

						Junction j = connection.GetJunction(junction.Id);
						//if junction not changed, means that all junctions are changed, in this case pin just disconnected
						if (j != null)
						{
							// The request runs from the detached pin to the surviving junction,
							// arriving facing right. The connection itself is only extended later,
							// in BuildConnection.
							RouteEntry entry = new RouteEntry(pin.Location, pin.Orientation.Convert(),
								connection, j.Location, Orientations.eRight,
								new List<Layer2Id> { pin.Id },
								new List<Layer2Id>());

							toRoute.Add(entry); 
						}
                    }
				}
            }

			// prepare not connected pins
			foreach (ChangeModel<PartBase> changes in editHandler.GetChanges<PartBase>(chg => !chg.IsDeleted))
			{
				PartBase newPart = changes.NewObject;
				// Keeps the pins that report a connection. Each one is rerouted only when its
				// connection was not registered as transformed.
				IEnumerable<PinBase> notConnected = newPart.GetPinsBase(false).Where(pin => pin.HasConnection());

				foreach (PinBase newPin in notConnected)
				{
					PinBase orgPin = changes.OrgObject.GetObject(newPin.Id) as PinBase;

					if (!transformedObjects.Contains(newPin.GetConnectionId()))
					{
						// The old wire is walked from the pin's original location to find where
						// the new wire should end. The search arrives in the direction opposite to
						// the pin's new facing.
						Connection orgConnection = editHandler.GetObjectOriginal(newPin.GetConnectionId()) as Connection;
						Connection connection = editHandler.GetObject(newPin.GetConnectionId()) as Connection;

						var (location, orientations, pins, objects, conn)
							= FindEndRouteLocation(orgConnection, connection, orgPin.Location, newPin.Orientation.Opposite().Convert(), newPin);

						// An empty placeholder is swapped for a real connection here, and its pins
						// are added to the list for reconnection.
						connection = PrepareConnection(conn, pins, changes.OrgObject);

						RouteEntry entry = new RouteEntry(newPin.Location, newPin.Orientation.Convert(),
							connection, location, orientations, pins, objects);

						toRoute.Add(entry);
					}
				}
			}

			Logger.Info("Route process: {0} ms", sw.ElapsedMilliseconds);

			// Obstacles are built only after all requests are prepared, so the pending changes
			// include the disconnections and trimmed junctions made above.
			SchematicObstacle obstacles = new ObstacleBuilder().Build((SchematicData)canvas, editHandler.GetChanges());
			RouterUtils.PrintObstacles(obstacles.Obstacles.Obstacles);

			HashSet<Layer2Id> managedObstacleObjects = new HashSet<Layer2Id>();

			// Labels and directives of connections being rerouted are taken out of the obstacles
			// before any search, because they are moved onto the new wires afterwards.
			foreach (var entry in toRoute)
			{
				RemoveFromObstaclesObjects(obstacles, entry.Connection, managedObstacleObjects);
			}

			OrderBySource(toRoute);

			foreach (var entry in toRoute)
			{
				// Each search sees the wires routed before it, because each finished connection is
				// added to the obstacles at the end of this loop body.
				var path = Route(obstacles.Obstacles, entry);

				// build connection
				BuildConnection(entry.Connection, path);

                //connect pins to endpoints

                foreach (Layer2Id pinId in entry.ConnectedPins.Distinct())
				{
					// Pins are looked up again after routing and joined at their current location.
					// Distinct stops a pin listed twice from being connected twice.
					PinBase pin = editHandler.GetObjectR(pinId) as PinBase;
					entry.Connection.ConnectPin(pin.Location, pinId, editHandler.IdGenerator);
				}

				//Move all objects to endpoint
				//Move netlabels and directives
				foreach (Layer2Id objId in entry.ConnectedObjects)
				{
					// The object's original location chooses the nearest segment of the new wire,
					// and only the edited copy is moved.
					if (editHandler.GetObjectOriginal(objId) is SchematicObject obj)
					{
						Point? newLoc = FindBestLocationForConnectionObject(entry.Connection, obj.Location);
						if (newLoc != null)
						{
							if (editHandler.GetObject(objId) is SchematicObject newObj)
							{
								newObj.Location = newLoc.Value;
							}
						}
					}
				}

				// must be below
				obstacles.Add(entry.Connection);
			}
		}

		/// <summary>
		/// Chooses the segment nearest to srcPoint by point-to-line distance, with ties keeping the
		/// first one found. It then projects the point onto that segment, clamping to an end when
		/// the point falls outside it. Example: horizontal (0,5)-(10,5) maps point (4,9) to (4,5),
		/// and (15,9) to (10,5). The range test expects start to hold the smaller coordinate.
		/// Returns null when the connection has no segments.
		/// </summary>
		private Point? FindBestLocationForConnectionObject(Connection connection, Point srcPoint)
        {
			double minDist = double.MaxValue;
			Segment bestSegment = null;
			foreach (Segment seg in connection.GetSegments())
            {
				(Point start, Point end) = seg.GetPoints();
				double dist = GeometryUtils.PointToLineDist(srcPoint.X, srcPoint.Y, start.X, start.Y, end.X, end.Y);
				if (dist < minDist)
                {
					bestSegment = seg;
					minDist = dist;
                }
            }

			if (bestSegment != null)
            {
				(Point start, Point end) = bestSegment.GetPoints();
				if (bestSegment.IsHorizontal())
                {
					if (start.X <= srcPoint.X && srcPoint.X <= end.X)
					{
						return new Point(srcPoint.X, start.Y);
					}

					return new Point(start.X > srcPoint.X ? start.X : end.X, start.Y);
                }
				else
				{
					if(start.Y <= srcPoint.Y && srcPoint.Y <= end.Y)
					{
						return new Point(start.X, srcPoint.Y);
					}

					return new Point(start.X, start.Y > srcPoint.Y ? start.Y : end.Y);
				}
            }

			return null;
		}

		// managed obstacle objects - to avoid double object delete from obstacle collection
		// it may be if two pins try to delete one connection net label
		private void RemoveFromObstaclesObjects(SchematicObstacle obstacles, Connection connection, 
			HashSet<Layer2Id> managedObstacleObjects)
		{
			foreach (Layer2Id id in connection.GetNetLabelsIds())
			{
				if (managedObstacleObjects.Add(id))
				{
					if (editHandler.GetObjectR(id) is NetLabel netLabel)
					{
						obstacles.Remove(netLabel);
                    }
				}
			}

			foreach (Layer2Id id in connection.GetDirectiveObjectsIds())
			{
				if (managedObstacleObjects.Add(id))
				{
					if (editHandler.GetObjectR(id) is DirectiveObject directive)
					{
						obstacles.Remove(directive);
					}
				}
			}
		}

		/// <summary>
		/// Must be called before Route, because the registered ids decide which edits are kept and
		/// which pins stay attached.
		/// </summary>
		public void RegisterTransformedObject(Layer2Id id)
		{
			transformedObjects.Add(id);
		}

		/// <summary>
		/// Searches a path for one request. If either end is off the grid, both ends are snapped
		/// and the search uses the snapped points. A path that begins or ends on a snapped point
		/// gets the exact original end put back, so the wire still meets the pin.
		/// </summary>
		private List<Point> Route(ObstacleCollection obstacles, RouteEntry entry)
		{
			Point srcLocation = entry.SrcLocation;
			Point dstLocation = entry.DestLocation;

			Stopwatch sw = new Stopwatch();
			sw.Start();

			Point newSrc = srcLocation;
			Point newDest = dstLocation;

			Logger.Warn("Route {0}({1}) -> {2}({3})", srcLocation, entry.SrcOrientation, dstLocation, entry.DestOrientation);

			// A point already on the grid equals its snapped value, so snapping both ends only
			// changes the end that was off the grid.
			if (newSrc != newSrc.SnapToGrid(canvas.Grid) || newDest != newDest.SnapToGrid(canvas.Grid))
			{
				Logger.Warn("Points out of grid");
				newSrc = srcLocation.SnapToGrid(canvas.Grid);
				newDest = dstLocation.SnapToGrid(canvas.Grid);
			}

			RoutePath path = new RouterPathSearch(canvas, obstacles).Find(
				newSrc, entry.SrcOrientation, newDest, entry.DestOrientation);

			List<Point> points = path.Points;

			Logger.Warn("      score:{0}, {1}", path.Score, string.Join(", ", points));

			// An empty list means no path was found. It is returned empty, and BuildConnection
			// then leaves the connection unchanged.
			if (points.Count != 0)
			{
				if (points[0] == newSrc)
				{
					points[0] = srcLocation;
				}

				if (points[points.Count - 1] == newDest)
				{
					points[points.Count - 1] = dstLocation;
				}
			}

			Logger.Info("Route path time: {0} ms", sw.ElapsedMilliseconds);

			return points;
		}

		/// <summary>
		/// A connection with no junctions takes the whole path. Otherwise the path must end on an
		/// existing end junction. If it ends at the first junction, all but its last point are
		/// inserted at the front. If it ends at the last junction, those points are reversed and
		/// appended, so the joined path stays continuous. Any other case leaves the connection
		/// unchanged and logs a fatal entry.
		/// </summary>
		private void BuildConnection(Connection connection, List<Point> points)
		{
			if(points.Count == 0)
            {
				return;
            }

			Logger.Info("Connection before build: {0}", string.Join(", ", connection.GetPath().Select(j => j.Location)));

			var junctions = connection.GetJunctions();
			
			if (junctions.Count == 0)
			{
				connection.SetPath(points, editHandler.IdGenerator);
			}
			else if (junctions[0].Location == points.Last())
			{
				connection.InsertPath(0, points.TakeAllButLast(), editHandler.IdGenerator);
			}
			else if (junctions.Last().Location == points.Last())
			{
				connection.InsertPath(junctions.Count, points.TakeAllButLast().Reverse(), editHandler.IdGenerator);
			}
			else
			{
				Logger.Fatal("???");
			}

			Logger.Info("Connection after build: {0}", string.Join(", ", connection.GetPath().Select(j => j.Location)));
		}


		/// <summary>
		/// A connection that is not an empty placeholder is returned unchanged. A placeholder is
		/// replaced by a new connection of the matching kind under the same id. The placeholder's
		/// pins are appended to connectedPins so they are rejoined after routing. An unknown
		/// placeholder kind yields null.
		/// </summary>
		private Connection PrepareConnection(Connection connection, List<Layer2Id> connectedPins, PartBase orgPart)
        {
			if (!(connection is IConnectionEmpty))
            {
				return connection;
            }

			connectedPins.AddRange(connection.GetConnectedPinsIds());
			ISchDocument doc = orgPart.SchData.GetDocumentOwner() as ISchDocument;

			switch (connection)
			{
				case NetEmpty _:
					return CreateConnection(connection.Id, TObjectId.eNet, doc);
				case BusEmpty _:
					return CreateConnection(connection.Id, TObjectId.eBus, doc);
				case SignalHarnessEmpty _:
					return CreateConnection(connection.Id, TObjectId.eSignalHarness, doc);
				default:
					return null;
			}
        }

		/// <summary>
		/// Maps a connection to its object type. Any kind other than bus or signal harness counts
		/// as a net.
		/// </summary>
		private TObjectId GetConnectionObjectId(Connection connection)
        {
			switch (connection)
			{
				case Net _:
					return TObjectId.eNet;
				case Bus _:
					return TObjectId.eBus;
				case SignalHarness _:
					return TObjectId.eSignalHarness;
				default:
					return TObjectId.eNet;
			}
		}

		/// <summary>
		/// Creates the model connection and a graphical object that shares its unique id, and links
		/// the object's data container to the connection. The object is announced to an optional
		/// robot manager and registered in the document when one is given. The connection is
		/// recorded in the edit handler even when the factory returns no object. Types other than
		/// net, bus and signal harness return null without recording anything.
		/// </summary>
		private Connection CreateConnection(Layer2Id id, TObjectId type, ISchDocument document)
        {
			Connection connection = null;
			switch (type)
			{
				case TObjectId.eNet:
					connection = new Net(id);
					break;
				case TObjectId.eBus:
					connection = new Bus(id);
					break;
				case TObjectId.eSignalHarness:
					connection = new SignalHarness(id);
					break;
				default:
					return null;
			}

			IGraphicalObject newObject = ObjectsFactory.Instance.CreateObjectById(type, TExtendedObjectId.eUndefined) as IGraphicalObject;

			if (newObject is object)
			{
				Logger.Info("Create new L1 connection {0}: {1}", type, connection.GetUniqueId());

				newObject.SetState_UniqueId(connection.GetUniqueId());

                ISchDataGraphicalObject schDataGraphicalObject = newObject.GetSchDataContainer() as ISchDataGraphicalObject;
                connection.SetSchData(schDataGraphicalObject);

                IoCProvider.ResolveOptional<IRobotManager>()?.SendMessage(newObject, Consts.c_BroadCast, 6, Consts.c_NoEventData);

                if (document != null)
                {
                    document.I_RegisterInDocument(newObject);
                }
            }
				
			editHandler.AddOrUpdateObject(connection);

			return connection;
		}

		/// <summary>
		/// Decides where a moved pin's new wire should end. A brand-new connection is cleared and
		/// ends at the pin's old spot. A placeholder that has become a real connection is also
		/// cleared, and its pins are kept for reconnection. Otherwise the old wire is walked from
		/// the pin, dropping junctions until the walk reaches another pin, the last junction, or a
		/// point shared with another connection. That stop point and the direction into it become
		/// the route end.
		/// </summary>
		private (Point, Orientations, List<Layer2Id>, List<Layer2Id>, Connection) FindEndRouteLocation(
			Connection connectionOrg, Connection connection, Point location, Orientations orientation, PinBase pin)
        {
			//routing from new
			List<Layer2Id> pins = new List<Layer2Id>{ pin.Id };

			//for new
			if (connectionOrg == null)
            {
				connection.Clear();
				return (location, orientation, pins, new List<Layer2Id>(), connection);
            }

			if(connectionOrg is IConnectionEmpty && !(connection is IConnectionEmpty))
            {
				//Create connection by old
				pins.AddRange(connection.GetConnectedPinsIds());
				connection.Clear();

				return (location, orientation, pins, new List<Layer2Id>(), connection);
			}

			SchematicData data = (SchematicData)canvas;
			ConnectionLink link = data.GetConnectionLinker().GetConnectionLink(connection.Id);

			// The path is listed starting from the pin's original location, so index 0 is the
			// junction at the moved pin.
			List<Junction> path = connection.GetPath(location).ToList();
			int i;

			for (i = 0; i < path.Count; i++)
			{
				Junction junction = path[i];
				location = junction.Location;

				//junction can be other pin or a new added end point
				if (junction.HasPin())
				{
					if (editHandler.GetObjectR(junction.PinId) is PinBase hoverPin)
					{
						orientation = hoverPin.Orientation.Convert();
					}

					//not connect first
					if (pin.Id != junction.PinId)
					{
						pins.Add(junction.PinId);
						break;
					}
				}

                if (i == path.Count - 1)
                {
                    //we can't delete the last junction
                    break;
                }

                // This test runs only after the last-junction check, so the final junction is
                // never tested here.
                if (link.GetJunctions(data).Any(j => j.Location == location && j.OwnerObject.Id != connection.Id))
				{
					// stop if other connection may by lost, e.g. when connection is deleted in the middle
					break;
				}

				// compute orientation
				orientation = RouterUtils.GetOrientation(path[i + 1].Location, junction.Location);
			}

			// Reaching the last junction without an earlier stop moves i past the end, so every
			// junction is removed. Example: a path of three junctions with no stop ends the loop
			// at i = 2, which is raised to 3, and indexes 0 to 2 are removed.
			if(i == path.Count - 1)
            {
				i++;
			}

			for (int j = 0; j < i; j++)
			{
				connection.RemoveJunction(path[j].Id);
			}

			List<Layer2Id> objects = new List<Layer2Id>();

			// i is zero when the walk stopped at its first junction, so nothing was removed. The
			// pin then moves to a new connection of the same kind instead of reshaping the old
			// wire. When junctions were removed, the wire's labels and directives are returned so
			// they can be moved.
			if (i == 0)
            {
				//we need new connection
				if (!(connection is IConnectionEmpty))
                {
					pin.Disconnect();

					ISchDocument doc = pin.OwnerObject.SchData.GetDocumentOwner() as ISchDocument;
					connection = CreateConnection(editHandler.IdGenerator.NewId(),
						GetConnectionObjectId(connection), doc);

					pin.ConnectConnection(connection.Id);
				}
			}
			else
			{
				//we should move netlabels and directives
				objects.AddRange(connection.GetNetLabelsIds());
				objects.AddRange(connection.GetDirectiveObjectsIds());
			}

			return (location, orientation, pins, objects, connection);
		}
	}
}
