/*
 * Numbers selectable object kinds consecutively from 0 to 14, with 0 as unknown. These are plain
 * codes, not bits: OR-ing COMP (1) with CPIN (2) gives 3, which is SPIN.
 */
namespace Lordalia.LE
{
	public enum _ZDG_DE_SELECT_OBJECT_TYPE
	{
		ZDG_DE_SELECT_TYPE_UNKNOWN = 0,
		ZDG_DE_SELECT_TYPE_COMP = 1,
		ZDG_DE_SELECT_TYPE_CPIN = 2,
		ZDG_DE_SELECT_TYPE_SPIN = 3,
		ZDG_DE_SELECT_TYPE_NET = 4,
		ZDG_DE_SELECT_TYPE_BUS = 5,
		ZDG_DE_SELECT_TYPE_CIRC = 6,
		ZDG_DE_SELECT_TYPE_FIG = 7,
		ZDG_DE_SELECT_TYPE_FILL = 8,
		ZDG_DE_SELECT_TYPE_FRAME = 9,
		ZDG_DE_SELECT_TYPE_GROUPFRAME = 10,
		ZDG_DE_SELECT_TYPE_MIX = 11,
		ZDG_DE_SELECT_TYPE_NCONS = 12,
		ZDG_DE_SELECT_TYPE_TEXT = 13,
		ZDG_DE_SELECT_TYPE_PBOX = 14
	}
}
