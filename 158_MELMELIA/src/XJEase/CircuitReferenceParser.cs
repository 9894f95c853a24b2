/*
 * Resolves dotted text references to devices, cores and pins through an ICircuitQueryAdapter. A
 * device reference is looked up across all boards and then, if its first part names a board,
 * within that board. Multi-part names are tried at every split between device name and core name,
 * and cores the adapter cannot find are collected for the caller. FindPin tries device prefixes of
 * a pin reference from longest to shortest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.XJEase;

internal class CircuitReferenceParser
{
    private static readonly char[] RefPartSeparators = {'.'};
    private readonly ICircuitQueryAdapter m_adapter;

    public CircuitReferenceParser(ICircuitQueryAdapter adapter)
    {
        m_adapter = adapter;
    }

    public ReferenceParseResult FindDevice(string deviceRef)
    {
        var result = FindDevices(deviceRef);
        // Any count other than one is an error. For zero matches FindDevices has already set a
        // parse or not-found message, so only several matches get the ambiguity text; missing
        // cores are kept either way.
        if (result.Devices.Count()==1)
        {
            return result;
        }

        var error = result.Error ?? $"Ambiguous device reference: '{deviceRef}'";
        return ReferenceParseResult.CreateErrorResult(error, result.MissingCores);
    }

    public ReferenceParseResult FindDevices(string deviceRef)
    {
        var parts = ParseDeviceReferenceString(deviceRef, out string? error);
        if (error != null)
        {
            return ReferenceParseResult.CreateErrorResult(error);
        }

        List<(JtagDeviceDescriptor device, string core)>? missingCores = null;

        // The unscoped search must run before ExtractBoard, because ExtractBoard removes the board
        // name from parts; running it first lets the full reference also be tried across all
        // boards.
        var result = FindDevices(null, parts!, ref missingCores);

        var board = ExtractBoard(parts!);
        if (board != null)
        {
            // Results of both searches are combined, so a reference that matches both ways yields
            // several devices, which FindDevice then reports as ambiguous.
            result.AddRange(FindDevices(board, parts!, ref missingCores));
        }

        var missingCoresResult = missingCores ?? Enumerable.Empty<(JtagDeviceDescriptor device, string core)>();
        if (result.Count == 0)
        {
            return ReferenceParseResult.CreateErrorResult($"Device '{deviceRef}' not found.", missingCoresResult);
        }

        return new ReferenceParseResult(result, null, missingCoresResult);
    }

    private List<DeviceDescriptor> FindDevices(string? boardName, List<string> parts,
        ref List<(JtagDeviceDescriptor device, string core)>? missingCores)
    {
        var devices = new List<DeviceDescriptor>();
        // A single part is a plain device name. An empty list, left when the reference was only a
        // board name, falls through to the combination search, whose loop never runs, so it finds
        // nothing.
        if (parts.Count == 1)
        {
            if (boardName != null)
            {
                var device = m_adapter.FindDevice(boardName, parts[0]);
                if (device != null)
                {
                    devices.Add(device);
                }
            }
            else
            {
                devices = m_adapter.FindDevices(parts[0]).ToList();
            }
        }
        else
        {
            TryDeviceAndMcdCombinations(boardName, parts, ref missingCores, devices);
        }

        return devices;
    }

    private static List<string>? ParseDeviceReferenceString(string? reference, out string? error)
    {
        error = null;
        if (String.IsNullOrEmpty(reference))
        {
            error = "Device not defined.";
            return null;
        }

        // Whitespace-only input passes the null-or-empty check but is empty after trimming, so it
        // gets its own message.
        reference = reference!.Trim();
        if (reference.Length == 0)
        {
            error = "Missing device reference.";
            return null;
        }

        var parts = reference.Split(RefPartSeparators).Select(p => p.Trim()).ToList();

        // A leading, trailing or doubled dot, as in "U1." or "U1..C0", produces an empty part and
        // is rejected.
        if (parts.Any(p => p.Length == 0))
        {
            error = "Invalid device reference: '" + reference + "'.";
            return null;
        }

        return parts;
    }

    private string? ExtractBoard(List<string> parts)
    {
        if (m_adapter.BoardExists(parts[0]))
        {
            var board = parts[0];
            // Changes the caller's list so the remaining parts are relative to the board.
            parts.RemoveAt(0);
            return board;
        }

        return null;
    }

    private void TryDeviceAndMcdCombinations(string? boardName, List<string> parts,
        ref List<(JtagDeviceDescriptor device, string core)>? missingCores, List<DeviceDescriptor> devices)
    {
        // Split point i takes the first i+1 parts as the device name and the rest as the core
        // name. For U1.A.C0 this tries device U1 with core A.C0, then device U1.A with core C0,
        // then device U1.A.C0 with no core.
        for (var i = 0; i < parts.Count; i++)
        {
            var deviceParts = i + 1;
            var coreParts = parts.Count - deviceParts;
            var coreStart = i + 1;

            var deviceQuery = string.Join(".", parts.GetRange(0, deviceParts));
            var deviceMatches = new List<DeviceDescriptor>();
            
            if (boardName != null)
            {
                var device = m_adapter.FindDevice(boardName, deviceQuery);
                if (device != null)
                {
                    deviceMatches.Add(device);
                }
            }
            else
            {
                deviceMatches.AddRange(m_adapter.FindDevices(deviceQuery));
            }

            if (coreParts == 0)
            {
                devices.AddRange(deviceMatches);
            }
            else
            {
                // Cores are looked up only on JTAG matches, and other matches are dropped at this
                // split. A core that is not found is recorded with its device and the joined core
                // name, and the list is created on first use.
                foreach (var match in deviceMatches.OfType<JtagDeviceDescriptor>())
                {
                    var coreQuery = string.Join(".", parts.GetRange(coreStart, coreParts));
                    var core = m_adapter.FindCore(match, coreQuery);
                    if (core != null)
                    {
                        devices.Add(core);
                    }
                    else
                    {
                        if (missingCores == null)
                        {
                            missingCores = new List<(JtagDeviceDescriptor device, string core)>();
                        }

                        missingCores.Add((match, coreQuery));
                    }
                }
            }
        }
    }

    public PinDescriptor? FindPin(string pinRef, out bool suppressMissingError)
    {
        suppressMissingError = false;
        var parts = ParsePinReferenceString(pinRef);
        if (parts == null)
        {
            return null;
        }

        // Tries the longest device prefix first. For U1.C0.A5 it tries device U1.C0 with pin A5,
        // then device U1 with pin C0.A5.
        for (var deviceEnd = parts.Count - 1; deviceEnd >= 1; deviceEnd--)
        {
            var pinReference = string.Join(".",
                parts.GetRange(deviceEnd, parts.Count - deviceEnd));
            var deviceRef = string.Join(".",
                parts.GetRange(0, deviceEnd));

            var deviceResult = FindDevice(deviceRef);
            var device = deviceResult.FirstDevice;
            if (device != null)
            {
                // The first prefix that resolves to exactly one device decides the result. The
                // adapter's answer is returned even when it is null, and no shorter prefix is
                // tried.
                return m_adapter.FindPin(device.BoardName, device.Reference, pinReference,
                    out suppressMissingError);
            }
        }

        return null;
    }

    private static List<string>? ParsePinReferenceString(string reference)
    {
        if (String.IsNullOrEmpty(reference))
        {
            return null;
        }

        reference = reference.Trim();
        if (reference.Length == 0)
        {
            return null;
        }

        var parts = reference.Split(RefPartSeparators).Select(p => p.Trim()).ToList();

        // Fewer than two parts leaves no room for both a device name and a pin name.
        if (parts.Any(p => p.Length == 0) || parts.Count < 2)
        {
            return null;
        }

        return parts;
    }
}
