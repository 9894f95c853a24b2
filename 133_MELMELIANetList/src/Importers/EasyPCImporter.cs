using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for EasyPC verbose netlists
	/// </summary>
	class EasyPCImporter : ImporterBase
	{
		#region ImporterBase overrides

		public override bool IsBomCapable { get { return true; } }


		protected override void Parse(LineStreamReader input)
		{
			string line;
			// Component lines are recognised only before the first Net line. readingNet is never
			// cleared, so every later line that is not a Net header must be a pin.
			bool readingNet = false;
			NCNet net = null;

			input.SkipBlankLines = true;
			while ((line = input.ReadLine()) != null)
			{
				if (readingNet)
				{
					// Currently reading through a net, listing the pins included in that net
					Match match = Regex.Match(line, @"^Net ""(\S+?)""");
					if (match.Success)
					{
						// Start of the next net
						net = GetNet(match.Groups[1].Value);
					}
					else
					{
						// Must be a pin definition, parse it
						var (cptName, pinNum) = RequireMatch(line, @"^(\S+?)\.(\S+)");
						CreatePin(net, cptName, pinNum);
					}
				}
				else
				{
					Match match = Regex.Match(line, @"^Net ""(\S+?)""");
					if (match.Success)
					{
						// Starting a net
						readingNet = true;
						net = GetNet(match.Groups[1].Value);
					}
					else
					{
						// Must be a component

						/* Example: " C1018	" Capacitorsmd uF 0.22" "CAP 0402"
						 * NB: the first quoted string is the part number, the second string is the footprint
						 */
						var (cptName, cptNum, cptFootprint) = RequireMatch(line, @"^(\S+)\s+""(.*?)""\s+""(.*?)""");
						NCComponent cpt = GetComponent(cptName);
						// The part number string also serves as the description.
						var bom = new ComponentBomData.Builder()
							.Add(BomField.PartNumber, cptNum)
							.Add(BomField.Footprint, cptFootprint)
							.AddDescription(cptNum)
							.Build();
						BomBuilder.Add(cptName, bom);
					}
				}
			}
		}
		#endregion
	}
}
