/*
 * Extends the JTAG view for a multi-core device, whose cores are the JTAG components on its
 * multicore board. In summary mode the JTAG rows become totals over all cores. The detailed view
 * wraps those totals in one table and adds a collapsed, unsortable sub-table per core, ordered by
 * reference ignoring case. GetDetailedProperties stores the per-core expand and sort states in a
 * field that GetPropertiesDefaultState reads. The cores appear in the default state only after a
 * detailed build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer.Components
{
	internal class McdExplorerComponent : JTAGExplorerComponent
	{
		public McdExplorerComponent(DeviceDescriptor device,
									IExplorerPinFactory pinFactory,
									IQueryDeviceController queryDevice,
									INetClassesController netClasses,
									IQueryPinController queryPin,
									IProjectState projectState,
									ITestExplorerComponent testExplorerComponent)
			: base(device, pinFactory, queryDevice, netClasses, queryPin,
				   projectState, testExplorerComponent)
		{ }

		internal override IEnumerable<TreeListComboRow>
			GetJtagSpecificProperties(NCComponent comp, bool isSummary)
			=> isSummary
				? GetAggregateProperties(comp)
				: GetDetailedProperties(comp);

		/// <summary>
		/// Starts empty and is replaced on each detailed build, so it reflects the cores from the
		/// most recent one.
		/// </summary>
		private IEnumerable<ExpandAndSortData> m_tableStates
			= Enumerable.Empty<ExpandAndSortData>();

		/// <summary>
		/// The base default states come first, then the stored per-core states.
		/// </summary>
		public override ExpandAndSortDataCollection GetPropertiesDefaultState()
			=> new ExpandAndSortDataCollection(
				base.GetPropertiesDefaultState().SortData.Concat(m_tableStates));

		private IEnumerable<TreeListComboRow> GetDetailedProperties(
			NCComponent comp)
		{
			var table = new TreeListComboTable("JTAG Properties",
											   "JTAG Properties");
			foreach (TreeListComboRow aggregateProp in
				GetAggregateProperties(comp))
				table.AddTableRow(aggregateProp);

			var states = new List<ExpandAndSortData>();
			foreach (NCComponent core in GetCores(comp).OrderBy(c => c.Reference,
																StringComparer
																	.CurrentCultureIgnoreCase)
			)
			{
				var coreTable = new TreeListComboTable(core.Reference,
													   core.Reference);
				foreach (TreeListComboRow r in JtagCoreProperties(core))
					coreTable.AddTableRow(r);

				table.AddTableRow(coreTable);
				// The state is keyed by the core's reference, the same name given to its
				// sub-table.
				states.Add(new ExpandAndSortData(core.Reference)
				{
					CanSort = false,
					ItemExpanded = false
				});
			}

			// This method returns an array rather than yielding, so the states are stored as soon
			// as it is called.
			m_tableStates = states;

			return new[] { table };
		}

		private IEnumerable<TreeListComboRow> GetAggregateProperties(
			NCComponent comp)
		{
			var cores = GetCores(comp).ToList();
			// With no multicore board or no JTAG cores, nothing is yielded, which also keeps Min
			// below from running on an empty list.
			if (cores.Count == 0) yield break;

			// Lengths add across cores, while the TCK limit is the lowest core's. For example,
			// cores with boundary lengths 100 and 50 and maximum frequencies 10 MHz and 25 MHz
			// give 150 and 10 MHz.
			uint totalDrLength = cores.Sum(c => c.Bsdl.BoundaryLength);
			uint totalIrLength = cores.Sum(c => c.Bsdl.InstructionLen);
			var maxTck = cores.Min(c => c.Bsdl.MaxFrequency);

			yield return new TreeListComboRow("Cores", cores.Count.ToString());
			yield return new
				TreeListComboRow("Overall Boundary Length",
								 totalDrLength.ToString());
			yield return new
				TreeListComboRow("Overall Instruction Length",
								 totalIrLength.ToString());
			yield return new
				TreeListComboRow("Max TCK frequency",
								 maxTck.Format());
		}

		private IEnumerable<NCComponent> GetCores(NCComponent comp)
		{
			NCBoard ncb = comp.MulticoreBoard;
			if (ncb == null)
				return Enumerable.Empty<NCComponent>();
			// Only components flagged as JTAG count as cores.
			return ncb.Components.Where(c => c.IsJtagComponent);
		}
	}
}
