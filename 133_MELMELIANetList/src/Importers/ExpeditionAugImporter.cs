using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for Mentor Expedition augmented ASCII netlists
	/// </summary>
	class ExpeditionAugImporter : ImporterBase
	{
		#region NetListParserBase overrides

		protected override void Parse(LineStreamReader input)
		{
			string line;
			bool inNetSection = false;
			NCNet net = null;

			input.SkipBlankLines = true;

			while ((line = input.ReadLine()) != null)
			{
				if (inNetSection)
				{
					// A %Part line ends the net section. A later %net line starts it again.
					if (Regex.IsMatch(line, @"^%Part$", RegexOptions.IgnoreCase))
						inNetSection = false;
					else
					{
						// In section, could be a new net or a pin on the current net
						// Bracket in backslashes indicates a component reference
						string pinDesignator = null;
						// A net line is \NET\ followed by zero or more pin designators. With none,
						// pinDesignator is empty and no pins are added.
						Match match = Regex.Match(line, @"^\\(.+?)\\\s+(.*?)\s*$");
						if (match.Success)
						{
							// New net, also has a designator on the end
							string netname;
							(netname, pinDesignator) = match;
							// Pins under NC go to the shared marker net and are recorded as not
							// connected, not as a net named NC.
							if (netname == "NC")
							{
								// Special "net name" for not connected pins
								net = NotConnectedNet;
							}
							else
								net = GetNet(netname);
						}
						else
						{
							// No net name for this line - must be additional pin designators indented by stars
							match = Regex.Match(line, @"^\*\s+(.*?)\s*$");
							if (match.Success)
							{
								if (net == null)
									throw new NetListImportException(input);		// Not expecting to find these if there's no current net

								pinDesignator = match.Groups[1].Value;
							}
							else
								continue;
						}

						// Strip off named pin designators and store in the netlist model
						// Syntax is \component\-\pin\ , e.g. \U23\-\AM0(1)\
						while (pinDesignator.Length > 0)
						{
							string compName, pinNum;
							(compName, pinNum, pinDesignator) = RequireMatch(pinDesignator, @"^\\(.+?)\\-\\(\S+)\\\s*(.*)");

							if (net == NotConnectedNet)
								CreateNotConnectedPin(compName, pinNum);
							else
								CreatePin(net, compName, pinNum);
						}
					}
				}
				else
				{
					if (Regex.IsMatch(line, @"^%net$", RegexOptions.IgnoreCase))
						inNetSection = true;
				}
			}
		}
		#endregion

		/// <summary>
		/// A shared marker for the NC net name. Its pins go through CreateNotConnectedPin and are
		/// never attached to it.
		/// </summary>
		private static readonly NCNet NotConnectedNet = new NCNet(@"*NC*", false);
	}
}
