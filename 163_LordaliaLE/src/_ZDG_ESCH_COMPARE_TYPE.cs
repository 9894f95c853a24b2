/*
 * Defines six comparison codes, numbered 0 to 5 in the order EQ, NE, GT, GE, LT, LE.
 */
namespace Lordalia.LE
{
	public enum _ZDG_ESCH_COMPARE_TYPE
	{
		ZDG_ESCH_COMP_EQ = 0,
		ZDG_ESCH_COMP_NE = 1,
		ZDG_ESCH_COMP_GT = 2,
		ZDG_ESCH_COMP_GE = 3,
		ZDG_ESCH_COMP_LT = 4,
		ZDG_ESCH_COMP_LE = 5
	}
}
