/*
 * Reads an EasyPC for Windows netlist in which a header line such as /R1[... opens a component and
 * the lines after it, in the form pin[...=net], each add one pin of that component to the named
 * net.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for EasyPC for Windows netlists
	/// </summary>
	class EPCWinImporter : ImporterBase
	{
		#region ImporterBase overrides

		protected override void Parse(IO.LineStreamReader input)
		{
			string line = input.ReadLine();
			while (line != null)
			{
				// Look for a component signature
				Match match = Regex.Match(line, @"^/(.*?)\[");
				if (match.Success)
				{
					NCComponent component = GetComponent(match.Groups[1].Value);

					for (line = input.ReadLine(); line != null; line = input.ReadLine())
					{
						// Pin definitions
						Match pinMatch = Regex.Match(line, @"^(.*?)\[.*?=(.*?)\]");
						// The first line that is not a pin ends this component but stays in line,
						// so the outer loop tests it as the next header without reading again.
						if (!pinMatch.Success)
							break;

						var (pinName, netName) = pinMatch;
						NCNet net = GetNet(netName);
						CreatePin(net, component, pinName);
					}
				}
				else
					line = input.ReadLine();
			}
		}
		#endregion
	}
}
