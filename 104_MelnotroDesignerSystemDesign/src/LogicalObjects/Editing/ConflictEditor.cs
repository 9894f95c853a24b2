using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
	/// <summary>
	/// Class provides operations to alter conflicts of logical document.
	/// </summary>
	internal class ConflictEditor : BaseLogicalObjectEditor
	{
		internal ConflictEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
			: base(propertyCommandService, commandOutputer)
		{ }

		/// <summary>
		/// Method to remove conflicts that contains specified logical objects.
		/// </summary>
		/// <param name="objects">Objects</param>
		internal void RemoveConflictsByObjects(IEnumerable<BaseLogicalObject> objects, LogicalDocument document)
		{
			// Set lookup keeps the check per conflict cheap for large selections.
			var hashset = new HashSet<BaseLogicalObject>(objects);
			// Only pin-net-name conflicts are removed; one touching a deleted pin or related
			// object goes. ToArray copies first, so removing items does not modify the collection
			// while it is being enumerated.
			foreach (var conflict in document.Conflicts.OfType<ConflictPinNetName>().Where(c => 
				hashset.Contains(c.Pin) || c.RelatedObjects.Any(ro => hashset.Contains(ro))).Distinct().ToArray())
				RemoveItem<ConflictBase>(document, conflict, "Conflicts");
		}
	}
}
