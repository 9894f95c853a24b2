using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase;

/// <summary>
/// Manages a user-defined list of overrides on global variables.
/// </summary>
public class GlobalOverrides
{
	private readonly ISymbolTableQuery m_symbols;
	private readonly Dictionary<(string, TestDevice), IXJEaseValue> m_overrides = new();
	/// <summary>
	/// Group 1 is the optional device prefix before the last dot, group 2 the variable name and
	/// group 3 everything after the first '='. For example, "B1.U5.count=0x10" gives ("B1.U5",
	/// "count", "0x10"), and "count=a=b" gives a value of "a=b".
	/// </summary>
	private readonly Regex m_argPattern = new("^(?:(\\w+(?:\\.?\\w+)?)\\.)?(\\w+)=(.+)");
	/// <summary>
	/// Splits a "board.device" prefix so the board part can be checked on its own before device
	/// lookup.
	/// </summary>
	private readonly Regex m_devicePattern = new("(\\w+)\\.(\\w+)");

	/// <summary>
	/// Create a 'GlobalOverrides' instance.
	/// </summary>
	/// <param name="symbols">The symbol set to use when creating the overrides.</param>
	public GlobalOverrides(ISymbolTableQuery symbols)
	{
		m_symbols = symbols;
	}

	/// <summary>
	/// Add an override for a top-level ('board-level') global.
	/// </summary>
	/// <param name="name">The name of the global.</param>
	/// <param name="valueString">The value to override it with, in "0x42" string format.</param>
	public void Add(string name, string valueString)
	{
		Add(name, valueString, null);
	}

	/// <summary>
	/// Add an override for a 'device-level' global.
	/// </summary>
	/// <param name="name">The name of the global.</param>
	/// <param name="valueString">The value to override it with, in "0x42" string format.</param>
	/// <param name="device">The device to override on. If a 'board' global, provide <c>null</c>.</param>
	/// <exception cref="XJEaseException">The matching global could not be found.</exception>
	public void Add(string name, string valueString, TestDevice device)
	{
		// Takes the first global whose name matches exactly and whose device matches by
		// DevicesMatch, so a board global never satisfies a device request, nor the reverse.
		VariableSymbol match =
			m_symbols.AllGlobals
				.FirstOrDefault(p => p.VariableSymbol.Name == name
				                     && DevicesMatch(p.Device, device))
				?.VariableSymbol;

		if (match == null)
		{
			throw new XJEaseException((device != null ? "Device g" : "G") +
			                          $"lobal variable {DeviceVariableSymbol.MakeName(name, device)} not found");
		}

		IXJEaseValue value;
		// Only integer and string globals can be overridden, and any other type throws. The value
		// is checked here so that Apply only ever meets these two kinds.
		switch (match.Type)
		{
			case ExpressionType.Integer:
			{
				if (!IntValue.TryParseString(valueString, out IntValue intValue))
				{
					throw new XJEaseException(
						$"Invalid override value for {(device != null ? "device " : "")}global variable {DeviceVariableSymbol.MakeName(name, device)}: {valueString}");
				}

				value = intValue;
				break;
			}
			case ExpressionType.String:
				value = new StringValue(valueString);
				break;
			default:
				throw new XJEaseException(
					$"Cannot override a {(device != null ? "device " : "")}global variable of type {match.Type.GetOutputFormat()} from the command line.");
		}

		// Keyed on name and device, so a repeated override of the same global replaces the earlier
		// one and the last one given wins.
		m_overrides[(name, device)] = value;
	}

	/// <summary>
	/// Get a list of any overrides this instance contains.
	/// </summary>
	internal IEnumerable<(string name, TestDevice device, IXJEaseValue value)> Overrides =>
		m_overrides.Select(i => (i.Key.Item1, i.Key.Item2, i.Value));

	/// <summary>
	/// Sets any global overrides in the runtime
	/// </summary>
	/// <param name="runtime">An <see cref="XJERuntime"/> instance to apply the overrides to</param>
	public void Apply(XJERuntime runtime)
	{
		foreach (KeyValuePair<(string, TestDevice), IXJEaseValue> entry in m_overrides)
		{
			// Each entry holds either an IntValue or a StringValue, since Add only ever stores
			// those two, so the cast below holds.
			if (entry.Value is IntValue intValue)
			{
				runtime.SetGlobal(entry.Key.Item1, intValue, entry.Key.Item2);
			}
			else
			{
				runtime.SetGlobal(entry.Key.Item1, (StringValue) entry.Value, entry.Key.Item2);
			}
		}
	}

