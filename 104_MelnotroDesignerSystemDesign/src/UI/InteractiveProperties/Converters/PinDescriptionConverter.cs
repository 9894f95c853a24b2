/*
 * Describes a pin, or what it is mated to. For wire connections the label is the connection
 * designator and the wire designator joined by a hyphen; otherwise it is the pin's own description
 * from DescriptionHelper. Null inputs give "No Connection".
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;

#pragma warning disable 1591

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    /// <summary>
    /// Converter for pin
    /// </summary>
    public static class PinDescriptionConverter
    {
        public static string ConvertTo(Pin pin)
        {
            return DescriptionHelper.GetDescription1(pin);
        }

        public static string ConvertToMated(Pin pin, LogicalConnection connection)
        {
            if (pin == null)
            {
                return "No Connection";
            }

            return ConvertToMatedImpl(pin, connection);
        }

        public static string ConvertToMatedWire(Wire wire, LogicalConnection connection)
        {
            if (wire == null || connection == null)
            {
                return "No Connection";
            }

            return GetWireDescription(wire, connection);
        }

        private static string ConvertToMatedImpl(Pin pin, LogicalConnection connection)
        {
            // The pin's physical connection is looked up only when the connection is a wire. A
            // physical connection that is not a Wire becomes null here.
            if (!ConnectionHelper.IsWire(connection))
            {
                return DescriptionHelper.GetDescription1(pin);
            }

            var wire = PinHelper.GetPhysicalConnection(pin) as Wire;
            return GetWireDescription(wire, connection);
        }

        private static string GetWireDescription(Wire wire, LogicalConnection connection)
        {
            // Null parts turn into empty text, so connection "C1" with no wire gives "C1-".
            // ConvertToMatedWire rejects nulls before reaching this point.
            return connection?.Designator + "-" + wire?.Designator;
        }
    }
}
