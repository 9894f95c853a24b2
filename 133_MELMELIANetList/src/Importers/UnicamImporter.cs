using System;
using System.Text.RegularExpressions;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Each line is comp.pin followed by the net name; a line of asterisks ends the list.
	/// </summary>
	class UnicamImporter : MELMELIA.NetList.Importers.ImporterBase
	{
		protected override void Parse(MELMELIA.IO.LineStreamReader input)
		{
			input.SkipBlankLines = true;

            foreach (string line in input.ReadAllLines())
			{
				if (line.StartsWith("**************"))
				{
					break;
				}

				// The net name may be followed by more text or may end the line.
				Match m = Regex.Match(line, @"^(?<comp>\S+)\.(?<pin>\S+) +(?<net>\S+)");

				if (!m.Success)
				{
					throw new NetListImportException(input);
				}

				var net = GetNet(m.Groups["net"].Value);

				CreatePin(net, m.Groups["comp"].Value, m.Groups["pin"].Value);
			}
		}
	}
}
