namespace Melnotro.Sch.Core.Design;

using Melnotro.Sch.Core.DesignUtils;
using Rt_Schematic;

/// <summary>
/// Output point of a harness connector. Its position comes from the connector's data, and it
/// reports the owning connector's harness type.
/// </summary>
public class HarnessConnectorOutput : HarnessEntry, IHasHarnessType
{
    public HarnessConnectorOutput(Layer2Id id)
        : base(id)
    {
    }

    public HarnessConnectorOutput(HarnessConnectorOutput harnessEntry)
        : base(harnessEntry)
    {
    }

    public void SetSchData(RT_SchDataModel.ISchDataHarnessConnector newSchData)
    {
        // The location comes from the connector data, the orientation from its side, and the
        // distance from top from its primary connection position.
        this.Location = SchematicUtils.GetHarnessConnectorOutputLocation(newSchData);
        this.Orientation = newSchData.GetSide();
        this.DistanceFromTop = newSchData.GetPrimaryConnectionPosition();
    }

    public string GetHarnessType()
    {
        // Needs an owner; the HarnessConnector constructors set it.
        return this.OwnerObject!.GetHarnessType();
    }
}
