/*
 * Pairs a pin with the kind of link that joins it into a chain; the pin is fixed once built, but
 * the link type may change.
 */
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	public class ChainLink
	{
		public PinDescriptor Pin { get; private set; }
		public ChainLinkType LinkType { get; set; }

		public ChainLink(PinDescriptor pin, ChainLinkType type)
		{
			Pin = pin;
			LinkType = type;
		}

		public override string ToString()
		{
			return $"{Pin.ToString(true, true, true)} ({LinkType})";
		}
	}
}
