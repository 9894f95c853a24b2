namespace Melnotro.Sch.Core.Design;

/// <summary>
/// eNoObject marks the absence of a connection object.
/// </summary>
public enum ConnectionType
{
    eNoObject,
    eNet,
    eBus,
    eSignalHarness
}
