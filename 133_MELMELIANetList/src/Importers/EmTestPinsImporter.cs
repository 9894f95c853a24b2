/*
 * Reads an emTest pins file where a "Part name" line sets the current component and each later
 * line lists one of its pins in whitespace-separated columns.
 */
using System.Text.RegularExpressions;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for emTest pins files
	/// </summary>
	class EmTestPinsImporter : ImporterBase
	{
		#region ImporterBase overrides

		protected override void Parse(IO.LineStreamReader input)
		{
			string line;
			NCComponent component = null;

			input.SkipBlankLines = true;
			while ((line = input.ReadLine()) != null)
			{
				Match match = Regex.Match(line, @"^Part (\S+)");
				// Lines before the first Part line are ignored.
				if (match.Success)
				{
					// New component
					component = GetComponent(match.Groups[1].Value);
				}
				else if (component != null)
				{
					// Trimming first keeps pieces[0] as the first column, e.g. "1 A1 x y z NET5"
					// gives pin A1 on net NET5.
					string[] pieces = Regex.Split(line.TrimStart(), @"\s+");
					if (pieces.Length >= 6)
					{
						NCNet net = GetNet(pieces[5]);
						CreatePin(net, component, pieces[1]);
					}
					else
						throw new NetListImportException(input);
				}
			}
		}
		#endregion
	}
}
