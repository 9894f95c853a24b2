/*
 * Sets UNKNOWN to 0 and SYMB_EDITOR explicitly to 2, so the value 1 has no member.
 */
namespace Lordalia.LE
{
	public enum _ZDG_LE_DRAGDROP_TARGET
	{
		ZDG_LE_DRAGDROP_UNKNOWN,
		ZDG_LE_DRAGDROP_SYMB_EDITOR = 2
	}
}
