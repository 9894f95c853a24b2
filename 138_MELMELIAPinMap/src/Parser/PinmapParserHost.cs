using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.PinMap.Parser
{
	public partial class PinmapParser
	{
		#region Pin assignments of IPinmapParserHost

		void IPinmapParserHost.MapPin(PinMapping pinmap, List<PinDescription> pins, PinUsage usage)
		{
			MapPins(pinmap, pins, usage);
		}

		void IPinmapParserHost.MapPinWithName(PinMapping pinmap, List<PinDescription> pins, PinUsage usage, string name)
		{
			MapPins(pinmap, pins, usage);
		}

		void IPinmapParserHost.MapRtckPin(PinMapping pinmap, List<PinDescription> pins)
		{
			MapPins(pinmap, pins, PinUsage.RTCK);
		}

		/// <summary>A usage that only one pin may have: a second assignment is an error.</summary>
		void IPinmapParserHost.MapUniquePin(PinMapping pinmap, PinDescription pin, PinUsage usage, string name)
		{
			if (pinmap == null || pin == null)
			{
				return;
			}

			var existing = pinmap.FindPinUsage(usage).Where(n => n != pin.PinNum).ToList();
			if (existing.Any())
			{
				pinmap.AddParseError(new Error(CurrentLocation, $"{name} is already assigned to pin {existing[0]}."));
			}
			else if (PinmapHost.CheckForPinDuplication(pinmap, pin))
			{
				pinmap.AddPin(pin, usage);
			}
		}

		/// <summary>
		/// True if the pin is still free: a plain input, or already given the usage the file
		/// assigns now. A pin assigned twice is reported as an error on the pinmap.
		/// </summary>
		bool IPinmapParserHost.CheckForPinDuplication(PinMapping pinmap, PinDescription pin)
		{
			if (pin == null || pin.PinNum < 1 || pin.PinNum > PinMapping.PinCount)
			{
				// Out of range numbers are reported when the pin is added.
				return true;
			}

			var current = pinmap.Pins[pin.PinNum - 1].Usage;
			var pio = pinmap.FindPioPin(pin.PinNum);
			if (current == PinUsage.Input && pio == null)
			{
				return true;
			}

			pinmap.AddParseError(new Error(CurrentLocation, $"XJLink pin {pin.PinNum} is assigned more than once."));
			return false;
		}

		#endregion

		private void MapPins(PinMapping pinmap, List<PinDescription> pins, PinUsage usage)
		{
			if (pinmap == null || pins == null)
			{
				return;
			}

			foreach (var pin in pins.Where(p => p != null))
			{
				var current = pin.PinNum >= 1 && pin.PinNum <= PinMapping.PinCount ? pinmap.Pins[pin.PinNum - 1].Usage : PinUsage.Input;
				// Power and ground pins of the safe layout may be named again with the same usage.
				if (current == usage || PinmapHost.CheckForPinDuplication(pinmap, pin))
				{
					pinmap.AddPin(pin, usage);
				}
			}
		}
	}
}
