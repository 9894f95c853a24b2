/*
 * Reads an Evita netlist where "name;" opens a net and the rest of that line, plus any following
 * lines, holds comma-separated cpt^pin entries added to the latest net.
 */
using System;
using System.Text.RegularExpressions;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for Evita netlists
	/// </summary>
	class EvitaImporter : ImporterBase
	{
		#region ImporterBase overrides

		protected override void Parse(LineStreamReader input)
		{
			string line;
			NCNet net = null;

			input.SkipBlankLines = true;

			while ((line = input.ReadLine()) != null)
			{
				// Start of net
				Match match = Regex.Match(line, @"^\s*(\S+);");
				if (match.Success)
				{
					// New net
					string name = match.Groups[1].Value;
					net = GetNet(name);
					// The name and semicolon are cut off, so "N1; U1^2, R3^1" leaves " U1^2, R3^1"
					// for the pin split.
					line = line.Substring(match.Length);
				}

				// A pin line before any net header throws.
				if (net == null)
					throw new NetListImportException(input);

				// Get pin numbers
				var pins = Regex.Split(line, "\\s*,\\s*");

				// pin defs are in format cpt^pin
				Regex pinExpr = new Regex(@"(\S+)\^(\S+)");
				foreach (string pin in pins)
				{
					// Empty pieces from a trailing comma are skipped.
					if (pin.Length > 0)
					{
						Match pinMatch = pinExpr.Match(pin);
						if (pinMatch.Success)
							CreatePin(net, pinMatch.Groups[1].Value, pinMatch.Groups[2].Value);
						else
							// Invalid pin definition
							throw new NetListImportException(input, "Unexpected pin \"{0}\"", pin);
					}
				}
			}
		}
		#endregion
	}
}
