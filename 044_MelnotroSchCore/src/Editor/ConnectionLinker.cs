/*
 * Tracks which connection ids are joined together by mapping each id to a ConnectionLink, with
 * many entries sharing one link object. Link merges the links of two ids into one and records
 * where they meet. Unlink detaches one id and reports a link as gone once it is empty. NewLink
 * groups a list of ids under a fresh link. Links get their ids from the schematic's IIdGenerator,
 * and ExcludeUniqueId is called with a link's unique id when that link is absorbed into another or
 * left empty.
 */
using System.Collections.Generic;

using NLog;

using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Core.Editor
{
    public class ConnectionLinker
    {
        private readonly Dictionary<Layer2Id, ConnectionLink> connectionIdToLink;
        private readonly SchematicData schematicData;
        private readonly IIdGenerator idGenerator;

        /// <summary>
        /// Returned for Layer2Id.Empty so that looking up the empty id never gives null; this one
        /// instance is shared and never stored in the dictionary.
        /// </summary>
        private static readonly ConnectionLink EmptyConnectionLink =
            new ConnectionLink(Layer2Id.Empty, ConnectionType.eNoObject);

        public ConnectionLinker(SchematicData schematicData)
        {
            connectionIdToLink = new Dictionary<Layer2Id, ConnectionLink>();
            this.schematicData = schematicData;
            this.idGenerator = schematicData.IdGenerator;
        }

        /// <summary>
        /// Copies each distinct link once and points every one of its connection ids at the copy,
        /// so ids that shared a link in the source still share one here; the copies are owned by
        /// the new schematicData.
        /// </summary>
        public ConnectionLinker(ConnectionLinker connectionLinker, SchematicData schematicData) : this(schematicData)
        {
            foreach (var link in connectionLinker.GetConnectionLinks())
            {
                var linkCopy = new ConnectionLink(link);
                linkCopy.SetOwner(schematicData);
                foreach (var connectionId in linkCopy.GetConnectionsIds())
                {
                    // Add throws if a connection id is listed by two different links.
                    connectionIdToLink.Add(connectionId, linkCopy);
                }
            }
        }

        public ConnectionLink GetConnectionLink(Layer2Id connectionId)
        {
            if (connectionId == Layer2Id.Empty)
            {
                return EmptyConnectionLink;
            }
            connectionIdToLink.TryGetValue(connectionId, out var result);
            return result;
        }

        /// <summary>
        /// A link is created only on a real miss; the empty id yields the sentinel, so no link is
        /// ever created for it.
        /// </summary>
        private ConnectionLink GetOrCreateConnectionLink(Layer2Id connectionId, ConnectionType connectionType)
        {
            var connectionLink = GetConnectionLink(connectionId);
            if (connectionLink == null)
            {
                connectionLink = CreateConnectionLink(connectionType);
                AddLink(connectionLink, connectionId);
            }
            return connectionLink;
        }

        private ConnectionLink CreateConnectionLink(ConnectionType connectionType)
        {
            var connectionLink = new ConnectionLink(idGenerator.NewId(), connectionType);
            connectionLink.SetOwner(schematicData);
            return connectionLink;
        }

        /// <summary>
        /// Linear search over the distinct links.
        /// </summary>
        public ConnectionLink GetConnectionLinkByItsId(Layer2Id connectionLinkId)
        {
            foreach (var connectionLink in GetConnectionLinks())
            {
                if (connectionLink.Id == connectionLinkId)
                {
                    return connectionLink;
                }
            }
            return null;
        }

        public IEnumerable<ConnectionLink> GetConnectionLinksByType(ConnectionType connectionsType)
        {
            List<Layer2Id> returnedConnectionLinksIds = null;
            // Values repeat the same link once per connection id, so each link is reported once by
            // its Id. The iterator is lazy: changing the map through Link, Unlink or NewLink while
            // it is being enumerated makes the dictionary throw.
            foreach (var link in connectionIdToLink.Values)
            {
                if (link.Is(connectionsType))
                {
                    if (returnedConnectionLinksIds == null)
                    {
                        returnedConnectionLinksIds = new List<Layer2Id>();
                    }
                    if (returnedConnectionLinksIds.Contains(link.Id) == false)
                    {
                        returnedConnectionLinksIds.Add(link.Id);
                        yield return link;
                    }
                }
            }
        }

        public IEnumerable<ConnectionLink> GetConnectionLinks()
        {
            List<Layer2Id> returnedConnectionLinksIds = null; ;
            foreach (var link in connectionIdToLink.Values)
            {
                if (returnedConnectionLinksIds == null)
                {
                    returnedConnectionLinksIds = new List<Layer2Id>();
                }
                if (returnedConnectionLinksIds.Contains(link.Id) == false)
                {
                    returnedConnectionLinksIds.Add(link.Id);
                    yield return link;
                }
            }
        }

        public void Link(Layer2Id connection1Id, ConnectionType connection1Type,
            Layer2Id connection2Id, ConnectionType connection2Type, Point location, int proximityDelta)
        {
            var link = GetOrCreateConnectionLink(connection1Id, connection1Type);
            var link2 = GetOrCreateConnectionLink(connection2Id, connection2Type);
            // Example: a and b share link L1 and c has no link. Link(a, c) creates L2 holding c,
            // repoints c to L1, merges L2 into L1 and excludes L2's unique id. If both ids already
            // share a link, only the connection point is added or updated.
            if (link.Id != link2.Id)
            {
                // update  id to link mapping
                foreach (var connectionId in link2.GetConnectionsIds())
                {
                    connectionIdToLink[connectionId] = link;
                }
                link.Add(link2, proximityDelta);
                idGenerator.ExcludeUniqueId(link2.GetUniqueId());
            }
            link.AddOrUpdateConnectionPoint(location, connection1Id, connection2Id, proximityDelta);
        }

        private void AddLink(ConnectionLink link, Layer2Id connectionId)
        {
            // Dictionary.Add throws if the id is already mapped; GetOrCreateConnectionLink reaches
            // this point only after a failed lookup.
            connectionIdToLink.Add(connectionId, link);
            link.AddConnection(connectionId);
        }

        public ConnectionLink Unlink(Layer2Id connectionId)
        {
            var connectionLink = GetConnectionLink(connectionId);
            if (connectionLink == null)
            {
                return null;
            }
            connectionLink.RemoveConnection(connectionId);
            connectionIdToLink.Remove(connectionId);
            // Null is returned both for an unknown id and for a link that has just become empty.
            if (connectionLink.IsEmpty())
            {
                idGenerator.ExcludeUniqueId(connectionLink.GetUniqueId());
                return null;
            }
            return connectionLink;
        }

        public ConnectionLink NewLink(List<Layer2Id> connectionsIds, ConnectionType connectionType)
        {
            ConnectionLink link = CreateConnectionLink(connectionType);
            // An id that is already mapped to a link, or is repeated in the list, makes AddLink
            // throw.
            connectionsIds.ForEach(id => AddLink(link, id));
            return link;
        }
    }
}
