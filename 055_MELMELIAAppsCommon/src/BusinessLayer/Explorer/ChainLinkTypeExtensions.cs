/*
 * Tells whether a chain link type behaves like a net: the three PDD connection kinds and harness
 * connections do not, and every other value does.
 */
namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	public static class ChainLinkTypeExtensions
	{
		public static bool IsNetLike(this ChainLinkType link)
		{
			switch (link)
			{
				case ChainLinkType.PDDConnection:
				case ChainLinkType.PDDConnectionLoop:
				case ChainLinkType.PDDConnectionRelated:
				case ChainLinkType.HarnessConnection:
					return false;
				default:
					return true;
			}
		}
	}
}
