/*
 * Answers device, JTAG device, net and pin lookups by reference string, mostly by forwarding to
 * the ICircuitQueryAdapter given at construction. Device and pin references go through a
 * CircuitReferenceParser built on that same adapter. JTAG device lookups use a new
 * DeviceRangeParser on each call, and net lookups are resolved here. The suppression queries let
 * callers decide whether a failed lookup should be reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase;

internal class CircuitQuery
{
    private readonly ICircuitQueryAdapter m_adapter;

    private readonly CircuitReferenceParser m_referenceParser;

    public CircuitQuery(ICircuitQueryAdapter adapter)
    {
        m_adapter = adapter;
        m_referenceParser = new CircuitReferenceParser(adapter);
    }

    public ReferenceParseResult FindDevice(string deviceString)
    {
        return m_referenceParser.FindDevice(deviceString);
    }

    /// <summary>
    /// Returns null when the reference does not parse as a single device. In that case
    /// suppressMissingErrors stays false, because it is copied from the parser only after a
    /// successful parse.
    /// </summary>
    public JtagDeviceDescriptor? FindJtagDevice(string deviceString, out bool suppressMissingErrors)
    {
        suppressMissingErrors = false;

        // Ensure the device exists
        var deviceParser = new DeviceRangeParser(m_adapter);
        try
        {
            deviceParser.ParseSingleDevice(deviceString);
            suppressMissingErrors = deviceParser.MissingJtagErrorsSuppressed;
            return deviceParser[deviceParser.FirstDeviceChainOrder];
        }
        catch (ParseException)
        {
            return null;
        }
    }

    public bool IsMulticoreDevice(string deviceString)
    {
        var result = m_referenceParser.FindDevice(deviceString);
        var deviceDescriptor = result.FirstDevice;
        // When the lookup yields no FirstDevice, the answer is false and the adapter is not asked.
        return deviceDescriptor != null && m_adapter.IsMulticoreDevice(deviceDescriptor);
    }

    public NetDescriptor? FindNet(string netString)
    {
        // The whole string is tried first as a net name with no board, so a net whose own name
        // contains a dot can still be found; the string is split into board and net only if that
        // fails.
        var net = m_adapter.FindNet(null, netString);
        if (net == null)
        {
            SplitNetString(netString, out string? board, out string net1);
            net = m_adapter.FindNet(board, net1);
        }

        return net;
    }

    private static void SplitNetString(string netString, out string? board, out string net)
    {
        // Splits at the first dot only: "B1.CLK" gives board "B1" and net "CLK", and "A.B.C" gives
        // "A" and "B.C". With no dot, the board is null and the net is the whole string.
        var separatorIndex = netString.IndexOf(".");
        if (separatorIndex >= 0)
        {
            board = netString.Substring(0, separatorIndex);
            net = netString.Remove(0, separatorIndex + 1);
        }
        else
        {
            board = null;
            net = netString;
        }
    }

    public PinDescriptor? FindPin(string pinString, out bool suppressMissingError)
    {
        return m_referenceParser.FindPin(pinString, out suppressMissingError);
    }

    public int GetDevicePinCount(DeviceDescriptor device)
    {
        Guard.AgainstNull(device, "device");
        return m_adapter.GetDevicePinCount(device);
    }

    public int GetNetPinCount(NetDescriptor net)
    {
        Guard.AgainstNull(net, "net");
        return m_adapter.GetNetPinCount(net);
    }

    public ComponentBsdlInfo GetBsdlInfo(JtagDeviceDescriptor device)
    {
        Guard.AgainstNull(device, "device");
        return m_adapter.GetBsdlInfo(device);
    }

    public bool ShouldSuppressMissingJtagDeviceError(ReferenceParseResult result)
    {
        var deviceDescriptor = result.FirstDevice;
        if (deviceDescriptor == null)
        {
            // With no resolved device, errors are suppressed only if at least one core was missing
            // and the adapter suppresses errors for every such core. The Any check is needed
            // because All returns true on an empty sequence.
            return result.MissingCores.Any() && result.MissingCores.All(c => ShouldSuppressMissingJtagCoreErrors(c.Item1, c.CoreRef));
        }

        return ShouldSuppressMissingJtagErrors(deviceDescriptor);
    }

    public bool ShouldSuppressMissingPinError(PinDescriptor pin)
    {
        return m_adapter.ShouldSuppressMissingPinErrors(pin);
    }

    public bool ShouldSuppressMissingPinError(DeviceDescriptor device)
    {
        return m_adapter.ShouldSuppressMissingPinErrors(device);
    }


    private bool ShouldSuppressMissingJtagCoreErrors(JtagDeviceDescriptor device, string coreName)
    {
        return m_adapter.ShouldSuppressMissingJtagCoreErrors(device, coreName);
    }

    private bool ShouldSuppressMissingJtagErrors(DeviceDescriptor device)
    {
        return m_adapter.ShouldSuppressMissingJtagErrors(device);
    }
}
