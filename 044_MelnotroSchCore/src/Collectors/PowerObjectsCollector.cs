/*
 * Tracks one sheet's power objects by name so the project-wide index can find them across sheets.
 * CollectChanges turns adds, deletes and name changes into TryAdd/TryRemove calls, whose callbacks
 * register or unregister this collector under the name. Unlike labels and ports, power objects get
 * no bus handling.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Collectors;

public class PowerObjectsCollector : BaseCollector
{
    public PowerObjectsCollector(Layer2Id schematicId) : base(schematicId)
    {
    }

    /// <summary>
    /// The class holds no state of its own, so the copy only copies the base.
    /// </summary>
    public PowerObjectsCollector(PowerObjectsCollector powerObjectsCollector) : base(powerObjectsCollector)
    {
    }

    internal void CollectChanges(IEnumerable<ChangeModel<PowerObject>> changes, IProjectScopeObjectsCollector projectCollector)
    {
        foreach (ChangeModel<PowerObject> change in changes)
        {
            if (change.IsAdded)
            {
                AddedObject(projectCollector, change.NewObject);
            }
            else if (change.IsDeleted)
            {
                RemovedObject(projectCollector, change.OrgObject);
            }
            else if (change.IsUpdated && !change.OrgObject.GetName().Equals(change.NewObject.GetName(), StringComparison.OrdinalIgnoreCase))
            {
                // A rename, compared ignoring case, removes the old name and then adds the new
                // one; other updates are ignored.
                RemovedObject(projectCollector, change.OrgObject);
                AddedObject(projectCollector, change.NewObject);

            }
        }
    }

    private void RemovedObject(IProjectScopeObjectsCollector projectCollector, PowerObject powerObject)
    {
        TryRemove(powerObject.GetName(), powerObject.Id, (text) =>
        {
            projectCollector.RemoveCollector(text, this);
        });
    }

    private void AddedObject(IProjectScopeObjectsCollector projectCollector, PowerObject powerObject)
    {
        TryAdd(powerObject.GetName(), powerObject.Id, (text) =>
        {
            projectCollector.AddCollector(text, this);
        });
    }
}
