/*
 * Records one meeting location and the ids of the connections that meet there, without duplicates.
 * ConnectionLink creates, merges and prunes these points.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Design
{
    public class ConnectionPoint
    {
        public Point Location { get; }

        /// <summary>
        /// This is a read-only view of the live list, so holders see later additions and removals.
        /// </summary>
        public IReadOnlyList<Layer2Id> ConnectionsIds => connectionsIds;

        private readonly List<Layer2Id> connectionsIds = new List<Layer2Id>();

        public ConnectionPoint(Point location)
        {
            Location = location;
        }

        public void TryAddConnectionId(Layer2Id connectionId)
        {
            if (!connectionsIds.Contains(connectionId))
            {
                connectionsIds.Add(connectionId);
            }
        }

        public void TryAddConnectionsIds(IEnumerable<Layer2Id> connectionsIds)
        {
            foreach (var connectionId in connectionsIds)
            {
                TryAddConnectionId(connectionId);
            }
        }

        public bool RemoveConnectionId(Layer2Id connectionId)
        {
            return connectionsIds.Remove(connectionId);
        }
    }
}
