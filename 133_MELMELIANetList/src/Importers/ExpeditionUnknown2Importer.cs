using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer for unknown Mentor Expedition .ASCII_NET variant
	/// </summary>
	class ExpeditionUnknown2Importer : ImporterBase
	{
		#region ImporterBase overrides

		protected override void Parse(IO.LineStreamReader input)
		{
			string line;

			while ((line = input.ReadLine()) != null)
			{
				// Lines must start with a space. An optional "xxx," prefix before the net name is
				// dropped.
				var (net, pins) = RequireMatch(line, @"^ (?:\S+,)?(\S+) ;(.*)$");

				pins = pins.Trim();
				if (pins.Length == 0)
					// This parser can't currently handle nets with no pins - just note it and discard
					CreateParserWarning($"Net {net} has no pins");
				else
				{
					// This format lists one pin per line (repeating the net name each time)
					var (component, pin) = RequireMatch(pins, @"^(\S+)-(\S+)$");

					NCNet n = GetNet(net);
					CreatePin(n, component, pin);
				}
			}
		}
		#endregion
	}
}
