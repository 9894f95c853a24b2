/*
 * Component on a sheet holding its pins, designator, current part number and current footprint
 * name. The constructor reads these values from component data, and a copy clones each pin. The
 * setters change the stored values without touching the data. Part count and component kind are
 * read from the data each time they are asked for.
 */
namespace Melnotro.Sch.Core.Design;

using System.Collections.Generic;
using RT_SchDataModel;

public class Part : PartBase
{
    public new ISchDataComponent? SchData => base.SchData as ISchDataComponent;

    public string Designator { get; private set; }

    public int CurrentPartId { get; private set; }

    public string CurrentFootprintName { get; private set; }

    public Part(Layer2Id id, ISchDataComponent schData, List<Pin> partPins)
        : base(id)
    {
        // Setting the data first also takes the orientation and mirroring from it before the pins
        // and fields are filled.
        this.SetSchData(schData);

        foreach (Pin pin in partPins)
        {
            this.AddPartPin(pin);
        }

        this.Designator = schData.GetDesignator().GetText() ?? string.Empty;
        this.CurrentPartId = schData.GetCurrentPartID();
        // Uses the model name of the current implementation of kind "PCBLIB", or an empty string
        // when there is none.
        this.CurrentFootprintName = Melnotro.Sch.Core.DesignUtils.SchematicUtils.GetCurrentImplementation(schData, "PCBLIB")?.GetModelName() ?? string.Empty;
    }

    public Part(Part part)
        : base(part)
    {
        foreach (Pin pin in part.GetPins())
        {
            // Each pin is cloned as its own type, so hidden pins stay hidden pins in the copy.
            this.AddPartPin(pin is not HiddenPin ? new Pin(pin) : new HiddenPin(pin as HiddenPin));
        }

        this.Designator = part.Designator;
        this.CurrentPartId = part.CurrentPartId;
        this.CurrentFootprintName = part.CurrentFootprintName;
    }

    public override string? GetName()
    {
        return this.SchData?.GetDesignItemId() ?? string.Empty;
    }

    public bool IsMultiPart()
    {
        // Needs SchData to be set. Example: a part count of 3 gives GetPartsCount 2 and
        // IsMultiPart true. A count of 2 gives 1 and false, so both methods agree that more than
        // one part means multi-part.
        return this.SchData!.GetPartCount() > 2;
    }

    public int GetPartsCount()
    {
        return this.SchData!.GetPartCount() - 1;
    }

    public RT_Workspace.TComponentKind GetComponentKind()
    {
        return this.SchData!.GetComponentKind();
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }

    public new IEnumerable<Pin> GetPins(bool ignoreHidden = false)
    {
        foreach (PinBase pinBase in base.GetPinsBase(ignoreHidden))
        {
            // The cast throws if any pin in the list is not a Pin; AddPartPin only accepts Pin.
            yield return (Pin)pinBase;
        }
    }

    public void AddPartPin(Pin pin)
    {
        this.AddPinBase(pin);
    }

    public void RemovePartPin(Layer2Id pinId)
    {
        this.RemovePinBase(pinId);
    }

    public void SetDesignator(string designator)
    {
        // Changes only the stored value, not the component data.
        this.Designator = designator;
    }

    public void SetCurrentPartId(int currentPartId)
    {
        this.CurrentPartId = currentPartId;
    }

    public void SetCurrentFootprintName(string currentFootprintName)
    {
        this.CurrentFootprintName = currentFootprintName;
    }

    public override void SetSchData(ISchDataGraphicalObject newSchData)
    {
        base.SetSchData(newSchData);

        if (this.SchData is not null)
        {
            this.Orientation = this.SchData.GetOrientation();
            this.IsMirrored = this.SchData.GetIsMirrored();
        }
    }
}
