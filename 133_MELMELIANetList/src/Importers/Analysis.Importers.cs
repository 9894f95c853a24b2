/*
 * Reads a whitespace-separated text netlist and turns the lines under a *NET section heading into
 * pins on nets. Each line is split into tokens. A first token wrapped in single quotes names the
 * net, and the remaining tokens are component/pin pairs added to it. A line without a quoted name
 * adds its pins to the net from the previous line, because the net variable carries across lines.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.IO.CsvExtensions;
using CsvHelper;
using CsvHelper.Configuration;
using MELMELIA.ExternalHardware;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	class SfxT1Importer : ImporterBase
	{
		protected override void Parse(LineStreamReader input)
		{
			NCNet net = null;
			input.RemoveComments = true;
			input.SkipBlankLines = true;

			string line;
			char[] fieldSeparator = { ' ', '\t' };
			bool nets = false;

			while ((line = input.ReadLine()) != null)
			{
				// Any line starting with '*' ends the net section, so later sections are not read
				// as pins; a *NET line starts one.
				if (Regex.IsMatch(line, @"^\s*\*"))
				{
					nets = Regex.IsMatch(line, @"^\s*\*NET\b");
				}
				else if (nets)
				{
					string[] pinList = line.Split(fieldSeparator, StringSplitOptions.RemoveEmptyEntries);

					if (pinList.Length == 0)
						continue;

					int i = 0;

					string netName;
					if (pinList[0].StartsWith("'", StringComparison.Ordinal))
					{
						netName = pinList[0];
						// The name needs both quotes and at least one character between them: 'A'
						// passes, while '' (length 2) is rejected.
						if (!netName.EndsWith("'", StringComparison.Ordinal) || netName.Length <= 2)
						{
							throw new LineParseException(input, "Invalid net name: {0}", netName);
						}

						// Strips the quotes, so 'GND' becomes the net GND.
						net = GetNet(netName.Substring(1, netName.Length - 2));
						i = 1;
					}
					else if (net == null)
					{
						// A continuation line that comes before any net has been named has nowhere
						// to put its pins.
						throw new LineParseException(input);
					}

					while (i < pinList.Length)
					{
						// The first group is greedy, so U1/A/3 splits into component U1/A and pin
						// 3.
						var (comp, pin) = RequireMatch(pinList[i], @"(\S+)\/(\S+)");

						CreatePin(net, comp, pin);
						++i;
					}
				}
			}
		}
	}
}
