namespace Melnotro.Sch.Core.Design;

/// <summary>
/// eNoObject marks the absence of a connection object.
/// </summary>
public enum ConnectionType
{
    eNoObject,
    eNet,
    eBus,
    eSignalHarness,
    // Names the callers use for these members: the link type, and the kind of trace source
    // (a plain net, a bus signal of a vector bus, a signal of a harness).
    Net = eNet,
    Bus = eBus,
    SignalHarness = eSignalHarness,
    etNet = eNet,
    etBus = eBus,
    etHarness = eSignalHarness,
    Vector = eNet,
    BusSignal_Vector = eBus,
    eSignalGroup = eBus,
    BusSignal_Harness = eSignalHarness,
}
