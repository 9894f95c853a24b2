/*
 * Gathers connections of one ConnectionType into a linked set by keeping their ids. It also keeps
 * ConnectionPoints, the spots where two or more of those connections meet. Connections are
 * resolved lazily through a data provider to list their junctions, segments, pins and attached
 * object ids. GetObjectsIds can drop repeated ids with one processed list per enumeration. Add
 * merges another link's ids and points into this one, and RemoveConnection prunes points left with
 * a single connection.
 */
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    public class ConnectionLink : CoreObject
    {
        /// <summary>
        /// The type is fixed at construction and only compared through Is and GetConnectionsType.
        /// </summary>
        private readonly ConnectionType connectionsType;

        private readonly List<Layer2Id> connectionsIds = new List<Layer2Id>();
        private readonly List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();

        /// <summary>
        /// This empty list is shared for every lookup that misses, so callers must not modify it.
        /// </summary>
        private static readonly IReadOnlyList<Layer2Id> EmptyConnectionsIds = new List<Layer2Id>();

        public ConnectionLink(Layer2Id id, ConnectionType connectionsType) : base(id)
        {
            this.connectionsType = connectionsType;
        }

        /// <summary>
        /// Copies the type and the connection ids. connectionPoints starts empty.
        /// </summary>
        public ConnectionLink(ConnectionLink connectionLink) : base(connectionLink)
        {
            connectionsIds.AddRange(connectionLink.connectionsIds);
            connectionsType = connectionLink.connectionsType;
        }

        /// <summary>
        /// Ids that the provider does not resolve to a Connection are skipped, and evaluation is
        /// lazy.
        /// </summary>
        private static IEnumerable<Connection> GetConnectionsInternal(IReadOnlyList<Layer2Id> connectionsIds, Func<Layer2Id, CoreObject> dataProvider)
        {
            foreach (var id in connectionsIds)
            {
                if (dataProvider.Invoke(id) is Connection connection)
                {
                    yield return connection;
                }
            }
        }

        /// <summary>
        /// Appends without a duplicate check.
        /// </summary>
        public void AddConnection(Layer2Id connectionId)
        {
            connectionsIds.Add(connectionId);
        }

        public void Add(ConnectionLink link, int proximityDelta)
        {
            // Ids are appended without de-duplication. Points are then merged by location.
            connectionsIds.AddRange(link.connectionsIds);
            MergeConnectionPoints(link, proximityDelta);
        }

        /// <summary>
        /// A point within proximityDelta of an existing one has its ids merged into that point. Any
        /// other point is added as the same ConnectionPoint instance, so the two links then share
        /// it.
        /// </summary>
        private void MergeConnectionPoints(ConnectionLink link, int proximityDelta)
        {
            foreach (var connectionPoint in link.GetConnectionPoints())
            {
                var existingConnectionPoint = GetConnectionPoint(connectionPoint.Location, proximityDelta);
                if (existingConnectionPoint != null)
                {
                    existingConnectionPoint.TryAddConnectionsIds(connectionPoint.ConnectionsIds);
                }
                else
                {
                    connectionPoints.Add(connectionPoint);
                }
            }
        }

        public void RemoveConnection(Layer2Id connectionId)
        {
            connectionsIds.Remove(connectionId);
            RemoveConnectionFromConnectionPoints(connectionId);
        }

        private void RemoveConnectionFromConnectionPoints(Layer2Id connectionId)
        {
            // The loop runs backwards so that RemoveAt does not skip entries. A point is dropped
            // only if it held the id and is left with exactly one id. For example, {A, B} minus A
            // leaves {B} and is removed, while {A, B, C} minus A is kept.
            for (var i = connectionPoints.Count - 1; i >= 0; i--)
            {
                var connectionPoint = connectionPoints[i];
                if (connectionPoint.RemoveConnectionId(connectionId) && connectionPoint.ConnectionsIds.Count == 1)
                {
                    connectionPoints.RemoveAt(i);
                }
            }
        }

        public void AddOrUpdateConnectionPoint(Point location, Layer2Id connection1Id, Layer2Id connection2Id, int proximityDelta)
        {
            // A connection meeting itself does not make a connection point.
            if (connection1Id == connection2Id)
            {
                return;
            }

            // A new point is created at location only when no existing point lies within
            // proximityDelta. TryAddConnectionId then ignores ids already present.
            var connectionPoint = GetConnectionPoint(location, proximityDelta);
            if (connectionPoint == null)
            {
                connectionPoints.Add(connectionPoint = new ConnectionPoint(location));
            }

            connectionPoint.TryAddConnectionId(connection1Id);
            connectionPoint.TryAddConnectionId(connection2Id);
        }

        public bool IsEmpty()
        {
            return connectionsIds.Count == 0;
        }

        public bool Contains(Layer2Id connectionId)
        {
            return connectionsIds.Contains(connectionId);
        }

        public bool ContainsOnlyEmptyConnections(Func<Layer2Id, CoreObject> dataProvider)
        {
            // Also returns true when no id resolves to a connection.
            foreach (var connection in GetConnections(dataProvider))
            {
                if (!connection.IsEmpty())
                {
                    return false;
                }
            }

            return true;
        }

        public bool Is(ConnectionType type)
        {
            return connectionsType == type;
        }

        public ConnectionPoint GetConnectionPoint(Point location, int proximityDelta = 0)
        {
            // Points are checked in insertion order, and the first one within proximityDelta wins.
            foreach (var connectionPoint in connectionPoints)
            {
                if (SchematicUtils.AreConnected(location, connectionPoint.Location, proximityDelta))
                {
                    return connectionPoint;
                }
            }

            return null;
        }

        public IReadOnlyList<ConnectionPoint> GetConnectionPoints()
        {
            return connectionPoints;
        }

        public IReadOnlyList<Layer2Id> GetConnectionsIds()
        {
            return connectionsIds;
        }

        public IReadOnlyList<Layer2Id> GetConnectionsIds(Point location, int proximityDelta)
        {
            // Returns the matching point's live id list, or the shared empty list when no point
            // matches.
            return GetConnectionPoint(location, proximityDelta)?.ConnectionsIds ?? EmptyConnectionsIds;
        }

        public IEnumerable<Connection> GetConnections(Func<Layer2Id, CoreObject> dataProvider)
        {
            return GetConnectionsInternal(connectionsIds, dataProvider);
        }

        public IEnumerable<Connection> GetConnections(Point location, int proximityDelta, Func<Layer2Id, CoreObject> dataProvider)
        {
            return GetConnectionsInternal(GetConnectionsIds(location, proximityDelta), dataProvider);
        }

        public IEnumerable<PinBase> GetConnectedPins(IDataProvider dataProvider)
        {
            // Each connection's pins are resolved through the same provider's GetCoreObject.
            return GetConnections(dataProvider.GetCoreObject).SelectMany(connection => connection.GetConnectedPins(dataProvider.GetCoreObject));
        }

        public IEnumerable<Junction> GetJunctions(IDataProvider dataProvider)
        {
            return GetConnections(dataProvider.GetCoreObject).SelectMany(connection => connection.GetJunctions());
        }

        public IEnumerable<Segment> GetSegments(IDataProvider dataProvider)
        {
            return GetConnections(dataProvider.GetCoreObject).SelectMany(connection => connection.GetSegments());
        }

        public IEnumerable<Layer2Id> GetDirectiveObjectsIds(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            return GetObjectsIds(dataProvider, connection => connection.GetDirectiveObjectsIds(), withoutRepetition);
        }

        public IEnumerable<DirectiveObject> GetDirectiveObjects(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            return GetObjects<DirectiveObject>(dataProvider, connection => connection.GetDirectiveObjectsIds(), withoutRepetition);
        }

        /// <summary>
        /// Directive object ids from the connections come first. Each one is recorded, so that with
        /// withoutRepetition the second loop skips ids that blankets would repeat.
        /// </summary>
        public IEnumerable<Layer2Id> GetDirectiveObjectsIdsWithTheseFromBlankets(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            List<Layer2Id> processedDirectiveObjectsIds = null;
            foreach (var directiveObjectId in GetObjectsIds(dataProvider, connection => connection.GetDirectiveObjectsIds(), withoutRepetition))
            {
                ProcessObject(directiveObjectId, ref processedDirectiveObjectsIds);
                yield return directiveObjectId;
            }

            foreach (var directiveObjectId in GetBlankets(dataProvider, withoutRepetition).SelectMany(blanket => blanket.GetDirectiveObjectsIds()))
            {
                // Without withoutRepetition, blanket ids are yielded even if already seen.
                if (!withoutRepetition || ProcessObject(directiveObjectId, ref processedDirectiveObjectsIds))
                {
                    yield return directiveObjectId;
                }
            }
        }

        public IEnumerable<Layer2Id> GetBlanketsIds(IDataProvider dataProvider, bool withoutRepetition)
        {
            return GetObjectsIds(dataProvider, connection => connection.GetBlanketsIds(), withoutRepetition);
        }

        public IEnumerable<Blanket> GetBlankets(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            return GetObjects<Blanket>(dataProvider, connection => connection.GetBlanketsIds(), withoutRepetition);
        }

        public IEnumerable<Layer2Id> GetNetLabelsIds(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            return GetObjectsIds(dataProvider, connection => connection.GetNetLabelsIds(), withoutRepetition);
        }

        public IEnumerable<NetLabel> GetNetLabels(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            return GetObjects<NetLabel>(dataProvider, connection => connection.GetNetLabelsIds(), withoutRepetition);
        }

        public IEnumerable<Layer2Id> GetBusEntryEndpointsIds(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            // Endpoint ids are read only from connections that are Bus instances.
            return GetObjectsIds(dataProvider, connection => (connection as Bus)?.GetBusEntryEndpointsIds(), withoutRepetition);
        }

        public IEnumerable<BusEntryEndpoint> GetBusEntryEndpoints(IDataProvider dataProvider, bool withoutRepetition = false)
        {
            return GetObjects<BusEntryEndpoint>(dataProvider, connection => (connection as Bus)?.GetBusEntryEndpointsIds(), withoutRepetition);
        }

        /// <summary>
        /// Connections are visited in id order. With withoutRepetition, one processed list spans
        /// all connections, so an id shared by two connections is yielded once. Each new
        /// enumeration starts with a fresh list.
        /// </summary>
        private IEnumerable<Layer2Id> GetObjectsIds(IDataProvider dataProvider, Func<Connection, IEnumerable<Layer2Id>> accessFunc, bool withoutRepetition)
        {
            List<Layer2Id> processedObjectsIds = null;

            foreach (var connectionId in connectionsIds)
            {
                foreach (var id in accessFunc.Invoke(dataProvider.GetObject<Connection>(connectionId)))
                {
                    if (!withoutRepetition || ProcessObject(id, ref processedObjectsIds))
                    {
                        yield return id;
                    }
                }
            }
        }

        /// <summary>
        /// Ids that do not resolve to a T are skipped.
        /// </summary>
        private IEnumerable<T> GetObjects<T>(IDataProvider dataProvider, Func<Connection, IEnumerable<Layer2Id>> accessFunc, bool withoutRepetition) where T : CoreObject
        {
            foreach (var id in GetObjectsIds(dataProvider, accessFunc, withoutRepetition))
            {
                if (dataProvider.GetCoreObject(id) is T t)
                {
                    yield return t;
                }
            }
        }

        /// <summary>
        /// The list is created lazily on the first call, which therefore always returns true. Later
        /// calls return false for an id already recorded and otherwise record it and return true.
        /// </summary>
        private bool ProcessObject(Layer2Id objectId, ref List<Layer2Id> processedObjectsIds)
        {
            if (processedObjectsIds == null)
            {
                processedObjectsIds = new List<Layer2Id>();
            }
            else if (processedObjectsIds.Contains(objectId))
            {
                return false;
            }

            processedObjectsIds.Add(objectId);

            return true;
        }

        public ConnectionType GetConnectionsType()
        {
            return connectionsType;
        }
    }
}
