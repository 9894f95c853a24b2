/*
 * Maps the hidden net names of parts' hidden pins to the ids of those pins, updated from changed
 * parts. Any change that is neither an add nor a delete is treated as an update. All hidden pins
 * of the old part are removed and all of the new part are added, even if their names did not
 * change. The project collector hears only about names that appear or vanish here.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Collectors
{
	public class HiddenPinsCollector : BaseCollector
	{
		public HiddenPinsCollector(Layer2Id schematicId)
			: base(schematicId)
		{
		}

		/// <summary>
		/// Any BaseCollector can be copied, taking its schematic id and all its name-to-id lists.
		/// </summary>
		public HiddenPinsCollector(BaseCollector collector)
			: base(collector)
		{
		}

		internal void CollectChanges(IEnumerable<ChangeModel<Part>> changes, IProjectScopeObjectsCollector projectCollector)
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
				else
				{
					RemovedObject(projectCollector, change.OrgObject);
					AddedObject(projectCollector, change.NewObject);
				}
			}
		}

		private void RemovedObject(IProjectScopeObjectsCollector projectCollector, Part part)
		{
			var hiddenPins = part.GetHiddenPins();
			foreach (var hiddenPin in hiddenPins)
			{
				var hiddenPinNetName = hiddenPin.GetHiddenNetName();
				// Pins with an empty hidden net name are not recorded; the same check in
				// AddedObject keeps adds and removes paired.
				if (hiddenPinNetName.Length > 0)
				{
					TryRemove(hiddenPinNetName, hiddenPin.Id, (text) => { projectCollector.RemoveCollector(text, this); });
				}
			}
		}

		private void AddedObject(IProjectScopeObjectsCollector projectCollector, Part part)
		{
			var hiddenPins = part.GetHiddenPins();
			foreach (var hiddenPin in hiddenPins)
			{
				var hiddenPinNetName = hiddenPin.GetHiddenNetName();
				if (hiddenPinNetName.Length > 0)
				{
					TryAdd(hiddenPinNetName, hiddenPin.Id, (text) => { projectCollector.AddCollector(text, this); });
				}
			}
		}
	}
}
