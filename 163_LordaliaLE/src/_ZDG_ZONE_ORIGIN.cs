/*
 * Four zone origin corners, lower left through upper right, 0–3.
 */
namespace Lordalia.LE
{
	public enum _ZDG_ZONE_ORIGIN
	{
		ZDG_ZONE_ORIGIN_LO_L = 0,
		ZDG_ZONE_ORIGIN_LO_R = 1,
		ZDG_ZONE_ORIGIN_UP_L = 2,
		ZDG_ZONE_ORIGIN_UP_R = 3
	}
}
