/*
 * Sets flag in props when value is true, clears it otherwise.
 */
namespace MELMELIA.XJEase.Symbols
{
	static class SymbolPropertyExtensions
	{
		public static SymbolProperty SetFlag(this SymbolProperty props, SymbolProperty flag, bool value)
		{
			return value ? props | flag : props & ~flag;
		}
	}
}
