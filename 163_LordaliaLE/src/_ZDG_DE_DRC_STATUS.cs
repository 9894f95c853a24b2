/*
 * Defines status codes with distinct power-of-two values from 1 to 0x40, so several can be OR-ed
 * together; no member equals 0.
 */
namespace Lordalia.LE
{
	public enum _ZDG_DE_DRC_STATUS
	{
		ZDG_DE_DRC_COMPLETE = 1,
		ZDG_DE_DRC_ERROR_BREAK = 2,
		ZDG_DE_DRC_USER_BREAK = 4,
		ZDG_DE_DRC_MESS_LIMIT_BREAK = 8,
		ZDG_DE_DRC_ERROR_OCCUR = 0x10,
		ZDG_DE_DRC_WARNIG_OCCUR = 0x20,
		ZDG_DE_DRC_FAITAL_DATA = 0x40
	}
}
