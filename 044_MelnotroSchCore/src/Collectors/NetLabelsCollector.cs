/*
 * Tracks one sheet's net labels by text and keeps the project-wide index in step as labels change.
 * CollectChanges turns each change into a removal, an addition or both. Each of these goes through
 * the base TryAdd/TryRemove with a callback that registers or unregisters this collector in the
 * project index. A bus label is also recorded under each signal name it expands to, and its bus
 * format is kept per label text.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Collectors;

public class NetLabelsCollector : BaseCollector
{
    /// <summary>
    /// Label text to its bus format, for bus labels only; keys ignore case, as the update check
    /// below does.
    /// </summary>
    private readonly Dictionary<string, BusSignals> netLabelBusFormatOccurrence = new(StringComparer.OrdinalIgnoreCase);

    public NetLabelsCollector(Layer2Id schematicId) : base(schematicId)
    {
    }

    public NetLabelsCollector(NetLabelsCollector netLabelsCollector) : base(netLabelsCollector)
    {
        // Builds a new dictionary, so edits to the copy's bus-format map leave the source
        // unchanged.
        netLabelBusFormatOccurrence = new Dictionary<string, BusSignals>(netLabelsCollector.netLabelBusFormatOccurrence, StringComparer.OrdinalIgnoreCase);
    }

    internal void CollectChanges(IEnumerable<ChangeModel<NetLabel>> changes, IProjectScopeObjectsCollector projectCollector)
    {
        foreach (ChangeModel<NetLabel> change in changes)
        {
            if (change.IsAdded)
            {
                AddedObject(projectCollector, change.NewObject);
            }
            else if (change.IsDeleted)
            {
                RemovedObject(projectCollector, change.OrgObject);
            }
            else if (change.IsUpdated && !change.OrgObject.Text.Equals(change.NewObject.Text, StringComparison.OrdinalIgnoreCase))
            {
                // A text change is handled as remove-then-add; updates that keep the text, or only
                // change its case, leave the index alone.
                RemovedObject(projectCollector, change.OrgObject);
                AddedObject(projectCollector, change.NewObject);
            }
        }
    }

    private void AddedObject(IProjectScopeObjectsCollector projectCollector, NetLabel label)
    {
        TryAdd(label.Text, label.Id, (text) =>
        {
            projectCollector.AddCollector(text, this);
            if (label.Signals.Value.IsBusSignalsLabel())
            {
                netLabelBusFormatOccurrence.Add(label.Text, label.Signals.Value);
            }
        });

        if (label.Signals.Value.IsBusSignalsLabel())
        {
            // Each expanded signal name is filed under the same label id, so a search by one
            // signal finds the bus label.
            foreach (string signalName in label.Signals.Value.GetSignals())
            {
                TryAdd(signalName, label.Id, (text) =>
                {
                    projectCollector.AddCollector(text, this);
                });
            }
        }
    }

    private void RemovedObject(IProjectScopeObjectsCollector projectCollector, NetLabel label)
    {
        TryRemove(label.Text, label.Id, (text) =>
        {
            // The project index is told first, because its bus-format cleanup reads this map and
            // needs the removed label still in it.
            projectCollector.RemoveCollector(text, this);
            if (label.Signals.Value.IsBusSignalsLabel())
            {
                netLabelBusFormatOccurrence.Remove(label.Text);
            }
        });
        if (label.Signals.Value.IsBusSignalsLabel())
        {
            foreach (string signalName in label.Signals.Value.GetSignals())
            {
                TryRemove(signalName, label.Id, (text) =>
                {
                    projectCollector.RemoveCollector(text, this);
                });
            }
        }
    }

    /// <summary>
    /// Returns the live map, not a copy, so later edits show through to anyone holding it.
    /// </summary>
    public IReadOnlyDictionary<string, BusSignals> GetNetLabelsBusFormat()
    {
        return netLabelBusFormatOccurrence;
    }
}
