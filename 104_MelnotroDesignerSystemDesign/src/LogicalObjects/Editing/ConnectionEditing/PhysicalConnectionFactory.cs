/*
 * Maps a TSdConnectionType to a kind of physical connection and creates the matching connection
 * object with a PinPair, drawing ids from the supplied getId callback. Default, design wires and
 * design buses become pin-to-pin connections, and plain wires and buses become Wire objects. Any
 * other value throws NotImplementedException.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    static class PhysicalConnectionFactory
    {
        internal static PhysicalConnectionType GetPhysicalConnectionTypeByConnectionType(TSdConnectionType connectionType)
        {
            switch (connectionType)
            {
                case TSdConnectionType.Default:
                case TSdConnectionType.DesignWire:
                case TSdConnectionType.DesignBus:
                {
                    return PhysicalConnectionType.PinToPin;
                }
                case TSdConnectionType.Wire:
                case TSdConnectionType.Bus:
                {
                    return PhysicalConnectionType.Wire;
                }
                default:
                {
                    throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// getId is called twice, first for the connection and then for its PinPair, so the two get
        /// different ids only if each call returns a new one.
        /// </summary>
        internal static PhysicalConnection CreateConnection(TSdConnectionType connectionType, Func<int> getId)
        {
            PhysicalConnectionType type = GetPhysicalConnectionTypeByConnectionType(connectionType);
            switch (type)
            {
                case PhysicalConnectionType.PinToPin:
                    return new PinToPinConnection(getId()) { PinPair = new PinPair(getId()) };
                case PhysicalConnectionType.Wire:
                    return new Wire(getId()) { PinPair = new PinPair(getId()) };
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only DesignWire and DesignBus get an internal connection; Default maps to pin-to-pin
        /// above but throws here.
        /// </summary>
        internal static InternalConnection CreateInternalConnection(TSdConnectionType connectionType, Func<int> getId)
        {
            switch (connectionType)
            {
                case TSdConnectionType.DesignWire:
                case TSdConnectionType.DesignBus:
                {
                    return new InternalConnection(getId()) { PinPair = new PinPair(getId()) };
                }
            }
            throw new NotImplementedException();
        }
    }
}
