/*
 * Reads a logical connection's entries, the number of usable links it carries and its physical
 * connections, picking what to read by whether it is a compound connection or a cable.
 */
using System.Linq;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static partial class ConnectionHelper
    {
        internal static IEnumerable<ConnectionEntry> GetConnectionEntries(this LogicalConnection connection)
        {
            // Null unless the connection is a CompoundConnection; GetEntries relies on that to
            // fall back.
            return (connection as CompoundConnection)?.Entries;
        }

        internal static IEnumerable<BaseEntry> GetEntries(this LogicalConnection connection)
        {
            return connection.GetConnectionEntries() ?? (IEnumerable<BaseEntry>) connection.ModuleEntries;
        }

        internal static int ConnectionCount(this LogicalConnection connection)
        {
            if (connection == null || connection.ModuleEntries.Count == 0) {
                return 0;
            }
            // The count is the smallest pin count over the module entries: entries with 4 and 6
            // pins give 4. A null connection or one with no module entries gives 0.
            return connection.ModuleEntries.Select(entry => entry.GetPins().Count()).Min();
        }

        internal static IEnumerable<PhysicalConnection> GetPhysicalConnections(this LogicalConnection connection)
        {
            var cable = connection as Interfaces.IContainer<EntriesConnection>;
            // Null for a connection that is not a container of EntriesConnection; otherwise the
            // physical connections of all its items, flattened in item order.
            return cable?.Items.SelectMany(entriesConnection => entriesConnection.PhysicalConnections);
        }
    }
}
