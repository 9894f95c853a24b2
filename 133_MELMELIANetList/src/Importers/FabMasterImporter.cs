using System;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for Mentor FABmaster intermediate files
	/// This format is also used for Innoveda designs
	/// </summary>
	class FabMasterImporter : ImporterBase
	{
		#region ImporterBase overrides

		public override bool IsBomCapable { get { return true; } }


		protected override void Parse(LineStreamReader input)
		{
			input.SkipBlankLines = false;
			string line = input.ReadLine();

			bool foundNets = false;

			while (line != null)
			{
				// ProcessComponents and ProcessNets return the next section header, or null at end
				// of input, so the loop continues without reading another line. Other A! sections
				// and stray lines are skipped.
				if (line.StartsWith("A!", StringComparison.Ordinal))
				{
					if (line.StartsWith("A!REFDES!", StringComparison.Ordinal))
					{
						// Component section
						line = ProcessComponents(input, line);
						continue;
					}
					if (line.StartsWith("A!NET_NAME!", StringComparison.Ordinal))
					{
						// Net section
						line = ProcessNets(input, line);
						foundNets = true;
						continue;
					}
				}

				line = input.ReadLine();
			}

			// The components section is optional, but the file must contain a nets section.
			if (!foundNets)
				throw new NetListImportException(input, "Did not find the nets section");
		}

		/// <summary>
		/// Reads the S! rows of a component section up to the next A! header, which it returns.
		/// Returns null at end of input.
		/// </summary>
		private string ProcessComponents(LineStreamReader input, string header)
		{
			// Zero means not found. Real field indices start at 1 because defnParts[0] is the "A"
			// tag.
			int indexREFDES = 0;
			int indexCOMP_PART_NUMBER = 0;
			int indexCOMP_VALUE = 0;

			// Parse the definition to figure out where we should look for each field
			var defnParts = header.Split('!');
			for (int i = 1; i < defnParts.Length; ++i)
			{
				// Only the first column with each name is used. Later duplicates are ignored.
				if (indexREFDES == 0 && defnParts[i] == "REFDES")
					indexREFDES = i;
				else if (indexCOMP_PART_NUMBER == 0 && defnParts[i] == "COMP_PART_NUMBER")
					indexCOMP_PART_NUMBER = i;
				else if (indexCOMP_VALUE == 0 && defnParts[i] == "COMP_VALUE")
					indexCOMP_VALUE = i;
			}

			if (indexREFDES == 0)
				throw new NetListImportException(input, "Component REFDES field not found");

			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("S!", StringComparison.Ordinal))
				{
					// For example, header "A!REFDES!COMP_PART_NUMBER!" puts REFDES at 1. Row
					// "S!R1!C500039[2]!" then gives parts[1] = R1 and parts[2] = C500039[2].
					var parts = line.Split('!');

					// No validation of number of items on a line for speed, may throw exception

					string partNumber = string.Empty;
					string value = string.Empty;
					// A missing optional column leaves the field as an empty string instead of
					// failing.
					if (indexCOMP_PART_NUMBER > 0 && indexCOMP_PART_NUMBER < parts.Length)
						// Part number field in this syntax may also include pin count in brackets, e.g. C500039[2]
						partNumber = parts[indexCOMP_PART_NUMBER];

					if (indexCOMP_VALUE > 0 && indexCOMP_VALUE < parts.Length)
						// It is legal for components not to have a value
						value = parts[indexCOMP_VALUE];

					GetComponent(parts[indexREFDES], partNumber, value);
				}
				else if (line.StartsWith("A!", StringComparison.Ordinal))
					// Start of the next section, return it so caller knows what we found
					return line;
			}

			// End of input
			return null;
		}

		/// <summary>
		/// Reads the S! rows of a net section up to the next A! header, which it returns. Returns
		/// null at end of input. All three columns are required.
		/// </summary>
		private string ProcessNets(LineStreamReader input, string header)
		{
			// Here -1 means not found, unlike the 0 used in ProcessComponents.
			int indexNetName = -1;
			int indexRefdes = -1;
			int indexPinRef = -1;

			// Parse the definition to figure out where we should look for each field
			var defnParts = header.Split('!');
			for (int i = 1; i < defnParts.Length; ++i)
			{
				if (indexNetName < 0 && defnParts[i] == "NET_NAME")
					indexNetName = i;
				else if (indexRefdes < 0 && defnParts[i] == "REFDES")
					indexRefdes = i;
				else if (indexPinRef < 0 && defnParts[i] == "PIN_NUMBER")
					indexPinRef = i;
			}

			if (indexNetName < 0)
				throw new NetListImportException(input, "NET_NAME field not found");
			if (indexRefdes < 0)
				throw new NetListImportException(input, "REFDES field not found");
			if (indexPinRef < 0)
				throw new NetListImportException(input, "PIN_NUMBER field not found");

			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.StartsWith("S!", StringComparison.Ordinal))
				{
					var parts = line.Split('!');
					// Unlike component rows, short net rows are rejected with a message.
					if (indexNetName >= parts.Length || indexRefdes >= parts.Length || indexPinRef >= parts.Length)
						throw new NetListImportException(input, "Not enough fields");

					if (parts[indexRefdes].Length == 0)
						throw new NetListImportException(input, "No component reference");

					if (parts[indexPinRef].Length == 0)
						throw new NetListImportException(input, "No pin number");

					if (parts[indexNetName].Length == 0)
					{
						// Pins without a net name are not connected
						CreateNotConnectedPin(parts[indexRefdes], parts[indexPinRef]);
					}
					else
					{
						NCNet net = GetNet(parts[indexNetName]);
						CreatePin(net, parts[indexRefdes], parts[indexPinRef]);
					}
				}
				else if (line.StartsWith("A!", StringComparison.Ordinal))
					// Start of the next section, return it so caller knows what we found
					return line;
			}

			// End of input
			return null;
		}
		#endregion
	}
}
