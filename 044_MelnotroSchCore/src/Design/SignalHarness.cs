/*
 * A connection of kind signal harness that keeps Connection's behaviour, exposes its data as
 * ISchDataSignalHarness and dispatches visitors to the matching overload.
 */
using Melnotro.Sch.Data.Design.Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design;

public class SignalHarness : Connection
{
        
    public new ISchDataSignalHarness SchData => base.SchData as ISchDataSignalHarness;

    public SignalHarness(Layer2Id id) : base(id)
    {
    }

    public SignalHarness(SignalHarness signalHarness) : base(signalHarness)
    {
    }

    public override ConnectionType GetConnectionType()
    {
        return ConnectionType.eSignalHarness;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
