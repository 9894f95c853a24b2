/*
 * Reads a text netlist that must open with a '+++++ Netlist of ... +++++' banner. A line beginning
 * with * names the current net, and every other line is a comma-separated list of component-pin
 * tokens added to that net. When the '+++++ Unconnected pins +++++' banner appears, the net loop
 * ends. ParseUnconnectedPins then takes the rest of the file and records those pins as not
 * connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	class UltiboardImporter : ImporterBase
	{
		protected override void Parse(MELMELIA.IO.LineStreamReader input)
		{
			NCNet net = null;

			string line = input.ReadLine();
			if (line == null || !Regex.IsMatch(line, @"\+{5} Netlist of .* \+{5}"))
			{
				throw new NetListImportException(input, "Missing header");
			}

			// This is set only after the banner check, so the banner has to be the very first
			// line, with no blank lines before it.
			input.SkipBlankLines = true;

			while ((line = input.ReadLine()) != null)
			{
				if (Regex.IsMatch(line, @"\+{5} Unconnected pins \+{5}"))
				{
					this.ParseUnconnectedPins(input);
					break;
				}

				Match m = Regex.Match(line, @"^\*\s*(\S+)");

				if (m.Success)
				{
					net = GetNet(m.Groups[1].Value);
				}
				else if (net == null)
				{
					throw new NetListImportException(input);
				}
				else
				{
					string[] pinlist = Regex.Split(line, @"\s*,\s*");

					foreach (string pin in pinlist)
					{
						if (pin.Length > 0)
						{
							// The first group is greedy, so R1-2 gives R1 and 2, and U1-A-3 gives
							// U1-A and 3.
							m = RequireMatch(pin, @"(\S+)-(\S+)");

							CreatePin(net, m.Groups[1].Value, m.Groups[2].Value);
						}
					}
				}
			}
		}

		private void ParseUnconnectedPins(MELMELIA.IO.LineStreamReader input)
		{
			string line;
			while ((line = input.ReadLine()) != null)
			{
				foreach (var (compRef, pinNum) in ParsePinList(line))
				{
					CreateNotConnectedPin(compRef, pinNum);
				}
			}
		}

		/// <summary>
		/// Empty entries, such as those left by a trailing comma, are dropped. The sequence is
		/// lazy, so each token is matched only as it is enumerated.
		/// </summary>
		private static IEnumerable<(string, string)> ParsePinList(string line)
		{
			string[] pinlist = Regex.Split(line, @"\s*,\s*");

			foreach (string pin in pinlist.Where(p => p.Length > 0))
			{
				var (compRef, pinNum) = RequireMatch(pin, @"(\S+)-(\S+)");

				yield return (compRef, pinNum);
			}
		}
	}
}
