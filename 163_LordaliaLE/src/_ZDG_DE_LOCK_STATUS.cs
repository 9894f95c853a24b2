/*
 * Defines lock states where 0 means not locked and each other value is a single bit from 1 to
 * 0x20, so several can be combined.
 */
namespace Lordalia.LE
{
	public enum _ZDG_DE_LOCK_STATUS
	{
		ZDG_DE_LOCK_STS_NOT_LOCKED = 0,
		ZDG_DE_LOCK_STS_READONLY_DESIGN = 1,
		ZDG_DE_LOCK_STS_READONLY_SHEET = 2,
		ZDG_DE_LOCK_STS_COMMAND_ACTIVE = 4,
		ZDG_DE_LOCK_STS_LOCK_BY_ADDIN = 8,
		ZDG_DE_LOCK_STS_MODAL_ACTIVE = 0x10,
		ZDG_DE_LOCK_STS_NOT_ACT_SHTEDT = 0x20
	}
}
