using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for Mentor Expedition ASCII nets files
	/// Not to be confused with the Expedition augmented ASCII netlist format, which is also supported.
	/// </summary>
	class ExpeditionImporter : ImporterBase
	{
		#region NetListParserBase overrides

		protected override void Parse(LineStreamReader input)
		{
			string line = input.ReadLine();
			// The first line must be the NETPROPERTIES_FILE header.
			if (line == null || !Regex.IsMatch(line, @"^\.FILETYPE NETPROPERTIES_FILE"))
				throw new NetListImportException(input, @"This file does not appear to be in the expected format");

			line = input.ReadLine();
			while (line != null)
			{
				Match match = Regex.Match(line, @"^\.NETNAME ""(.*?)""");
				if (match.Success)
				{
					NCNet net = GetNet(match.Groups[1].Value);

					line = input.ReadLine();
					// Pin lines start with "..". The first other line ends this net and is
					// re-examined by the outer loop without being read again.
					while (line != null && Regex.IsMatch(line, @"^\.\."))
					{
						// Pin definition
						match = Regex.Match(line, @"^\.\.\.REF_PINNAME ""(\S+)-(\S+)""");
						if (match.Success)
						{
							var (compName, pinName) = match;
							CreatePin(net, compName, pinName);
						}

						line = input.ReadLine();
					}
				}
				else
					line = input.ReadLine();
			}
		}
		#endregion
	}
}
