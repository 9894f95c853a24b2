/*
 * Defines library kinds 0 to 2, with 0 as UNKNOWN for an unrecognized kind.
 */
namespace Lordalia.LE
{
	public enum _ZDG_LCDB_LIB_TYPE
	{
		ZDG_LCDB_LIB_TYPE_UNKNOWN = 0,
		ZDG_LCDB_LIB_TYPE_SYMBOL = 1,
		ZDG_LCDB_LIB_TYPE_LCDB = 2
	}
}
