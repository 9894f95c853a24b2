/*
 * Reads an Expedition format whose sections must appear in order: a $HEADER$ first line, then a
 * $PARTS$ section of components and their pins, then a $NETS$ section linking pins to nets. Each
 * section ends at the next line starting with $. After both sections, any pin still without a net
 * is recorded on its component as not connected.
 */
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for unknown Expedition format
	/// </summary>
	class ExpeditionUnknownImporter : ImporterBase
	{
		#region NetListParserBase overrides

		public override bool IsBomCapable { get { return true; } }


		protected override void Parse(LineStreamReader input)
		{
			string line = input.ReadLine();
			if (line == null || !line.StartsWith("$HEADER$", System.StringComparison.Ordinal))
				throw new NetListImportException(input, "Missing header");

			// First there is a section listing the parts
			bool foundParts = false;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("$PARTS$", System.StringComparison.Ordinal))
				{
					foundParts = true;
					break;
				}
			}
			if (!foundParts)
				throw new NetListImportException(input, "Unexpected end of file looking for $PARTS$ header");

			NCComponent component = null;
			while ((line = input.ReadLine()) != null)
			{
				// Any $ line ends the parts list and is consumed here, so the search below starts
				// at the line after it.
				if (line.StartsWith("$", System.StringComparison.Ordinal))
					// End of parts section
					break;

				Match m = Regex.Match(line, @"^(\S+)\s+(\S+)");
				// A part line begins in the first column, e.g. "U1 74HC00"; the part number is
				// passed as both the second and third argument.
				if (m.Success)
				{
					var (cptName, cptNo) = m;
					component = GetComponent(cptName, cptNo, cptNo);
				}
				else
				{
					// An indented pin line holds the pin name then two decimal numbers and one
					// more field; it throws if no part line has come before it.
					m = Regex.Match(line, @"^\s+(\S+)\s+[\d\.]+\s+[\d\.]+\s+\S+");
					if (m.Success && component != null)
					{
						string pinName = m.Groups[1].Value;
						CreatePin(component, pinName);
					}
					else
						throw new NetListImportException(input);
				}
			}

			// Now there is a list of nets
			bool foundNets = false;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("$NETS$", System.StringComparison.Ordinal))
				{
					foundNets = true;
					break;
				}
			}
			if (!foundNets)
				throw new NetListImportException(input, "Unexpected end of file looking for $NETS$ header");

			NCNet net = null;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("$", System.StringComparison.Ordinal))
					// End of section
					break;

				Match m = Regex.Match(line, @"^NET\s+(\S+)");
				if (m.Success)
				{
					// Pin lines after this one are added to this net until the next NET line.
					net = GetNet(m.Groups[1].Value);
				}
				else
				{
					// Any other line must be an indented component name followed by a pin name.
					var (cptName, pinName) = RequireMatch(line, @"^\s+(\S+)\s+(\S+)");
					CreatePin(net, cptName, pinName);
				}
			}

			// When all connections have been made, tell each component about its not-connected pins
			var pinsWithoutNets =
				from cpt in Board.Components      // loop over components
				from pin in cpt.Pins              // select pins
				where pin.Net == null             // that have no net
				select (Component: cpt, Pin: pin);
			// This must run after the nets section, since only then do pins that were never listed
			// under a net still have a null Net.
			foreach (var pin in pinsWithoutNets)
				pin.Component.AddNotConnectedPin(pin.Pin);
		}
		#endregion
	}
}
