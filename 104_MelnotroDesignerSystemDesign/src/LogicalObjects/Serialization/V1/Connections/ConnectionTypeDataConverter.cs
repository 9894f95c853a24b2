/*
 * Translates connection types between the runtime enumeration TSdConnectionType and the serialized
 * ConnectionTypeData, with one case per type in each direction so values round-trip.
 */
using System;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    internal static class ConnectionTypeDataConverter
    {
        /// <summary>
        /// Direct, Wire, WireGroup, Cable and Harness map to the data values of the same names; any
        /// other value throws NotImplementedException with the method name as its message.
        /// </summary>
        internal static ConnectionTypeData FromObject(TSdConnectionType obj)
        {
            switch (obj)
            {
                case TSdConnectionType.ecnDirect:
                    return ConnectionTypeData.Direct;
                case TSdConnectionType.ecnWire:
                    return ConnectionTypeData.Wire;
                case TSdConnectionType.ecnWireGroup:
                    return ConnectionTypeData.WireGroup;
                case TSdConnectionType.ecnCable:
                    return ConnectionTypeData.Cable;
                case TSdConnectionType.ecnHarness:
                    return ConnectionTypeData.Harness;
                default:
                    throw new NotImplementedException(nameof(FromObject));
            }
        }

        /// <summary>
        /// Exact inverse of FromObject: for example, Cable becomes ecnCable and ecnCable maps back
        /// to Cable. Unlisted values throw NotImplementedException.
        /// </summary>
        internal static TSdConnectionType ToObject(ConnectionTypeData data)
        {
            switch (data)
            {
                case ConnectionTypeData.Direct:
                    return TSdConnectionType.ecnDirect;
                case ConnectionTypeData.Wire:
                    return TSdConnectionType.ecnWire;
                case ConnectionTypeData.WireGroup:
                    return TSdConnectionType.ecnWireGroup;
                case ConnectionTypeData.Cable:
                    return TSdConnectionType.ecnCable;
                case ConnectionTypeData.Harness:
                    return TSdConnectionType.ecnHarness;
                default:
                    throw new NotImplementedException(nameof(ToObject));
            }
        }
    }
}
