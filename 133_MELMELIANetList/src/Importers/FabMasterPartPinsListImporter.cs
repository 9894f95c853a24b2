/*
 * Reads a part-pin list where a "Part name" line sets the current component and each later line
 * gives index, pin, x, y, layer and net, adding that pin to the net.
 */
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for Mentor Expedition part-pin list netlists
	/// </summary>
	class FabMasterPartPinsListImporter : ImporterBase
	{
		#region ImporterBase overrides

		protected override void Parse(LineStreamReader input)
		{
			string line;
			string componentName = null;
			input.SkipBlankLines = true;

			while ((line = input.ReadLine()) != null)
			{
				Match match = Regex.Match(line, @"^Part (\S+)");
				// Lines before the first Part line are ignored.
				if (match.Success)
				{
					componentName = match.Groups[1].Value;
				}
				else if (componentName != null)
				{
					// e.g.	51	DP14	-277.52750	39.54500	35	$NONE$	
					match = RequireMatch(line, @"^\s* (?<index> \d+) \s+ (?<pinnum> \S+) \s+ (?<x> -?\d+\.\d+) \s+ (?<y> -?\d+\.\d+) \s+ (?<layer> \d+) \s+ (?<net> \S+)", RegexOptions.IgnorePatternWhitespace);
					string netName = match.Groups["net"].Value;
					string pinName = match.Groups["pinnum"].Value;

					// $NONE$ marks an unconnected pin, so "51 DP14 -277.52750 39.54500 35 $NONE$"
					// makes DP14 not connected instead of creating a net called $NONE$.
					if (netName == "$NONE$")
						CreateNotConnectedPin(componentName, pinName);
					else
					{
						NCNet net = GetNet(netName);
						CreatePin(net, componentName, pinName);
					}
				}
			}
		}
		#endregion
	}
}
