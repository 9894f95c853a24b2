/*
 * Lists three physical connection types: PinToPin, Wire and Internal.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.ConnectionEntries;
using RT_PCB;
using RT_SchLib;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections
{
    public enum PhysicalConnectionType
    {
        PinToPin,
        Wire,
        Internal
    }
}
