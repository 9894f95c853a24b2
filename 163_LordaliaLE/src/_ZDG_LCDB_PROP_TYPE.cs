/*
 * Uses implicit numbering for property value kinds: PROP_LONG is 0, PROP_FLOAT is 1 and
 * PROP_STRING is 2.
 */
namespace Lordalia.LE
{
	public enum _ZDG_LCDB_PROP_TYPE
	{
		PROP_LONG,
		PROP_FLOAT,
		PROP_STRING
	}
}
