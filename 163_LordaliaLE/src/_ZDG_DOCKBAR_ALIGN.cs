/*
 * Defines dock-bar alignment bits; ANY is 0xF000, which is LEFT 0x1000 | TOP 0x2000 | RIGHT 0x4000
 * | BOTTOM 0x8000.
 */
namespace Lordalia.LE
{
	public enum _ZDG_DOCKBAR_ALIGN
	{
		ZDG_DOCKBAR_ALIGN_LEFT = 0x1000,
		ZDG_DOCKBAR_ALIGN_TOP = 0x2000,
		ZDG_DOCKBAR_ALIGN_RIGHT = 0x4000,
		ZDG_DOCKBAR_ALIGN_BOTTOM = 0x8000,
		ZDG_DOCKBAR_ALIGN_ANY = 0xF000
	}
}
