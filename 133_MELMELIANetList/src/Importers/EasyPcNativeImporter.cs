using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for native EasyPC netlists
	/// </summary>
	class EasyPcNativeImporter : ImporterBase
	{
		#region ImporterBase overrides

		public override bool IsBomCapable { get { return true; } }


		protected override void Parse(LineStreamReader input)
		{
			string line;
			NCComponent component = null;

			input.SkipBlankLines = true;
			// Lines starting with '*' are treated as comments by the reader.
			input.CommentPattern = new Regex(@"^\*.*$");
			while ((line = input.ReadLine()) != null)
			{
				// Blank lines are skipped by the reader setting above, so each line is expected to
				// have a first character.
				switch (line[0])
				{
					case '/':
					{
						// Component definition
						// Example: /C8955l[U5A=TP]
						var (cptName, typeName) = RequireMatch(line, @"^\/(\S+)\[(.*)\]");

						// Ignore extra letters on the end of component names - these are used on components that are being split into multiple parts
						// (e.g. consecutive resistors forming a series resistance)
						if (typeName != "TP")
						{
							// Not a test probe - handle a trailing letter
							Match lastLetterMatch = Regex.Match(cptName, @"^(\S+)[a-z]$");
							if (lastLetterMatch.Success)
								cptName = lastLetterMatch.Groups[1].Value;	// Get rid of the trailing letter
						}

						bool isNew;
						// Only the first part seen sets the BOM. Later parts with the same
						// stripped name reuse the component and keep its first type.
						component = TryCreateComponent(cptName, out isNew);
						if (isNew)
							SetBom(component, typeName, null);
						break;
					}
					case '#':
						// Page header, no action
						component = null;	// End of any previous component section
						break;
					default:
						// Must be a component link, look for pin[...=net] syntax
						if (component != null)
						{
							// The pattern is not anchored, and the greedy ".*=" splits at the last
							// '=' inside the brackets.
							Match match = Regex.Match(line, @"(\S+)\[.*=(\S+)\]");
							if (match.Success)
							{
								var (pinName, netName) = match;
								NCNet net = GetNet(netName);
								CreatePin(net, component, pinName);
							}
						}
						else
							throw new NetListImportException(input);
						break;
				}
			}
		}
		#endregion
	}
}
