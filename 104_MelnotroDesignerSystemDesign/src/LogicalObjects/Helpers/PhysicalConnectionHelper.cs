/*
 * Navigates from a physical connection to the other pin and to the connections that own it.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class PhysicalConnectionHelper
    {
        internal static Pin GetMatedPin(this PhysicalConnection connection, Pin pin)
        {
            // With pins P1 and P2, passing P1 gives P2; null if no pin differs, and
            // InvalidOperationException if more than one pin differs.
            return connection.Pins.SingleOrDefault(p => p != pin);
        }

        internal static EntriesConnection GetEntriesConnection(this PhysicalConnection connection)
        {
            // An owner of any other type makes the cast throw; a null owner gives null, which
            // GetLogicalConnection passes on as null.
            return (EntriesConnection) connection.Owner;
        }

        internal static LogicalConnection GetLogicalConnection(this PhysicalConnection connection)
        {
            return connection.GetEntriesConnection()?.Connection;
        }
    }
}
