/*
 * Describes one route request: where the wire starts and ends, the direction it leaves and arrives
 * in, the connection it belongs to, and the pins and objects to attach or move once it is routed.
 * The direction helpers only compare the two end coordinates.
 */
using Melnotro.Sch.Core.Design;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Router
{
	internal struct RouteEntry
	{
		public Point SrcLocation { get; }
		public Orientations SrcOrientation { get; }
		public Connection Connection { get; }

		public Point DestLocation { get; }
		public Orientations DestOrientation { get; }
		public List<Layer2Id> ConnectedPins { get; }
		public List<Layer2Id> ConnectedObjects { get; }

		/// <summary>
		/// Leaves Connection null and starts with empty pin and object lists. The assignments in
		/// the body repeat values the chained constructor already set.
		/// </summary>
		public RouteEntry(Point srcLocation, Orientations srcOrientation, Point destLocation, Orientations destOrientation) :
			this(srcLocation, srcOrientation, null, destLocation, destOrientation, new List<Layer2Id>(), new List<Layer2Id>())
		{
            SrcLocation = srcLocation;
            SrcOrientation = srcOrientation;
            DestLocation = destLocation;
            DestOrientation = destOrientation;
        }

		public RouteEntry(Point srcLocation, Orientations srcOrientation, Connection connection, Point destLocation, Orientations destOrientation,
			List<Layer2Id> connectedPins, List<Layer2Id> connectedObjects)
		{
			SrcLocation = srcLocation;
			SrcOrientation = srcOrientation;
			Connection = connection;
			DestLocation = destLocation;
			DestOrientation = destOrientation;
			ConnectedPins = connectedPins;
			ConnectedObjects = connectedObjects;
		}

		/// <summary>
		/// Equal X counts as not right, so RouteLeft is true when both ends share a column. In the
		/// same way, equal Y makes RouteBottom true.
		/// </summary>
		public bool RouteRight()
		{
			return SrcLocation.X < DestLocation.X;
		}

		public bool RouteLeft()
		{
			return !RouteRight();
		}

		public bool RouteTop()
		{
			return SrcLocation.Y < DestLocation.Y;
		}

		public bool RouteBottom()
		{
			return !RouteTop();
		}
    }
}
