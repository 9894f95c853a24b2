/*
 * Defines two codes for joining conditions: AND is 0 and OR is 1.
 */
namespace Lordalia.LE
{
	public enum _ZDG_ESCH_LOGICAL_OPERATOR
	{
		ZDG_ESCH_LOGICAL_AND = 0,
		ZDG_ESCH_LOGICAL_OR = 1
	}
}
