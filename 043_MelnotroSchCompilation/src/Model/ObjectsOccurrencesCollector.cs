/*
 * Groups the objects of compiled signals by kind and by Layer2 id, so that later steps can look up
 * every occurrence of one schematic object. For some kinds it also keeps a map from handle to
 * object details. CollectObjectsOccurrences routes each signal object by its TObjectId into one of
 * nine occurrence maps and skips any occurrence it has already seen. For connection links, cross
 * sheet connectors, ports, power objects and sheet entries it also gathers handles. The public
 * getters read the maps through the same type grouping. State builds up across calls, and InitIds
 * only reaches occurrences that were already collected, so it belongs after the last collection
 * call.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Design.Occurrence;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Data.Project.Implementation;
using Melnotro.Sch.Data.Project.Structures;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;

namespace Melnotro.Sch.Compilation.Model;

public partial class ObjectsOccurrencesCollector
{
    private readonly ISchematicsCollection schematics;

    /// <summary>
    /// Holds every occurrence added to any of the nine maps, across all calls. An occurrence equal
    /// to one already in this set is dropped, so feeding the same signal twice, or two signals that
    /// share an occurrence, leaves the maps unchanged.
    /// </summary>
    private readonly HashSet<ObjectInfo> collectedObjects = new();
    
    /// <summary>
    /// One map per object kind, keyed by the object's Layer2 id, with each distinct occurrence of
    /// that object listed in the order it was collected. Wires, buses and signal harnesses share
    /// this first map, and the three directive kinds and the two harness kinds below also share a
    /// map each.
    /// </summary>
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> connectionLinkIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> netLabelIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> crossSheetIdToOccurrences = new ();
    /// <summary>
    /// Ports and sheet entries keep their derived info types, so callers get PortInfo and
    /// SheetEntryInfo back without casting.
    /// </summary>
    private readonly Dictionary<Layer2Id, List<PortInfo>> portIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> powerObjectIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<SheetEntryInfo>> sheetEntryIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> directiveObjectIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> busEntryIdToOccurrences = new ();
    private readonly Dictionary<Layer2Id, List<ObjectInfo>> harnessEntryIdToOccurrences = new ();

    // Ids of objects whose handles were already collected.
    private readonly HashSet<Layer2Id> processedObjectsIds = new();

    // Mapping of object handle values to the object details
    private readonly Dictionary<string, (Layer2Id, TObjectId)> objectHandleToObjectDetails =
        new(System.StringComparer.OrdinalIgnoreCase);
    
    public ObjectsOccurrencesCollector(ISchematicsCollection schematics)
    {
        this.schematics = schematics;
    }

    /// <summary>
    /// Looks up by the same grouping CollectObjectsOccurrences stores by, so a wire id is searched
    /// in the connection link map and a no-ERC id in the directive map. A type that is not listed
    /// gives an empty sequence rather than an error. A kind added to one switch has to be added to
    /// the other, or its occurrences are stored but never found here.
    /// </summary>
    public IEnumerable<ObjectInfo> GetObjectOccurrences(Layer2Id objectId, TObjectId objectType)
    {
        return objectType switch
        {
            TObjectId.eWire or TObjectId.eBus or TObjectId.eSignalHarness => GetConnectionLinkOccurrences(objectId),
            TObjectId.eNetLabel => GetNetLabelOccurrences(objectId),
            TObjectId.eCrossSheetConnector => GetCrossSheetOccurrences(objectId),
            TObjectId.ePort => GetPortOccurrences(objectId),
            TObjectId.ePowerObject => GetPowerObjectOccurrences(objectId),
            TObjectId.eSheetEntry => GetSheetEntryOccurrences(objectId),
            TObjectId.eNoERC or TObjectId.eVariant or TObjectId.eCompileMaskObject => GetDirectiveObjectOccurrences(objectId),
            TObjectId.eBusEntry => GetBusEntryOccurrences(objectId),
            TObjectId.eHarnessConnector or TObjectId.eHarnessEntry => GetHarnessEntryOccurrences(objectId),
            _ => Enumerable.Empty<ObjectInfo>(),
        };
    }

    #region Connection links
    
    /// <summary>
    /// When the id is known, returns the stored list itself, not a copy, so changes a caller makes
    /// to it change the collector. An unknown id gives an empty sequence.
    /// </summary>
    public IEnumerable<ObjectInfo> GetConnectionLinkOccurrences(Layer2Id connectionLinkId)
    {
        return connectionLinkIdToOccurrences.TryGetValue(connectionLinkId, out var connectionLinkOccurrences) ?
            connectionLinkOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }

    /// <summary>
    /// Get all successfully collected connection links.
    /// </summary>
    public IEnumerable<ObjectInfo> GetConnectionLinksOccurrences()
    {
        // Flattens lazily: nothing is read until the caller enumerates. If
        // CollectObjectsOccurrences adds an id or an occurrence during enumeration, the dictionary
        // or list enumerator throws InvalidOperationException, so collection must finish before
        // this is consumed.
        foreach (var occurrences in connectionLinkIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a connection link layer2 id is a key and list of connection links occurrences 
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetConnectionLinkIdToOccurrences()
    {
        // Hands out the live dictionary typed as read-only. The lists inside it are still the
        // mutable List instances the collector appends to.
        return connectionLinkIdToOccurrences;
    }

    public bool IsConnectionLinkOccurrenceCollected(ObjectInfo connectionLinkOccurrence)
    {
        // Tests in two steps: the id must have a list, and then List.Contains compares using the
        // occurrence's equality, scanning that id's occurrences linearly. For example, an id with
        // three stored occurrences costs up to three comparisons.
        return connectionLinkIdToOccurrences.TryGetValue(connectionLinkOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(connectionLinkOccurrence);
    }
    
    #endregion
    
    #region Net labels

    /// <summary>
    /// Same lookup pattern as for connection links, but over net label occurrences only.
    /// </summary>
    public IEnumerable<ObjectInfo> GetNetLabelOccurrences(Layer2Id netLabelId)
    {
        return netLabelIdToOccurrences.TryGetValue(netLabelId, out var netLabelOccurrences) ?
            netLabelOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected net labels.
    /// </summary>
    public IEnumerable<ObjectInfo> GetNetLabelsOccurrences()
    {
        foreach (var occurrences in netLabelIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a net label layer2 id is a key and list of net labels occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetNetLabelIdToOccurrences()
    {
        return netLabelIdToOccurrences;
    }
    
    /// <summary>
    /// An occurrence seen under a different type case is not in this map, because the global
    /// duplicate check stores each occurrence in one map only.
    /// </summary>
    public bool IsNetLabelOccurrenceCollected(ObjectInfo netLabelOccurrence)
    {
        return netLabelIdToOccurrences.TryGetValue(netLabelOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(netLabelOccurrence);
    }

    #endregion

    #region Cross sheets
    
    /// <summary>
    /// Cross sheet connector occurrences, keyed by the connector's id. An unknown id yields an
    /// empty sequence.
    /// </summary>
    public IEnumerable<ObjectInfo> GetCrossSheetOccurrences(Layer2Id crossSheetId)
    {
        return crossSheetIdToOccurrences.TryGetValue(crossSheetId, out var crossSheetConnectorOccurrences) ?
            crossSheetConnectorOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected cross sheets.
    /// </summary>
    public IEnumerable<ObjectInfo> GetCrossSheetsOccurrences()
    {
        foreach (var occurrences in crossSheetIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a cross sheet layer2 id is a key and list of cross sheets occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetCrossSheetIdToOccurrences()
    {
        return crossSheetIdToOccurrences;
    }
    
    public bool IsCrossSheetOccurrenceCollected(ObjectInfo crossSheetOccurrence)
    {
        return crossSheetIdToOccurrences.TryGetValue(crossSheetOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(crossSheetOccurrence);
    }

    #endregion

    #region Ports
    
    /// <summary>
    /// Returns PortInfo items, which is possible because ports are stored with their derived type.
    /// </summary>
    public IEnumerable<PortInfo> GetPortOccurrences(Layer2Id portId)
    {
        return portIdToOccurrences.TryGetValue(portId, out var portOccurrences) ?
            portOccurrences :
            Enumerable.Empty<PortInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected ports.
    /// </summary>
    public IEnumerable<PortInfo> GetPortsOccurrences()
    {
        foreach (var occurrences in portIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a port layer2 id is a key and list of ports occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<PortInfo>> GetPortIdToOccurrences()
    {
        return portIdToOccurrences;
    }
    
    /// <summary>
    /// Takes a PortInfo, so a plain ObjectInfo cannot be checked against the port map here.
    /// </summary>
    public bool IsPortOccurrenceCollected(PortInfo portOccurrence)
    {
        return portIdToOccurrences.TryGetValue(portOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(portOccurrence);
    }

    #endregion

    #region Power objects
    
    public IEnumerable<ObjectInfo> GetPowerObjectOccurrences(Layer2Id powerObjectId)
    {
        return powerObjectIdToOccurrences.TryGetValue(powerObjectId, out var powerObjectOccurrences) ?
            powerObjectOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected power objects.
    /// </summary>
    public IEnumerable<ObjectInfo> GetPowerObjectsOccurrences()
    {
        foreach (var occurrences in powerObjectIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a power object layer2 id is a key and list of power objects occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetPowerObjectIdToOccurrences()
    {
        return powerObjectIdToOccurrences;
    }
    
    public bool IsPowerObjectOccurrenceCollected(ObjectInfo powerObjectOccurrence)
    {
        return powerObjectIdToOccurrences.TryGetValue(powerObjectOccurrence.Value.Id, out var collectedOccurrences) && 
            collectedOccurrences.Contains(powerObjectOccurrence);
    }

    #endregion

    #region Sheet entries
    
    /// <summary>
    /// Returns SheetEntryInfo items, stored with their derived type like ports.
    /// </summary>
    public IEnumerable<SheetEntryInfo> GetSheetEntryOccurrences(Layer2Id sheetEntryId)
    {
        return sheetEntryIdToOccurrences.TryGetValue(sheetEntryId, out var sheetEntryOccurrences) ?
            sheetEntryOccurrences :
            Enumerable.Empty<SheetEntryInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected sheet entries.
    /// </summary>
    public IEnumerable<SheetEntryInfo> GetSheetEntriesOccurrences()
    {
        foreach (var occurrences in sheetEntryIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a sheet entry layer2 id is a key and list of sheet entries occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<SheetEntryInfo>> GetSheetEntryIdToOccurrences()
    {
        return sheetEntryIdToOccurrences;
    }
    
    public bool IsSheetEntryOccurrenceCollected(SheetEntryInfo sheetEntryOccurrence)
    {
        return sheetEntryIdToOccurrences.TryGetValue(sheetEntryOccurrence.Value.Id, out var collectedOccurrences) && 
            collectedOccurrences.Contains(sheetEntryOccurrence);
    }

    #endregion

    #region Directive objects
    
    /// <summary>
    /// No-ERC, variant and compile mask objects share this map, so ids of all three are resolved by
    /// one lookup.
    /// </summary>
    public IEnumerable<ObjectInfo> GetDirectiveObjectOccurrences(Layer2Id directiveObjectId)
    {
        return directiveObjectIdToOccurrences.TryGetValue(directiveObjectId, out var directiveObjectOccurrences) ?
            directiveObjectOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected directive objects.
    /// </summary>
    public IEnumerable<ObjectInfo> GetDirectiveObjectsOccurrences()
    {
        foreach (var occurrences in directiveObjectIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a directive object layer2 id is a key and list of directive objects occurrences 
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetDirectiveObjectIdToOccurrences()
    {
        return directiveObjectIdToOccurrences;
    }
    
    public bool IsDirectiveObjectOccurrenceCollected(ObjectInfo directiveObjectOccurrence)
    {
        return directiveObjectIdToOccurrences.TryGetValue(directiveObjectOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(directiveObjectOccurrence);
    }
    
    #endregion

    #region Bus entries
    
    /// <summary>
    /// Bus entry occurrences, keyed by id. An unknown id yields an empty sequence.
    /// </summary>
    public IEnumerable<ObjectInfo> GetBusEntryOccurrences(Layer2Id busEntryId)
    {
        return busEntryIdToOccurrences.TryGetValue(busEntryId, out var busEntryOccurrences) ?
            busEntryOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected bus entries.
    /// </summary>
    public IEnumerable<ObjectInfo> GetBusEntriesOccurrences()
    {
        foreach (var occurrences in busEntryIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a bus entry layer2 id is a key and list of bus entries occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetBusEntryIdToOccurrences()
    {
        return busEntryIdToOccurrences;
    }
    
    public bool IsBusEntryOccurrenceCollected(ObjectInfo busEntryOccurrence)
    {
        return busEntryIdToOccurrences.TryGetValue(busEntryOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(busEntryOccurrence);
    }

    #endregion

    #region Harness entries
    
    /// <summary>
    /// Harness connectors and harness entries share this map.
    /// </summary>
    public IEnumerable<ObjectInfo> GetHarnessEntryOccurrences(Layer2Id harnessEntryId)
    {
        return harnessEntryIdToOccurrences.TryGetValue(harnessEntryId, out var harnessEntryOccurrences) ?
            harnessEntryOccurrences :
            Enumerable.Empty<ObjectInfo>();
    }
    
    /// <summary>
    /// Get all successfully collected harness entries.
    /// </summary>
    public IEnumerable<ObjectInfo> GetHarnessEntriesOccurrences()
    {
        foreach (var occurrences in harnessEntryIdToOccurrences.Values)
        {
            foreach (var occurrence in occurrences)
            {
                yield return occurrence;
            }
        }
    }

    /// <summary>
    /// Get dictionary in which a harness entry layer2 id is a key and list of harness entries occurrences
    /// is a value corresponding to this key.
    /// </summary>
    public IReadOnlyDictionary<Layer2Id, List<ObjectInfo>> GetHarnessEntryIdToOccurrences()
    {
        return harnessEntryIdToOccurrences;
    }
    
    public bool IsHarnessEntryOccurrenceCollected(ObjectInfo harnessEntryOccurrence)
    {
        return harnessEntryIdToOccurrences.TryGetValue(harnessEntryOccurrence.Value.Id, out var collectedOccurrences) &&
            collectedOccurrences.Contains(harnessEntryOccurrence);
    }

    #endregion

    /// <summary>
    /// Sorts each object of the signal by its Type. A type with no case is ignored and stored
    /// nowhere. Example: a signal with two distinct occurrences of wire A and one of net label B
    /// leaves the connection link map with A holding two entries and the net label map with B
    /// holding one. Collecting the same signal again changes nothing, because each occurrence is
    /// already in collectedObjects.
    /// </summary>
    public void CollectObjectsOccurrences(SignalInfo signalInfo)
    {
        foreach (var signalObject in signalInfo.Objects)
        {
            switch (signalObject.Type)
            {
                case TObjectId.eWire or TObjectId.eBus or TObjectId.eSignalHarness:
                    // The occurrence is stored before its value is checked. A connection link
                    // occurrence whose value is not a ConnectionLink is still listed, but it adds
                    // no handles.
                    CollectObjectOccurrence(signalObject, connectionLinkIdToOccurrences);

                    if (signalObject.Value is ConnectionLink connectionLink)
                    {
                        CollectConnectionsHandles(connectionLink, signalObject.Type);
                    }
                    break;
                case TObjectId.eNetLabel:
                    CollectObjectOccurrence(signalObject, netLabelIdToOccurrences);
                    break;
                case TObjectId.eCrossSheetConnector:
                    CollectObjectOccurrence(signalObject, crossSheetIdToOccurrences);
                    // Handles are gathered only when the value really is the expected core type.
                    // Otherwise the occurrence is kept without a handle entry.
                    if (signalObject.Value is CrossSheetConnector crossSheetConnector)
                    {
                        CollectObjectHandle(crossSheetConnector, TObjectId.eCrossSheetConnector);
                    }
                    break;
                case TObjectId.ePort:
                    // Precondition: every object typed ePort must be a PortInfo, or this cast
                    // throws InvalidCastException. The loop then stops partway, and the objects
                    // before it stay stored.
                    CollectObjectOccurrence((PortInfo)signalObject, portIdToOccurrences);
                    if (signalObject.Value is Port port)
                    {
                        CollectObjectHandle(port, TObjectId.ePort);
                    }
                    break;
                case TObjectId.ePowerObject:
                    CollectObjectOccurrence(signalObject, powerObjectIdToOccurrences);
                    if (signalObject.Value is PowerObject powerObject)
                    {
                        CollectObjectHandle(powerObject, TObjectId.ePowerObject);
                    }
                    break;
                case TObjectId.eSheetEntry:
                    // Same precondition for sheet entries: an eSheetEntry object that is not a
                    // SheetEntryInfo makes the cast throw.
                    CollectObjectOccurrence((SheetEntryInfo)signalObject, sheetEntryIdToOccurrences);
                    if (signalObject.Value is SheetEntry sheetEntry)
                    {
                        CollectObjectHandle(sheetEntry, TObjectId.eSheetEntry);
                    }
                    break;
                case TObjectId.eNoERC or TObjectId.eVariant or TObjectId.eCompileMaskObject:
                    // This method gathers no handles for directive objects, bus entries or harness
                    // objects.
                    CollectObjectOccurrence(signalObject, directiveObjectIdToOccurrences);
                    break;
                case TObjectId.eBusEntry:
                    CollectObjectOccurrence(signalObject, busEntryIdToOccurrences);
                    break;
                case TObjectId.eHarnessConnector or TObjectId.eHarnessEntry:
                    CollectObjectOccurrence(signalObject, harnessEntryIdToOccurrences);
                    break;
            }
        }

        // Ends the method's own statements. Everything after it is the local helper, which reads
        // collectedObjects from the instance.
        return;
        
        void CollectObjectOccurrence<T>(T objectOccurrence, Dictionary<Layer2Id, List<T>> objectIdToOccurrences) where T : ObjectInfo
        {
            // The global set is checked first. An occurrence therefore lands in at most one map
            // even if it turns up again under another case, and a repeat never reaches any list.
            if (!collectedObjects.Add(objectOccurrence)) return;
            
            // The first occurrence of an id creates that id's list. The assignment inside the Add
            // call passes the new list on, so the occurrence is appended to it below.
            if (!objectIdToOccurrences.TryGetValue(objectOccurrence.Value.Id, out var collectedOccurrences))
            {
                objectIdToOccurrences.Add(objectOccurrence.Value.Id, collectedOccurrences = new List<T>());
            }
            
            collectedOccurrences.Add(objectOccurrence);
        }
    }

    /// <summary>
    /// Calls InitId on every occurrence in all nine maps. Occurrences collected after this call are
    /// not covered until it runs again.
    /// </summary>
    public void InitIds()
    {
        InitIds(connectionLinkIdToOccurrences.Values);
        InitIds(netLabelIdToOccurrences.Values);
        InitIds(crossSheetIdToOccurrences.Values);
        InitIds(portIdToOccurrences.Values);
        InitIds(powerObjectIdToOccurrences.Values);
        InitIds(sheetEntryIdToOccurrences.Values);
        InitIds(directiveObjectIdToOccurrences.Values);
        InitIds(busEntryIdToOccurrences.Values);
        InitIds(harnessEntryIdToOccurrences.Values);
    }

    /// <summary>
    /// Takes the value collection directly, so one routine serves every map whatever its element
    /// type.
    /// </summary>
    private void InitIds<T>(Dictionary<Layer2Id, List<T>>.ValueCollection objectIdToOccurrences)
        where T : ObjectInfo
    {
        foreach (var elementOccurrences in objectIdToOccurrences)
        {
            elementOccurrences.ForEach(objectOccurrence => objectOccurrence.InitId());
        }
    }

    /// <summary>
    /// Looks up the handle case-insensitively. A handle that was never stored returns the default
    /// tuple rather than throwing, so callers must tell a real entry from the default one
    /// themselves. A null handle makes the dictionary throw ArgumentNullException.
    /// </summary>
    public (Layer2Id, TObjectId) GetObjectDetails(string objectHandle)
    {
        objectHandleToObjectDetails.TryGetValue(objectHandle, out var tuple);
        return tuple;
    }

    private void CollectObjectHandle<T>(T obj, TObjectId objectType) where T : CoreObject, IHasSchData
    {
        // Keyed by Layer2 id only, so an object reached through several occurrences or signals is
        // examined once. If its first visit yields no handle, later visits do not retry.
        if (!processedObjectsIds.Add(obj.Id))
        {
            return;
        }

        // Null schematic data gives a null handle, and a null or empty handle is not stored.
        var objHandle = obj.GetSchData()?.GetHandle();
        if (!string.IsNullOrEmpty(objHandle))
        {
            // Uses indexer assignment, not Add. If objects with different ids report handles that
            // differ only in case, such as "h1" and "H1", the later one replaces the earlier entry
            // instead of throwing.
            objectHandleToObjectDetails[objHandle] = (obj.Id, objectType);
        }
    }
}
