/*
 * Tracks one sheet's ports by name for the project-wide index, and also groups bus ports by bus
 * prefix. Adds, deletes and name changes go through the base TryAdd/TryRemove with callbacks that
 * update the project index, and a bus port is also recorded under each expanded signal name. The
 * prefix map drives a second registration: the collector joins the project's prefix index when its
 * first port with a prefix appears and leaves when the last one goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Collectors;

public class PortsCollector : BaseCollector
{
    /// <summary>
    /// Bus prefix to the names of this sheet's ports with it; prefixes ignore case, and a key
    /// exists only while its list is non-empty.
    /// </summary>
    private readonly Dictionary<string, List<string>> busPrefixToPortsNames = new(StringComparer.OrdinalIgnoreCase);

    public PortsCollector(Layer2Id schematicId) : base(schematicId)
    {
    }

    public PortsCollector(PortsCollector portsCollector) : base(portsCollector)
    {
        foreach (KeyValuePair<string, List<string>> ports in portsCollector.busPrefixToPortsNames)
        {
            // Each list is copied, so the two collectors can change independently.
            busPrefixToPortsNames.Add(ports.Key, new List<string>(ports.Value));
        }
    }
    
    internal void CollectChanges(IEnumerable<ChangeModel<Port>> changes, IProjectScopeObjectsCollector projectCollector)
    {
        foreach (ChangeModel<Port> change in changes)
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
                // A name change, compared ignoring case, is handled as remove-then-add.
                RemovedObject(projectCollector, change.OrgObject);
                AddedObject(projectCollector, change.NewObject);

            }
        }
    }
    
    private void AddedObject(IProjectScopeObjectsCollector projectCollector, Port port)
    {
        TryAdd(port.GetName(), port.Id, (text) =>
        {
            projectCollector.AddCollector(text, this);
            if (port.Signals.Value.IsBusSignalsLabel())
            {
                if (!busPrefixToPortsNames.TryGetValue(port.Signals.Value.BusPrefix, out List<string> ports))
                {
                    busPrefixToPortsNames.Add(port.Signals.Value.BusPrefix, ports = new List<string>());
                    // Only the first port with this prefix on the sheet registers the collector
                    // under it.
                    projectCollector.AddCollectorByBusPrefix(port.Signals.Value.BusPrefix, this); 
                }
                ports.Add(port.GetName());
            }
        });

        if (port.Signals.Value.IsBusSignalsLabel())
        {
            foreach (string signalName in port.Signals.Value.GetSignals())
            {
                TryAdd(signalName, port.Id, (text) =>
                { 
                    projectCollector.AddCollector(text, this);
                });
            }
        }
    }

    private void RemovedObject(IProjectScopeObjectsCollector projectCollector, Port port)
    {
        TryRemove(port.GetName(), port.Id, (text) =>
        {
            projectCollector.RemoveCollector(text, this);
            if (port.Signals.Value.IsBusSignalsLabel() && busPrefixToPortsNames.TryGetValue(port.Signals.Value.BusPrefix, out List<string> ports))
            {
                // Removes one matching name, ignoring case; if the name appears twice, the other
                // entry stays.
                int index = ports.FindIndex(name => name.Equals(port.GetName(), StringComparison.OrdinalIgnoreCase));
                if (index >= 0) ports.RemoveAt(index);
                // Once the last name is gone, the prefix is dropped and the collector
                // unregistered, so the project's prefix index lists only sheets that still have
                // such ports.
                if (ports.Count == 0)
                {
                    busPrefixToPortsNames.Remove(port.Signals.Value.BusPrefix);
                    projectCollector.RemoveCollectorByBusPrefix(port.Signals.Value.BusPrefix, this); 
                }
            }
        });
        if (port.Signals.Value.IsBusSignalsLabel())
        {
            foreach (string signalName in port.Signals.Value.GetSignals())
            {
                TryRemove(signalName, port.Id, (text) =>
                { 
                    projectCollector.RemoveCollector(text, this);
                });
            }
        }
    }
    
    /// <summary>
    /// Live key view that changes as ports are added or removed.
    /// </summary>
    public Dictionary<string, List<string>>.KeyCollection GetBusPrefixes()
    {
        return busPrefixToPortsNames.Keys;
    }

    /// <summary>
    /// An unknown prefix gives an empty sequence, not null; a found list is returned live.
    /// </summary>
    public IEnumerable<string> GetPortsNamesByBusPrefix(string busPrefix)
    {
        busPrefixToPortsNames.TryGetValue(busPrefix, out List<string> portsNames);
        return portsNames ?? Enumerable.Empty<string>();
    }
}
