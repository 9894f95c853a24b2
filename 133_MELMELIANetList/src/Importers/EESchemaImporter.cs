using System.Text.RegularExpressions;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for Eecad EESchema netlists
	/// </summary>
	class EESchemaImporter : ImporterBase
	{
		#region NetListParserBase implementation
		public override string FormatDescription { get { return "EESchema Netlist"; } }

		public override bool IsBomCapable { get { return true; } }
		#endregion

		#region ImporterBase overrides
		protected override void Parse(IO.LineStreamReader input)
		{
			input.SkipBlankLines = true;
			input.RemoveComments = true;
			
			// First get the first line that starts with an open bracket
			string line = input.ReadLine();
			// The file must open with a line holding only "(", so an empty input or any other
			// first line is rejected before any component is read.
			if (line == null || line.Trim() != "(")
				throw new NetListImportException(input);

			NCComponent currentComponent = null;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				// Null means we are between component blocks. Non-null means the lines are pins of
				// that component until its closing ")".
				if (currentComponent == null)
				{
					// Looking for a component definition
					if (line == ")")
						// End of the section
						break;

					// (id footprint ref bom {
					Match match = Regex.Match(line, @"^\(\s+(?:\S+)\s+(?<footprint>\S+)\s+(?<ref>\S+)\s+(?<bom>.*?)\s+\{");
					if (match.Success)
					{
						// The bom group is lazy and ends at the whitespace before "{", so it may
						// hold several words. Trim removes any stray padding.
						string bom = match.Groups["bom"].Value.Trim();
						string footprint = match.Groups["footprint"].Value;
						currentComponent = GetComponent(match.Groups["ref"].Value, footprint, bom);
					}
					else
						throw new NetListImportException(input);
				}
				else
				{
					// End of current component?
					if (line == ")")
						currentComponent = null;
					else
					{
						// (pin net)
						Match match = Regex.Match(line, @"^\(\s*(?<pin>\S+)\s+(?<net>\S+)\s*\)$");
						if (match.Success)
						{
							string netName = match.Groups["net"].Value;

							// The net group matches \S+, so netName has at least one character to
							// test here.
							if (netName[0] == '/')
								// Strip forward slash
								netName = netName.Substring(1);
							else if (netName == "?")
								// Skip unconnected pins
								continue;

							NCNet net = GetNet(netName);
							CreatePin(net, currentComponent, match.Groups["pin"].Value);
						}
						else
							throw new NetListImportException(input);
					}
				}
			}
		}
		#endregion
	}
}
