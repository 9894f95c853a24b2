/*
 * Declares the explorer component contracts. IExplorerComponent extends IExplorerItem with
 * property rows for a pin chain, and a factory builds one from a DeviceDescriptor. An internal
 * interface supplies a device's default expand and sort state, its test-specific summary rows and
 * its busses table.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
	public interface IExplorerComponent : IExplorerItem
	{
		IEnumerable<TreeListComboRow> GetComponentProperties(bool isSummary, IEnumerable<PinDescriptor> pinChain);
	}

	internal interface ITestExplorerComponent
	{
		IEnumerable<ExpandAndSortData> GetPropertiesDefaultState(DeviceDescriptor descriptor);

		IEnumerable<TreeListComboRow> GetTestSpecificComponentSummaryNodes(IEnumerable<PinDescriptor> pinChain,
			DeviceDescriptor descriptor);

		TreeListComboTable GetBussesTable(IEnumerable<PinDescriptor> pinChain, DeviceDescriptor descriptor,
			QueryProject.PinAccessCollection accessCollection);
	}


	public interface IExplorerComponentFactory
	{
		IExplorerComponent CreateComponent(DeviceDescriptor device);
	}
}
