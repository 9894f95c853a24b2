/*
 * Open mode values: 0 opens read-only, 1 opens read-write.
 */
namespace Lordalia.LE
{
	public enum _ZDG_NUI_OPEN_MODE
	{
		ZDG_NUI_OPEN_RDONLY = 0,
		ZDG_NUI_OPEN_RDWR = 1
	}
}
