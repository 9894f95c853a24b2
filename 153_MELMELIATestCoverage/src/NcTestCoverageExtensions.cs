/*
 * Bit tests on NcTestCoverage flags: IsPower and IsJtag need any bit of their flag to be set,
 * while HasCover needs every requested bit.
 */
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage {
	public static class NcTestCoverageExtensions {
		public static bool IsPower(this NcTestCoverage tc) {
			return (tc & NcTestCoverage.Power) != 0;
		}

		public static bool IsJtag(this NcTestCoverage tc) {
			return (tc & NcTestCoverage.Jtag) != 0;
		}

		public static bool HasCover(this NcTestCoverage totalCover, NcTestCoverage coverToCheckFor) {
			return (totalCover & coverToCheckFor) == coverToCheckFor;
		}

	}
}
