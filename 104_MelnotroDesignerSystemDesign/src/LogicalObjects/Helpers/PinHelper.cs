/*
 * Navigates outward from a pin: through its component's entry-pin map to the pin's entry, then the
 * entries connection, the physical connection whose net holds the pin, and from that the net or
 * the mated pin and component. Each link from GetEntry to GetMatedComponent returns null when the
 * previous one is missing, so callers get null for an unlinked pin.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class PinHelper
    {
        internal static BaseEntry GetEntry(this Pin pin)
        {
            // Null when the pin has no component, the component has no map, or the map holds no
            // entry for the pin.
            return pin.Component?.GetEntryPinMap()?.GetPinEntry(pin);
        }

        internal static EntriesConnection GetEntriesConnection(this Pin pin)
        {
            return pin.GetEntry()?.EntriesConnection;
        }

        internal static PhysicalConnection GetPhysicalConnection(this Pin pin, EntriesConnection entriesConnection)
        {
            if (entriesConnection == null)
                return null;
            // Picks the first physical connection whose net contains the pin; null when none does
            // or no connection is given.
            return entriesConnection.PhysicalConnections.FirstOrDefault(physicalConnection => physicalConnection.Net.Contains(pin));
        }

        internal static PhysicalConnection GetPhysicalConnection(this Pin pin)
        {
            EntriesConnection entriesConnection = pin.GetEntriesConnection();

            if (entriesConnection != null)
            {
                return pin.GetPhysicalConnection(entriesConnection);
            }
            return null;
        }

        internal static BaseNet GetNet(this Pin pin)
        {
            return pin.GetPhysicalConnection()?.Net;
        }

        internal static Pin GetMatedPin(this Pin pin)
        {
            PhysicalConnection conn = pin.GetPhysicalConnection();
            if (conn == null)
                return null;
            // The physical connection itself resolves which pin is mated to this one.
            return conn.GetMatedPin(pin);
        }

        internal static Component GetMatedComponent(this Pin pin)
        {
            return pin.GetMatedPin()?.Component;
        }

        internal static Module TryToGetParentModule(this Pin pin)
        {
            // Uses as, so a component owned by anything other than a Module yields null.
            return pin.Component.Owner as Module;
        }

        internal static CompoundConnection TryToGetParentConnection(this Pin pin)
        {
            return pin.Component.Owner as CompoundConnection;
        }
    }
}
