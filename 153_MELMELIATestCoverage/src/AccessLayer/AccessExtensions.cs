/*
 * Bitwise helpers on Access flags: clear chosen flags, or test that every requested flag is set.
 */
namespace MELMELIA.TestCoverage.AccessLayer
{
	public static class AccessExtensions
	{
		public static Access WithoutFlags(this Access a, Access flagsToRemove)
		{
			return (Access)((int)a & ~(int)flagsToRemove);
		}

		public static bool HasAccess(this Access a, Access accessToCheckFor)
		{
			return (a & accessToCheckFor) == accessToCheckFor;
		}
	}
}
