/*
 * Serialized connection kinds: Direct, Wire, WireGroup, Cable and Harness.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    public enum ConnectionTypeData
    {
        Direct,
        Wire,
        WireGroup,
        Cable,
        Harness
    }
}
