/*
 * Reads a netlist in which a line holding one token with no leading space names a net. Each
 * following line of exactly three spaces, a component and a pin adds a pin to that net. Any other
 * line, or a pin line before the first net, throws.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	class Unknown5Importer : ImporterBase
	{
		protected override void Parse(MELMELIA.IO.LineStreamReader input)
		{
			input.SkipBlankLines = true;
			NCNet net = null;

            foreach (string line in input.ReadAllLines())
			{
				Match m = Regex.Match(line, @"^(\S+)$");

				if (m.Success)
				{
					net = GetNet(m.Groups[1].Value);
				}
				else
				{
					m = Regex.Match(line, @"^   (\S+)\s+(\S+)$");

					if (m.Success && net != null)
					{
						var (comp, pin) = m;

						CreatePin(net, comp, pin);
					}
					else
					{
						throw new NetListImportException(input);
					}
				}
			}
		}
	}
}
