/*
 * Test-side hooks that contribute nothing: no default states and no summary rows. The busses table
 * comes back null, so callers must handle a null table.
 */
using System.Collections.Generic;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
	internal class NullTestExplorerComponent : ITestExplorerComponent
	{
		public IEnumerable<ExpandAndSortData> GetPropertiesDefaultState(
			DeviceDescriptor descriptor)
			=> new ExpandAndSortData[0];

		public IEnumerable<TreeListComboRow> GetTestSpecificComponentSummaryNodes(
			IEnumerable<PinDescriptor> pinChain, DeviceDescriptor descriptor)
			=> new TreeListComboRow[0];

		public TreeListComboTable GetBussesTable(
			IEnumerable<PinDescriptor> pinChain, DeviceDescriptor descriptor,
			PinAccessCollection accessCollection)
			=> null;
	}
}
