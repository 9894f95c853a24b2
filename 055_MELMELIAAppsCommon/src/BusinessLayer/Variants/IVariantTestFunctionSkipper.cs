/*
 * Decides whether a runner test function should be skipped, passing back the reason through an out
 * parameter.
 */
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	public interface IVariantTestFunctionSkipper
	{
		bool ShouldSkipFunction(RunnerTestFunction function, out string reason);
	}
}
