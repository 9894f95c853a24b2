using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for emTest nets files
	/// </summary>
	class EmTestNetsImporter : ImporterBase
	{
		#region ImporterBase overrides

		protected override void Parse(LineStreamReader input)
		{
			string line;
			string netName = null;
			NCNet net = null;

			// Lines that match neither a net header nor a pin pattern are ignored.
			while ((line = input.ReadLine()) != null)
			{
				// Net number and name
				Match match = Regex.Match(line, @"^#(\d+)\s+\S+\s+(\S+)");
				if (match.Success)
				{
					netName = match.Groups[2].Value;
					// Because the net is created lazily, a header with no pins below it never
					// creates a net.
					net = null;		// Actually defer acces to the net objecy until we have a net element to give it
					continue;
				}

				// Pin definition
				// Comp_2.A
				match = Regex.Match(line, @"^\s*(\S+)\.(\S+)");
				if (match.Success)
				{
					// A pin line before any net header is an error.
					if (netName == null)
						throw new NetListImportException(input);

					var (componentName, pinNum) = match;
					if (net == null)
						net = GetNet(netName);		// First pin on the net?
					CreatePin(net, componentName, pinNum);
				}
			}
		}
		#endregion
	}
}
