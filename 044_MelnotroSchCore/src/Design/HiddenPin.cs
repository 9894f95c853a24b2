/*
 * Part pin tied to a named hidden net rather than to a drawn connection. It reports no connection,
 * always reports itself as hidden, and throws on any attempt to connect or disconnect it.
 */
namespace Melnotro.Sch.Core.Design;

using System;

public class HiddenPin : Pin
{
    private readonly string hiddenNetName;

    public HiddenPin(Layer2Id id, string hiddenNetName)
        : base(id)
    {
        this.hiddenNetName = hiddenNetName;
    }

    public HiddenPin(HiddenPin hiddenPin)
        : base(hiddenPin)
    {
        this.hiddenNetName = hiddenPin.hiddenNetName;
    }

    public string GetHiddenNetName()
    {
        return this.hiddenNetName;
    }

    public override bool HasConnection()
    {
        return false;
    }

    /// <summary>
    /// Both connection calls throw InvalidOperationException, so callers must filter with IsHidden
    /// or use GetHiddenPins first.
    /// </summary>
    public override void ConnectConnection(Layer2Id connectionId)
    {
        throw new InvalidOperationException("HiddenPin can't have connection.");
    }

    public override Layer2Id Disconnect()
    {
        throw new InvalidOperationException("HiddenPin can't have connection.");
    }

    public override bool IsHidden()
    {
        return true;
    }
}
