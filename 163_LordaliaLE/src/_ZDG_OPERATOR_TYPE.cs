/*
 * Six comparison operators numbered 0 to 5, starting with equality.
 */
namespace Lordalia.LE
{
	public enum _ZDG_OPERATOR_TYPE
	{
		OP_EQ = 0,
		OP_NE = 1,
		OP_LE = 2,
		OP_GE = 3,
		OP_LT = 4,
		OP_GT = 5
	}
}