	/// <summary>
	/// Parse a 'set' command-line argument in the form <c>([device-ref]".")? var-name "=" value-string</c>,
	/// and return a tuple consisting of <c>(variable-name, value-string, device-ref|null)</c>
	/// </summary>
	/// <param name="arg">The argument to parse</param>
	/// <exception cref="XJEaseException">The argument string was not properly formed</exception>
	internal (string, string, string) ParseStringArgument(string arg)
	{
		Match match = m_argPattern.Match(arg);
		if (!match.Success)
		{
			throw new XJEaseException($"Failed to parse set argument: '{arg}'");
		}

		// An empty group 1 means no device prefix, and null is what marks the argument as a
		// board-level override.
		string deviceName = match.Groups[1].Length > 0 ? match.Groups[1].Value : null;
		return (match.Groups[2].Value, match.Groups[3].Value, deviceName);
	}

	/// <summary>
	/// Sets a list of overrides from a 'set' argument.
	/// Each is of the form: <c>(board:/device ".")? var-name's "=" value-string</c>
	/// </summary>
	/// <param name="project">
	/// The project that these overrides apply to. If <c>null</c>,
	/// device-level overrides will produce an error. Otherwise, their device
	/// prefix will be resolved to a <see cref="TestDevice"/> in the project.
	/// </param>
	public void SetOverriedesFromArgs(IEnumerable<string> overrideArgs, Project project)
	{
		// Every argument is parsed before any is applied, so one malformed argument throws before
		// anything is added.
		List<(string, string, string)> parsedArgs = overrideArgs.Select(ParseStringArgument).ToList();
		List<(string, string, string)> boardOverrides = parsedArgs.Where(o => o.Item3 == null).ToList();
		List<(string, string, string)> deviceOverrides = parsedArgs.Where(o => o.Item3 != null).ToList();

		foreach (var (name, valueString, _) in boardOverrides)
		{
			Add(name, valueString);
		}

		// Board overrides are added first. A missing project only becomes an error once a device
		// override is present.
		if (deviceOverrides.Count <= 0)
		{
			return;
		}

		if (project == null)
		{
			throw new XJEaseException("Cannot set device globals without a project");
		}

		var deviceFinder = new CircuitReferenceParser(new MELMELIA.XJEase.Compilation.CompiletimeCircuitQueryAdapter(project));

		// Finds the single device in the project that matches the given string
		TestDevice FindBestDeviceMatch(string key)
		{
			Match match = m_devicePattern.Match(key);
			// When the key has the "board.device" form, an unknown board gets its own message
			// instead of the general "device not found".
			if (match.Success && project.Boards[match.Groups[1].Value] == null)
			{
				throw new XJEaseException($"Project does not contain board '{match.Groups[1].Value}'");
			}

			ReferenceParseResult results = deviceFinder.FindDevices(key);
			IEnumerable<DeviceDescriptor> potentialDevices = results.Devices;
			if (!potentialDevices.Any())
			{
				throw new XJEaseException($"Project does not contain device '{key}'");
			}

			// Exactly one device must match. Zero or several matches both throw rather than
			// picking one.
			if (potentialDevices.Count() > 1)
			{
				throw new XJEaseException($"Device reference '{key}' is ambiguous.");
			}

			// Maps the single matched descriptor back to the project's TestDevice by descriptor
			// equality.
			return project.TestDevices.First(x => Equals(x.ToDescriptor(), potentialDevices.First()));
		}

		// Prefixes that are whitespace only are skipped here, so those arguments are quietly
		// dropped.
		foreach (var (name, valueString, deviceQuery) in deviceOverrides.Where(o => !string.IsNullOrWhiteSpace(o.Item3)).ToList())
		{
			TestDevice matchedDevice = FindBestDeviceMatch(deviceQuery);
			Add(name, valueString, matchedDevice);
		}
	}

	internal static bool DevicesMatch(TestDevice entryDevice, TestDevice targetDevice)
	{
		// A null entry device matches only a null target, which keeps board-level and device-level
		// globals apart.
		return entryDevice is not null
				? entryDevice.Equals(targetDevice)
				: targetDevice is null;
	}
}
