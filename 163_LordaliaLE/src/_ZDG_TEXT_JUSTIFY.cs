/*
 * Each value is a row (LO 0, CE 4, UP 8) plus L/C/R (0–2); UP_R = 8+2 = 10.
 */
namespace Lordalia.LE
{
	public enum _ZDG_TEXT_JUSTIFY
	{
		ZDG_TEXT_JUST_LO_L = 0,
		ZDG_TEXT_JUST_LO_C = 1,
		ZDG_TEXT_JUST_LO_R = 2,
		ZDG_TEXT_JUST_CE_L = 4,
		ZDG_TEXT_JUST_CE_C = 5,
		ZDG_TEXT_JUST_CE_R = 6,
		ZDG_TEXT_JUST_UP_L = 8,
		ZDG_TEXT_JUST_UP_C = 9,
		ZDG_TEXT_JUST_UP_R = 10
	}
}
