using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    /// <summary>
    /// Provides helper methods for <see cref="CompoundConnection"/>.
    /// </summary>
    internal static class CompoundConnectionHelper
    {
        /// <summary>
        /// Returns all the internal connections of the specified logical connection.
        /// </summary>
        internal static IEnumerable<PhysicalConnection> GetInternalConnections(this CompoundConnection connection)
        {
            // Flattens the physical connections of every entry-to-entry link in the connection.
            return connection.ConnectionEntriesConnections.SelectMany(ec => ec.PhysicalConnections);
        }

        /// <summary>
        /// Returns all the connected internal pins of the specified connection entry.
        /// </summary>
        internal static IEnumerable<Pin> GetInternalConnectedPins(this ConnectionEntry entry)
        {
            // Set of the entry's own pins, so pins of other entries on the same nets are filtered
            // out.
            var entryPins = new HashSet<Pin>(entry.GetPins());

            // Only links touching this entry are taken; a pin on several nets may be yielded more
            // than once.
            return entry.Connection.ConnectionEntriesConnections
                .Where(ec => ec.ConnectionEntry1 == entry || ec.ConnectionEntry2 == entry)
                .SelectMany(ec => ec.PhysicalConnections)
                .SelectMany(pc => pc.Net.Pins)
                .Where(pin => entryPins.Contains(pin));
        }

        /// <summary>
        /// Returns all the unconnected internal pins of the specified connection entry.
        /// </summary>
        internal static IEnumerable<Pin> GetInternalUnconnectedPins(this ConnectionEntry entry)
        {
            // Built as a set so each pin test is a constant-time lookup.
            var entryConnectedPins = new HashSet<Pin>(entry.GetInternalConnectedPins());
            return entry.GetPins().Where(pin => !entryConnectedPins.Contains(pin));
        }

        /// <summary>
        /// Returns all the internal connection entries of the specified connection.
        /// </summary>
        internal static IEnumerable<ConnectionEntry> GetInternallyConnectedEntries(this CompoundConnection connection)
        {
            // Copied to an array so the store is read once for both ends of each link.
            var ecs = connection.ConnectionEntriesConnections.ToArray();

            // Both ends of every link, without nulls and without repeats.
            return ecs.Select(ec => ec.ConnectionEntry1)
                .Concat(ecs.Select(ec => ec.ConnectionEntry2))
                .Where(e => e != null)
                .Distinct();
        }

        /// <summary>
        /// Returns all the internally unconnected entries of the specified connection.
        /// </summary>
        internal static IEnumerable<ConnectionEntry> GetInternallyUnconnectedEntries(this CompoundConnection connection)
        {
            // Materialized once so the filter below does not rebuild it for each entry.
            var connectedEntries = connection.GetInternallyConnectedEntries().ToArray();

            return connection.Entries.Where(e => !connectedEntries.Contains(e));
        }

        /// <summary>
        /// Check is connection with the passed connection entries is exists.
        /// </summary>
        /// <param name="connection">Connection ganeral object</param>
        /// <param name="entry1">Connection entry 1</param>
        /// <param name="entry2">Connection entry 2</param>
        /// <returns></returns>
        internal static bool IsEntriesConnectionExists(this CompoundConnection connection, ConnectionEntry entry1,
            ConnectionEntry entry2)
        {
            // Order does not matter: a link from entry2 to entry1 also counts as a match.
            return connection.ConnectionEntriesConnections.Any(ec =>
                (ec.ConnectionEntry1 == entry1 && ec.ConnectionEntry2 == entry2)
                ||
                (ec.ConnectionEntry1 == entry2 && ec.ConnectionEntry2 == entry1));
        }
    }
}
