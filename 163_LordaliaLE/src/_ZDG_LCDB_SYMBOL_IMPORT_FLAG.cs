/*
 * Uses implicit numbering from 0, so IGNORE, the default value of an unset field, is 0.
 */
namespace Lordalia.LE
{
	public enum _ZDG_LCDB_SYMBOL_IMPORT_FLAG
	{
		DUP_SYMBOL_IGNORE,
		DUP_SYMBOL_RENAME,
		DUP_SYMBOL_OVERWRITE
	}
}
