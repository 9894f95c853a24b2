/*
 * Zone offset modes: 0 is manual, 1 and 2 automatic.
 */
namespace Lordalia.LE
{
	public enum _ZDG_ZONE_OFFSET_MODE
	{
		ZDG_ZONE_OFFSET_MANUAL = 0,
		ZDG_ZONE_OFFSET_AUTO_CENTEREND = 1,
		ZDG_ZONE_OFFSET_AUTO_CENTERCROSS = 2
	}
}
