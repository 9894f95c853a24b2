/*
 * Reads a netlist report that must open with a NET LIST REPORT -- line. '*SIG name' lines start a
 * net, and other lines hold whitespace-separated comp.pin tokens that are added to the current
 * net. Pin lines before any *SIG line throw.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	class Unknown2Importer : ImporterBase
	{
		protected override void Parse(MELMELIA.IO.LineStreamReader input)
		{
			NCNet net = null;
			input.SkipBlankLines = true;

			string line = input.ReadLine();
			if (line == null || !Regex.IsMatch(line, @"^NET LIST REPORT --"))
			{
				throw new NetListImportException(input, "Missing header");
			}

			while ((line = input.ReadLine()) != null)
			{
				Match m = Regex.Match(line, @"^\*SIG (\S+)");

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
					// A line with leading whitespace splits into an empty first entry, which the
					// loop skips.
					string[] pinlist = Regex.Split(line, @"\s+");

					foreach (string pin in pinlist)
					{
						if (pin.Length == 0)
							continue;

						var (comp, pinNum) = RequireMatch(pin, @"(\S+?)\.(\w+)(:?\.[[:alpha:]])?");

						// Component references that start with a digit get an underscore prefix,
						// so component 3 becomes _3.
						if (char.IsDigit(comp[0]))
							comp = "_"+comp;

						CreatePin(net, comp, pinNum);
					}
				}
			}
		}
	}
}
