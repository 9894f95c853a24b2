/*
 * Uses implicit numbering: UP is 0, DOWN is 1, RIGHT is 2 and LEFT is 3.
 */
namespace Lordalia.LE
{
	public enum _ZDG_LEADLINE_DIRECTION
	{
		ZDG_LEADLINE_UP,
		ZDG_LEADLINE_DOWN,
		ZDG_LEADLINE_RIGHT,
		ZDG_LEADLINE_LEFT
	}
}
