/*
 * Defines three lock modes with values 0, 1 and 2, where 0 is NOLOCK.
 */
namespace Lordalia.LE
{
	public enum _ZDG_DE_VIEWER_LOCK_FLAG
	{
		ZDG_DE_LFLAG_NOLOCK = 0,
		ZDG_DE_LFLAG_DELLOCK = 1,
		ZDG_DE_LFLAG_LOCK = 2
	}
}
