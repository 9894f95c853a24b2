/*
 * Tracks, for one schematic, which cross-sheet connectors carry each name, updated from change
 * sets. The project collector is told when a name first appears in, or disappears from, this
 * schematic, and this collector is passed along with the name. Renames are handled as a removal
 * under the old name and an add under the new one.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Collectors
{
	public class CrossSheetConnectorsCollector : BaseCollector
	{
		public CrossSheetConnectorsCollector(Layer2Id schematicId)
			: base(schematicId)
		{
		}

		public CrossSheetConnectorsCollector(CrossSheetConnectorsCollector crossSheetConnectorsCollector)
			: base(crossSheetConnectorsCollector)
		{
		}

		public IReadOnlyDictionary<string, List<Layer2Id>> GetCrossSheetNameToOccurrences()
		{
			return this.Occurrences;
		}

		internal void CollectChanges(IEnumerable<ChangeModel<CrossSheetConnector>> changes, IProjectScopeObjectsCollector projectCollector)
		{
			foreach (var change in changes)
			{
				if (change.IsAdded)
				{
					AddedObject(projectCollector, change.NewObject);
				}
				else if (change.IsDeleted)
				{
					RemovedObject(projectCollector, change.OrgObject);
				}
				else if (change.IsUpdated)
				{
					// Names that differ only in case share one entry, so renaming "CLK" to "clk"
					// changes nothing, while "CLK" to "CLK2" moves the id.
					if (!change.OrgObject.GetName().Equals(change.NewObject.GetName(), StringComparison.OrdinalIgnoreCase))
					{
						RemovedObject(projectCollector, change.OrgObject);
						AddedObject(projectCollector, change.NewObject);
					}
				}
			}
		}

		private void AddedObject(IProjectScopeObjectsCollector projectCollector, CrossSheetConnector crossSheet)
		{
			TryAdd(crossSheet.GetName(), crossSheet.Id, (text) => { projectCollector.AddCollector(text, this); });
		}

		private void RemovedObject(IProjectScopeObjectsCollector projectCollector, CrossSheetConnector crossSheet)
		{
			TryRemove(crossSheet.GetName(), crossSheet.Id, (text) => { projectCollector.RemoveCollector(text, this); });
		}
	}
}
