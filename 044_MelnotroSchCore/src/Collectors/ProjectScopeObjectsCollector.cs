/*
 * Indexes which sheet collectors across a project hold objects with a given text, so lookups can
 * find labels, cross-sheet connectors, ports, power objects and hidden pins on other sheets. Each
 * kind has a map from text, ignoring case, to the sheets' collectors keyed by schematic id, while
 * the collectors themselves hold the object ids. Collectors update it one text at a time through
 * the IProjectScopeObjectsCollector calls, and AddedSchematic and RemovedSchematic register or
 * drop a whole sheet. Queries are lazy iterators that walk these maps and then ask each matching
 * collector for its ids.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.DataModel;

namespace Melnotro.Sch.Core.Collectors;

public class ProjectScopeObjectsCollector : IProjectScopeObjectsCollector
{
    /// <summary>
    /// Text to the sheets whose net-label collector holds it; the inner map gives one collector per
    /// sheet.
    /// </summary>
    private readonly Dictionary<string, Dictionary<Layer2Id, BaseCollector>> netLabelCollectors = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Bus format to the sheets using it; keys compare with BusSignals' own equality, not with the
    /// text comparer.
    /// </summary>
    private readonly Dictionary<BusSignals, HashSet<Layer2Id>> netLabelBusFormatCollectors = new();
    private readonly Dictionary<string, Dictionary<Layer2Id, BaseCollector>> crossSheetNameCollectors = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Dictionary<Layer2Id, BaseCollector>> portNameCollectors = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Port bus prefix to sheets, filled only by PortsCollector registrations, which the cast in
    /// GetPortsNamesByBusPrefix relies on.
    /// </summary>
    private readonly Dictionary<string, Dictionary<Layer2Id, BaseCollector>> busPrefixToPortNameCollectors = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Dictionary<Layer2Id, BaseCollector>> powerObjectNameCollectors = new(StringComparer.OrdinalIgnoreCase);
    private readonly Dictionary<string, Dictionary<Layer2Id, BaseCollector>> hiddenPinsCollectors = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Creates the inner map the first time a text is seen, then files the collector under its
    /// sheet id.
    /// </summary>
    private void AddCollector(Dictionary<string, Dictionary<Layer2Id, BaseCollector>> collectorMap, string text, BaseCollector collector)
    {
        if (!collectorMap.TryGetValue(text, out Dictionary<Layer2Id, BaseCollector> schematics))
        {
            collectorMap.Add(text, schematics = new Dictionary<Layer2Id, BaseCollector>());
        }

        // Filing the same sheet twice under one text makes Dictionary.Add throw.
        schematics.Add(collector.SchematicId, collector);
    }

    /// <summary>
    /// Unknown text is a no-op; an inner map that empties stays in place and just yields nothing
    /// later.
    /// </summary>
    private void RemoveCollector(Dictionary<string, Dictionary<Layer2Id, BaseCollector>> collectorMap, string text, BaseCollector collector)
    {
        if (collectorMap.TryGetValue(text, out Dictionary<Layer2Id, BaseCollector> schematics))
        {
            schematics.Remove(collector.SchematicId);
        }
    }

    /// <summary>
    /// Lazy, so nothing runs until enumerated, and the predicate sees each sheet id. Example: a
    /// text is registered for sheets A and B, the predicate rejects B, and A's collector lists ids
    /// 7 and 9 for it; the result is (7, A) then (9, A). A sheet whose collector has no entry for
    /// the text yields nothing.
    /// </summary>
    private IEnumerable<(Layer2Id occurrenceId, Layer2Id schematicId)> GetOccurrences(Dictionary<string, Dictionary<Layer2Id, BaseCollector>> collectorMap, string text, Func<Layer2Id, bool> schPredicate)
    {
        if (!collectorMap.TryGetValue(text, out Dictionary<Layer2Id, BaseCollector> schematics))
        {
            yield break;
        }

        foreach (KeyValuePair<Layer2Id, BaseCollector> sch in schematics)
        {
            Layer2Id schematicId = sch.Key;
            if (schPredicate(schematicId))
            {
                BaseCollector collector = sch.Value;
                if (collector.Occurrences.TryGetValue(text, out List<Layer2Id> occurrences))
                {
                    foreach (Layer2Id occurrence in occurrences)
                    {
                        yield return (occurrence, schematicId);
                    }
                }
            }
        }
    }

    public void AddCollector(string text, NetLabelsCollector collector)
    {
        AddCollector(netLabelCollectors, text, collector);
        // Then records this sheet for every bus format the collector currently lists, not only
        // this text's format.
        AddNetLabelBusCollector(collector);
    }

    /// <summary>
    /// Sets ignore repeats, so re-adding a sheet for a format it already has changes nothing.
    /// </summary>
    private void AddNetLabelBusCollector(NetLabelsCollector collector)
    {
        Layer2Id schematicId = collector.SchematicId;
        foreach (KeyValuePair<string, BusSignals> netLabel in collector.GetNetLabelsBusFormat())
        {
            if (!netLabelBusFormatCollectors.TryGetValue(netLabel.Value, out HashSet<Layer2Id> schematics))
            {
                netLabelBusFormatCollectors.Add(netLabel.Value, schematics = new HashSet<Layer2Id>());
            }
            schematics.Add(schematicId);
        }
    }

    public void RemoveCollector(string text, NetLabelsCollector collector)
    {
        RemoveCollector(netLabelCollectors, text, collector);
        // Drops the sheet from the removed label's bus format unless another label still uses it,
        // so each removal needs the collector's map to still show the removed label.
        RemoveNetLabelBusFormat(text, collector);
    }

    private void RemoveNetLabelBusFormat(string text, NetLabelsCollector collector)
    {
        // The bus-format map ignores case, so this lookup finds the removed label's entry.
        if (!collector.GetNetLabelsBusFormat().TryGetValue(text, out BusSignals removed))
        {
            return;
        }

        // Another label on the same sheet with an equal format keeps the sheet listed. Example:
        // labels A and B share one format; removing A returns here, and removing B afterwards
        // drops the sheet.
        foreach (KeyValuePair<string, BusSignals> netLabel in collector.GetNetLabelsBusFormat())
        {
            if (!string.Equals(netLabel.Key, text, StringComparison.OrdinalIgnoreCase) && netLabel.Value.Equals(removed))
            {
                return;
            }
        }

        RemoveBusFormatSchematic(removed, collector.SchematicId);
    }

    /// <summary>
    /// Used when a whole sheet goes; it drops the sheet from every format the sheet lists, with no
    /// check for other labels.
    /// </summary>
    private void RemoveNetLabelBusCollector(NetLabelsCollector collector)
    {
        Layer2Id schematicId = collector.SchematicId;
        foreach (KeyValuePair<string, BusSignals> netLabel in collector.GetNetLabelsBusFormat())
        {
            RemoveBusFormatSchematic(netLabel.Value, schematicId);
        }
    }

    /// <summary>
    /// A format whose last sheet leaves is removed, so GetBusLabelOccurrences lists only formats
    /// still in use.
    /// </summary>
    private void RemoveBusFormatSchematic(BusSignals busFormat, Layer2Id schematicId)
    {
        if (netLabelBusFormatCollectors.TryGetValue(busFormat, out HashSet<Layer2Id> schematics))
        {
            schematics.Remove(schematicId);
            if (schematics.Count == 0)
            {
                netLabelBusFormatCollectors.Remove(busFormat);
            }
        }
    }

    public IEnumerable<(Layer2Id occurrenceId, Layer2Id schematicId)> GetNetLabelOccurrences(string text, Func<Layer2Id, bool> schPredicate)
    {
        return GetOccurrences(netLabelCollectors, text, schPredicate);
    }

    /// <summary>
    /// Yields the raw text of each distinct format whose prefix matches, ignoring case. There is no
    /// sheet filter, and each format appears once however many sheets use it.
    /// </summary>
    public IEnumerable<string> GetBusLabelOccurrences(string busPrefix)
    {
        foreach (KeyValuePair<BusSignals, HashSet<Layer2Id>> netLabels in netLabelBusFormatCollectors)
        {
            if (netLabels.Key.BusPrefix.Equals(busPrefix, StringComparison.OrdinalIgnoreCase))
            {
                yield return netLabels.Key.RawText;
            }
        }
    }

    public void AddCollector(string text, CrossSheetConnectorsCollector collector)
    {
        AddCollector(crossSheetNameCollectors, text, collector);
    }

    public void RemoveCollector(string text, CrossSheetConnectorsCollector collector)
    {
        RemoveCollector(crossSheetNameCollectors, text, collector);
    }

    public IEnumerable<(Layer2Id occurrenceId, Layer2Id schematicId)> GetCrossSheetOccurrences(string text, Func<Layer2Id, bool> schPredicate)
    {
        return GetOccurrences(crossSheetNameCollectors, text, schPredicate);
    }
    
    public void AddCollector(string text, PortsCollector collector)
    {
        AddCollector(portNameCollectors, text, collector);
    }

    public void RemoveCollector(string text, PortsCollector collector)
    {
        RemoveCollector(portNameCollectors, text, collector);
    }

    public IEnumerable<(Layer2Id occurrenceId, Layer2Id schematicId)> GetPortOccurrences(string text, Func<Layer2Id, bool> schPredicate)
    {
        return GetOccurrences(portNameCollectors, text, schPredicate);
    }

    public void AddCollectorByBusPrefix(string busPrefix, PortsCollector collector)
    {
        AddCollector(busPrefixToPortNameCollectors, busPrefix, collector);
    }

    public void RemoveCollectorByBusPrefix(string busPrefix, PortsCollector collector)
    {
        RemoveCollector(busPrefixToPortNameCollectors, busPrefix, collector);
    }

    /// <summary>
    /// Returns the names of ports that share a bus prefix, from every sheet passing the predicate,
    /// minus one name. The ignore check is ordinal and case-sensitive, and a null name to ignore
    /// skips nothing. A name present on two sheets is yielded twice.
    /// </summary>
    public IEnumerable<string> GetPortsNamesByBusPrefix(string busPrefix, Func<Layer2Id, bool> schPredicate, string portNameToIgnore)
    {
        if (!busPrefixToPortNameCollectors.TryGetValue(busPrefix, out Dictionary<Layer2Id, BaseCollector> schematics))
        {
            yield break;
        }

        foreach (KeyValuePair<Layer2Id, BaseCollector> sch in schematics)
        {
            Layer2Id schematicId = sch.Key;
            if (schPredicate(schematicId))
            {
                // The cast holds because only the PortsCollector overloads add to this map.
                PortsCollector collector = (PortsCollector) sch.Value;
                foreach (string portName in collector.GetPortsNamesByBusPrefix(busPrefix))
                {
                    if (!portName.Equals(portNameToIgnore))
                    {
                        yield return portName;
                    }
                }
            }
        }
    }

    public void AddCollector(string text, PowerObjectsCollector collector)
    {
        AddCollector(powerObjectNameCollectors, text, collector);
    }

    public void RemoveCollector(string text, PowerObjectsCollector collector)
    {
        RemoveCollector(powerObjectNameCollectors, text, collector);
    }

    public IEnumerable<(Layer2Id occurrenceId, Layer2Id schematicId)> GetPowerObjectOccurrences(string text, Func<Layer2Id, bool> schPredicate)
    {
        return GetOccurrences(powerObjectNameCollectors, text, schPredicate);
    }

    public void AddCollector(string text, HiddenPinsCollector collector)
    {
        AddCollector(hiddenPinsCollectors, text, collector);
    }

    public void RemoveCollector(string text, HiddenPinsCollector collector)
    {
        RemoveCollector(hiddenPinsCollectors, text, collector);
    }

    public IEnumerable<(Layer2Id occurrenceId, Layer2Id schematicId)> GetHiddenPinOccurrences(string text, Func<Layer2Id, bool> schPredicate)
    {
        return GetOccurrences(hiddenPinsCollectors, text, schPredicate);
    }
    
    /// <summary>
    /// Registers a whole sheet: every text key in each of its collectors, plus its bus formats and
    /// port bus prefixes.
    /// </summary>
    public void AddedSchematic(SchematicData schematic)
    {
        AddCollector(netLabelCollectors, schematic.GetNetLabelsCollector());
        AddNetLabelBusCollector(schematic.GetNetLabelsCollector());
        AddCollector(crossSheetNameCollectors, schematic.GetCrossSheetConnectorsCollector());
        AddCollector(portNameCollectors, schematic.GetPortsCollector());
        AddCollectorByBusPrefix(schematic.GetPortsCollector());
        AddCollector(powerObjectNameCollectors, schematic.GetPowerObjectsCollector());
        AddCollector(hiddenPinsCollectors, schematic.GetHiddenPinsCollector());
    }

    private void AddCollector(Dictionary<string, Dictionary<Layer2Id, BaseCollector>> collectorMap, BaseCollector collector)
    {
        // Uses the collector's current keys, so the result reflects whatever the sheet holds at
        // the time of the call.
        foreach (string text in collector.Occurrences.Keys)
        {
            AddCollector(collectorMap, text, collector);
        }
    }
    
    private void AddCollectorByBusPrefix(PortsCollector collector)
    {
        foreach (string busPrefix in collector.GetBusPrefixes())
        {
            AddCollector(busPrefixToPortNameCollectors, busPrefix, collector);
        }
    }

    /// <summary>
    /// Mirror of AddedSchematic that reads the collectors' current contents, so it must run while
    /// they still hold the sheet's texts, or entries stay behind.
    /// </summary>
    public void RemovedSchematic(SchematicData schematic)
    {
        RemoveCollector(netLabelCollectors, schematic.GetNetLabelsCollector());
        RemoveNetLabelBusCollector(schematic.GetNetLabelsCollector());
        RemoveCollector(crossSheetNameCollectors, schematic.GetCrossSheetConnectorsCollector());
        RemoveCollector(portNameCollectors, schematic.GetPortsCollector());
        RemoveCollectorByBusPrefix(schematic.GetPortsCollector());
        RemoveCollector(powerObjectNameCollectors, schematic.GetPowerObjectsCollector());
        RemoveCollector(hiddenPinsCollectors, schematic.GetHiddenPinsCollector());
    }

    private void RemoveCollector(Dictionary<string, Dictionary<Layer2Id, BaseCollector>> collectorMap, BaseCollector collector)
    {
        foreach (string text in collector.Occurrences.Keys)
        {
            RemoveCollector(collectorMap, text, collector);
        }
    }
    
    private void RemoveCollectorByBusPrefix(PortsCollector collector)
    {
        foreach (string busPrefix in collector.GetBusPrefixes())
        {
            RemoveCollector(busPrefixToPortNameCollectors, busPrefix, collector);
        }
    }
}
