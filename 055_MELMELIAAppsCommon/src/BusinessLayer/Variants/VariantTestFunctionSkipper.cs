using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Skips a test function whose devices a variant leaves unfitted: the test devices it selects
	/// and, for a circuit test, the devices it is tagged with, as the given project (a variant's or
	/// the root's) resolves them.
	/// </summary>
	public class VariantTestFunctionSkipper : IVariantTestFunctionSkipper
	{
		private readonly Project m_preamble;

		public VariantTestFunctionSkipper(Project preamble)
		{
			m_preamble = preamble;
		}

		public virtual bool ShouldSkipFunction(RunnerTestFunction function, out string reason)
		{
			return ShouldSkipFunctionCore(m_preamble, function, out reason);
		}

		protected static bool ShouldSkipFunctionCore(Project preamble, RunnerTestFunction function, out string reason)
		{
			IEnumerable<DeviceRef> devices = function.SelectedTestDevices;
			if (function is CircuitTestFunction)
			{
				devices = devices.Concat(function.GetTaggedProperties(preamble).TaggedDevices);
			}

			foreach (DeviceRef device in devices.Select(d => d.Clone()))
			{
				// A device the project does not know is left to the function's own errors.
				if (device.Resolve(preamble) == null && device.NCComponent.ComponentType == NCCompType.UnFitted)
				{
					reason = $"Device {device.DisplayName} is not fitted";
					return true;
				}
			}

			reason = null;
			return false;
		}
	}
}
