/*
 * Numbers sixteen component property kinds consecutively from 0 to 15, so a value can act directly
 * as a zero-based index into a sixteen-entry table.
 */
namespace Lordalia.LE
{
	public enum _ZDG_DE_SYS_PROP_TYPE
	{
		ZDG_DE_SYS_PROP_COMP_ID = 0,
		ZDG_DE_SYS_PROP_COMP_BIT = 1,
		ZDG_DE_SYS_PROP_COMP_DISP = 2,
		ZDG_DE_SYS_PROP_COMP_COLOR = 3,
		ZDG_DE_SYS_PROP_COMP_BLKTYPE = 4,
		ZDG_DE_SYS_PROP_COMP_CTYPE = 5,
		ZDG_DE_SYS_PROP_COMP_CKIND = 6,
		ZDG_DE_SYS_PROP_COMP_X = 7,
		ZDG_DE_SYS_PROP_COMP_Y = 8,
		ZDG_DE_SYS_PROP_COMP_MIRROR = 9,
		ZDG_DE_SYS_PROP_COMP_SCALE = 10,
		ZDG_DE_SYS_PROP_COMP_CONTENT = 11,
		ZDG_DE_SYS_PROP_COMP_ANGLE = 12,
		ZDG_DE_SYS_PROP_COMP_PATNNO = 13,
		ZDG_DE_SYS_PROP_COMP_PATH = 14,
		ZDG_DE_SYS_PROP_COMP_SYMBNAME = 15
	}
}
