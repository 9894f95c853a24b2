/*
 * Implements the project-level collector interface with methods that do nothing, so schematic
 * collectors can run their change handling with no project behind them. Every add and remove
 * notification, by name or by bus prefix, is dropped.
 */
namespace Melnotro.Sch.Core.Collectors
{
	internal class EmptyProjectScopeObjectsCollector : IProjectScopeObjectsCollector
	{
		public void AddCollector(string text, NetLabelsCollector collector)
		{
		}

		public void RemoveCollector(string text, NetLabelsCollector collector)
		{
		}

		public void AddCollector(string text, CrossSheetConnectorsCollector collector)
		{
		}

		public void RemoveCollector(string text, CrossSheetConnectorsCollector collector)
		{
		}

		public void AddCollector(string text, PortsCollector collector)
		{
		}

		public void RemoveCollector(string text, PortsCollector collector)
		{
		}

		public void AddCollectorByBusPrefix(string busPrefix, PortsCollector collector)
		{
		}

		public void RemoveCollectorByBusPrefix(string busPrefix, PortsCollector collector)
		{
		}

		public void AddCollector(string text, PowerObjectsCollector collector)
		{
		}

		public void RemoveCollector(string text, PowerObjectsCollector collector)
		{
		}

		public void AddCollector(string text, HiddenPinsCollector collector)
		{
		}

		public void RemoveCollector(string text, HiddenPinsCollector collector)
		{
		}
	}
}
