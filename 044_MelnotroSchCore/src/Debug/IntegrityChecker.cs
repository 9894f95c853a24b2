/*
 * Verifies that a SchematicData graph is internally consistent and reports the first problem
 * found. Check runs two passes in order. CheckSchematicCollection confirms that children of
 * complex objects and the sheet number parameter are the very instances the data registers. Only
 * if that passes, CheckConnectivityAndCollectors walks each cross-reference between blankets,
 * buses, bus entries, connections, directive objects, net labels, pins and sheet symbols from both
 * sides, then rebuilds the name collectors and compares them through AreDictionariesTheSame.
 * Failures of the second pass are remembered in a static set shared by all instances, so only the
 * first occurrence of each distinct message is logged or thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using NLog;

namespace Melnotro.Sch.Core.Debug
{
    /// <summary>
    /// Checks integrity (e.g. if ids in a collection point to proper Core instances etc.)
    /// </summary>
    public class IntegrityChecker
    {
        /// <summary>
        /// Shared NLog logger for the class; Check writes unsuppressed failures to it at Error
        /// level when test mode is off.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Messages of connectivity or collector failures already reported, shared by every
        /// IntegrityChecker instance. It is only ever added to, so once a message is in it, the
        /// same failure is later returned as a success.
        /// </summary>
        private static readonly HashSet<string> ReportedErrors = new HashSet<string>();

        /// <summary>
        /// Schematic data that every check reads; set once in the constructor.
        /// </summary>
        private readonly SchematicData data;

        /// <summary>
        /// Stores the data as given; nothing is checked until Check is called.
        /// </summary>
        public IntegrityChecker(SchematicData data)
        {
            this.data = data;
        }

        /// <summary>
        /// Validates data instance.
        /// </summary>
        /// <param name="onlyConnectivity">If <c>true</c>, omits collectors checks.</param>
        public IntegrityCheckerResult Check(bool onlyConnectivity = false)
        {
            // The collection pass runs first and on its own. Its failures skip the connectivity
            // pass and never go through the ReportedErrors filter, so they are logged or thrown on
            // every call.
            var result = CheckSchematicCollection();

            if (result.Result)
            {
                // Runs only when the collection pass succeeded, and its result replaces the
                // earlier one.
                result = CheckConnectivityAndCollectors(onlyConnectivity);
                if (!result.Result)
                {
                    // A message seen before turns the result into a success but keeps its text, so
                    // nothing is logged or thrown again. For example, two Check calls that hit the
                    // same Blanket-Connection mismatch report it only on the first call.
                    if (ReportedErrors.Contains(result.Message))
                    {
                        result = new IntegrityCheckerResult(true, result.Message);
                    }
                    else
                    {
                        // The message is recorded before the throw below, so in test mode a given
                        // failure throws once and passes on later calls.
                        ReportedErrors.Add(result.Message);
                    }
                }
            }

            if (!result.Result)
            {
                // Prefixes the message with the data's name so the log shows which schematic
                // failed.
                string message = $"Validation of {data.GetName()}'s ModelBuilder: {result.Message}";

                // In test mode the failure becomes an IntegrityCheckerException instead of a log
                // entry, and no result is returned.
                if (DebugAdapter.Instance.TestMode)
                    throw new IntegrityCheckerException(message);

                Logger.Error(message);
            }

            // Successes and suppressed failures come back here without logging.
            return result;
        }

        /// <summary>
        /// Checks instance identity, not only ids: for every SchematicObject that is an
        /// IComplexObject&lt;CoreObject&gt;, each child must be the same reference the data returns
        /// for that child's id, so an equal copy stored under the same id still fails. Afterwards,
        /// the sheet number parameter held by the data must be the same instance DesignUtils finds
        /// in SchData.
        /// </summary>
        private IntegrityCheckerResult CheckSchematicCollection()
        {
            foreach (var schObject in data.GetCoreObjectsByType<SchematicObject>())
            {
                if (schObject is IComplexObject<CoreObject> complexObject)
                {
                    foreach (var childObject in complexObject.GetObjects())
                    {
                        if (!ReferenceEquals(data.GetCoreObject(childObject.Id), childObject))
                        {
                            // Returns at the first stray child; the message gives the id, the
                            // child's type name and the parent's type name.
                            return new IntegrityCheckerResult(false, $"Different objects for id={childObject.Id} ({childObject.GetType().Name} of {complexObject.GetType().Name})");
                        }
                    }
                }
            }

            // #27578: SD-158671: Several instances of SheetNumberParameter after importing file.
            if (!ReferenceEquals(data.SheetNumberParameter, DesignUtils.SchematicUtils.GetSheetNumberParameter(data.SchData)))
                return new IntegrityCheckerResult(false, "Instance of the \"Sheet Number\" parameter kept in the SchematicData is different than the one kept in its ISchDataSheet.");

            // Reached only when every child and the sheet number parameter match by reference.
            return new IntegrityCheckerResult(true);
        }

        /// <summary>
        /// Checks that every link is mirrored on the other side, walking object kinds in a fixed
        /// order and returning at the first broken link, so at most one problem is reported per
        /// call. A link fails when its target id resolves to nothing, or to an object whose own
        /// list lacks the source id. Unless onlyConnectivity is set, it then rebuilds each name
        /// collector from the live objects and compares it with the stored one.
        /// </summary>
        private IntegrityCheckerResult CheckConnectivityAndCollectors(bool onlyConnectivity)
        {
            foreach (var blanket in data.GetBlankets())
            {
                foreach (var directiveObjectId in blanket.GetDirectiveObjectsIds())
                {
                    var directiveObject = data.GetObject<DirectiveObject>(directiveObjectId);
                    // A null lookup counts as a broken link, the same as a directive object whose
                    // blanket list lacks this blanket.
                    if (directiveObject == null || !directiveObject.GetBlanketsIds().Contains(blanket.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Blanket-DirectiveObject mismatch connection ({blanket.Id}-{directiveObjectId})");
                    }
                }

                foreach (var connectionId in blanket.GetConnectionsIds())
                {
                    var connection = data.GetObject<Connection>(connectionId);
                    if (connection == null || !connection.GetBlanketsIds().Contains(blanket.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Blanket-Connection mismatch connection ({blanket.Id}-{connectionId})");
                    }
                }

                foreach (var sheetSymbolId in blanket.GetSheetSymbolsIds())
                {
                    var sheetSymbol = data.GetObject<SheetSymbol>(sheetSymbolId);
                    if (sheetSymbol == null || !sheetSymbol.GetBlanketsIds().Contains(blanket.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Blanket-SheetSymbol mismatch connection ({blanket.Id}-{sheetSymbolId})");
                    }
                }
            }

            // Buses and bus entry endpoints are checked from both sides, since a link recorded
            // only on the endpoint would pass the bus loop.
            foreach (Bus bus in data.GetCoreObjectsByType<Bus>())
            {
                foreach (var busEntryEndpointId in bus.GetBusEntryEndpointsIds())
                {
                    // The as cast makes an id that resolves to some other kind of object count as
                    // missing.
                    var busEntryEndpoint = data.GetCoreObject(busEntryEndpointId) as BusEntryEndpoint;
                    if (busEntryEndpoint == null || !busEntryEndpoint.GetBusesIds().Contains(bus.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Bus-BusEntryEndpoint mismatch connection ({bus.Id}-{busEntryEndpointId})");
                    }
                }
            }

            foreach (BusEntryEndpoint busEntryEndpoint in data.GetCoreObjectsByType<BusEntryEndpoint>())
            {
                foreach (var busId in busEntryEndpoint.GetBusesIds())
                {
                    var bus = data.GetObject<Bus>(busId);
                    if (bus == null || !bus.GetBusEntryEndpointsIds().Contains(busEntryEndpoint.Id))
                    {
                        return new IntegrityCheckerResult(false, $"BusEntryEndpoint-Bus mismatch connection ({busEntryEndpoint.Id}-{busId})");
                    }
                }
            }
            foreach (BusEntry busEntry in data.GetCoreObjectsByType<BusEntry>())
            {
                // check 2 points connected to auto-generated BusEntries (#33443, #59242 SD-229193: BusEntries(both with NetName and without) are predicted to be shown on Properties panel only via auto-generate mechanism)
                if (busEntry.AutoGenerated)
                    if (!busEntry.GetEndpoint1().HasConnection(false) || !busEntry.GetEndpoint2().HasConnection(false))
                    {
                        return new IntegrityCheckerResult(false, $"Auto-generated BusEntry without Connections on both ends ({busEntry.Id})");
                    }
            }

            // For each connection, its directive objects, blankets and net labels must list it
            // back, and its pin junctions must match their pins.
            foreach (var connection in data.GetCoreObjectsByType<Connection>())
            {
                foreach (var directiveObjectId in connection.GetDirectiveObjectsIds())
                {
                    var directiveObject = data.GetObject<DirectiveObject>(directiveObjectId);
                    if (directiveObject == null || !directiveObject.GetConnectionsIds().Contains(connection.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Connection-DirectiveObject mismatch connection ({connection.Id}-{directiveObjectId})");
                    }
                }

                foreach (var blanketId in connection.GetBlanketsIds())
                {
                    var blanket = data.GetObject<Blanket>(blanketId);
                    if (blanket == null || !blanket.GetConnectionsIds().Contains(connection.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Connection-Blanket mismatch connection ({connection.Id}-{blanketId})");
                    }
                }

                foreach (var netLabelId in connection.GetNetLabelsIds())
                {
                    var netLabel = data.GetObject<NetLabel>(netLabelId);
                    if (netLabel == null || !netLabel.GetConnectionsIds().Contains(connection.Id))
                    {
                        return new IntegrityCheckerResult(false, $"Connection-NetLabel mismatch connection ({connection.Id}-{netLabelId})");
                    }
                }

                // Only junctions that carry a pin are checked. The pin must exist as a PinBase and
                // name this connection as its own, so one pin cannot be claimed by two
                // connections.
                foreach (var junction in connection.GetJunctions().Where(x => x.HasPin()))
                {
                    var pin = data.GetCoreObject(junction.PinId) as PinBase;

                    if (pin == null || pin.GetConnectionId() != connection.Id)
                    {
                        return new IntegrityCheckerResult(false, $"Connection-Pin mismatch connection ({connection.Id}-{junction.PinId})");
                    }
                }

                // A connection marked IConnectionEmpty must still be anchored. With zero pin
                // junctions, zero net labels and zero directive objects it fails; any one of the
                // three is enough to pass.
                if (connection is IConnectionEmpty)
                {
                    if (connection.GetJunctions().Count(x => x.HasPin()) == 0 && connection.GetNetLabelsIds().Count == 0 && connection.GetDirectiveObjectsIds().Count == 0)
                    {
                        return new IntegrityCheckerResult(false, $"Empty Connection without any Pin and without NetLabel/DirectiveObject ({connection.Id})");
                    }
                }
            }

            // Mirror of the connection and blanket loops, so links recorded only on the directive
            // object side are caught too.
            foreach (DirectiveObject dirObj in data.GetCoreObjectsByType<DirectiveObject>())
            {
                foreach (var connectionId in dirObj.GetConnectionsIds())
                {
                    var connection = data.GetObject<Connection>(connectionId);
                    if (connection == null || !connection.GetDirectiveObjectsIds().Contains(dirObj.Id))
                    {
                        return new IntegrityCheckerResult(false, $"DirectiveObject-Connection mismatch connection ({dirObj.Id}-{connectionId})");
                    }
                }

                foreach (var blanketId in dirObj.GetBlanketsIds())
                {
                    var blanket = data.GetObject<Blanket>(blanketId);
                    if (blanket == null || !blanket.GetDirectiveObjectsIds().Contains(dirObj.Id))
                    {
                        return new IntegrityCheckerResult(false, $"DirectiveObject-Blanket mismatch connection ({dirObj.Id}-{blanketId})");
                    }
                }
            }

            // A net label with an empty connection list passes, since only the ids it lists are
            // checked.
            foreach (var netLabel in data.GetCoreObjectsByType<NetLabel>())
            {
                // #58977: NetLabel does not have to be connected with a Connection
                //         and we don't want to propagate netName without justification
                foreach (var connectionId in netLabel.GetConnectionsIds())
                {
                    var connection = data.GetObject<Connection>(connectionId);
                    if (connection == null || !connection.GetNetLabelsIds().Contains(netLabel.Id))
                    {
                        return new IntegrityCheckerResult(false, $"NetLabel-Connection mismatch connection ({netLabel.Id}-{connectionId})");
                    }
                }
            }

            // Reverse of the junction check: a pin that reports a connection needs that connection
            // to exist and to contain a junction with the pin's id. All is true on an empty
            // junction list, so a connection with no junctions also fails here.
            foreach (var pinWithConnectionId in data.GetCoreObjectsByType<PinBase>().Where(x => x.HasConnection()))
            {
                var connection = data.GetObject<Connection>(pinWithConnectionId.GetConnectionId());
                if (connection == null || connection.GetJunctions().All(x => x.PinId != pinWithConnectionId.Id))
                {
                    return new IntegrityCheckerResult(false, $"Pin-Connection mismatch connection ({pinWithConnectionId.Id}-{pinWithConnectionId.GetConnectionId()})");
                }
            }

            // Mirror of the blanket to sheet symbol loop.
            foreach (var sheetSymbol in data.GetCoreObjectsByType<SheetSymbol>())
            {
                foreach (var blanketId in sheetSymbol.GetBlanketsIds())
                {
                    var blanket = data.GetObject<Blanket>(blanketId);
                    if (blanket == null || !blanket.GetSheetSymbolsIds().Contains(sheetSymbol.Id))
                    {
                        return new IntegrityCheckerResult(false, $"SheetSymbol-Blanket mismatch connection ({sheetSymbol.Id}-{blanketId})");
                    }
                }
            }

            // Connectivity-only callers stop here and skip the collector rebuilds below.
            if (onlyConnectivity)
                return new IntegrityCheckerResult(true);

            #region Collections with names

            // data.NetLabelsCollector
            var netLabelCollectorDictionary = data.GetNetLabelsCollector().Occurrences;
            // Rebuilt map from each name to the ids that use it. Keys ignore case, so labels "VCC"
            // and "vcc" land in one list.
            var netLabelCollectorDictionaryRegenerated = new Dictionary<string, List<Layer2Id>>(StringComparer.OrdinalIgnoreCase);
            foreach (var netLabel in data.GetCoreObjectsByType<NetLabel>())
            {
                // Creates the list on first sight of a name and reuses it after that.
                if (!netLabelCollectorDictionaryRegenerated.TryGetValue(netLabel.Text, out List<Layer2Id> list))
                {
                    netLabelCollectorDictionaryRegenerated.Add(netLabel.Text, list = new List<Layer2Id>());
                }
                list.Add(netLabel.Id);

                // A bus signals label is also filed under each name from GetSignals. A label whose
                // signals yield two names ends up under three keys: its text plus both signals.
                if (netLabel.Signals.Value.IsBusSignalsLabel())
                {
                    foreach (var signal in netLabel.Signals.Value.GetSignals())
                    {
                        if (!netLabelCollectorDictionaryRegenerated.TryGetValue(signal, out List<Layer2Id> list2))
                        {
                            netLabelCollectorDictionaryRegenerated.Add(signal, list2 = new List<Layer2Id>());
                        }
                        list2.Add(netLabel.Id);
                    }
                }
            }

            // The stored collector is passed first, so "additional keys" are keys the collector
            // has but the live objects do not produce.
            if (!AreDictionariesTheSame(netLabelCollectorDictionary, netLabelCollectorDictionaryRegenerated, out string resMessage))
            {
                return new IntegrityCheckerResult(false, "NetLabelsCollector is out of date (" + resMessage + ")");
            }

            // data.CrossSheetConnectorsCollector
            var crossSheetCollectorDictionary = data.GetCrossSheetConnectorsCollector().GetCrossSheetNameToOccurrences();
            // Cross-sheet connectors are keyed by GetName alone, with no signal expansion.
            var crossSheetCollectorDictionaryRegenerated = new Dictionary<string, List<Layer2Id>>(StringComparer.OrdinalIgnoreCase);
            foreach (var crossSheetConnector in data.GetCoreObjectsByType<CrossSheetConnector>())
            {
                if (!crossSheetCollectorDictionaryRegenerated.TryGetValue(crossSheetConnector.GetName(), out List<Layer2Id> list))
                {
                    crossSheetCollectorDictionaryRegenerated.Add(crossSheetConnector.GetName(), list = new List<Layer2Id>());
                }
                list.Add(crossSheetConnector.Id);
            }

            if (!AreDictionariesTheSame(crossSheetCollectorDictionary, crossSheetCollectorDictionaryRegenerated, out string resMessage2))
            {
                return new IntegrityCheckerResult(false, "CrossSheetConnectorsCollector is out of date (" + resMessage2 + ")");
            }

            // data.PortsCollector
            var portsCollectorDictionary = data.GetPortsCollector().Occurrences;
            // Ports follow the net label scheme, but are keyed by GetName instead of Text and
            // expanded by their own Signals.
            var portsCollectorDictionaryRegenerated = new Dictionary<string, List<Layer2Id>>(StringComparer.OrdinalIgnoreCase);
            foreach (var port in data.GetCoreObjectsByType<Port>())
            {
                if (!portsCollectorDictionaryRegenerated.TryGetValue(port.GetName(), out List<Layer2Id> list))
                {
                    portsCollectorDictionaryRegenerated.Add(port.GetName(), list = new List<Layer2Id>());
                }
                list.Add(port.Id);

                if (port.Signals.Value.IsBusSignalsLabel())
                {
                    foreach (var signal in port.Signals.Value.GetSignals())
                    {
                        if (!portsCollectorDictionaryRegenerated.TryGetValue(signal, out List<Layer2Id> list2))
                        {
                            portsCollectorDictionaryRegenerated.Add(signal, list2 = new List<Layer2Id>());
                        }
                        list2.Add(port.Id);
                    }
                }
            }

            if (!AreDictionariesTheSame(portsCollectorDictionary, portsCollectorDictionaryRegenerated, out string resMessage3))
            {
                return new IntegrityCheckerResult(false, "PortsCollector is out of date (" + resMessage3 + ")");
            }

            // data.PowerObjectsCollector
            var powerObjCollectorDictionary = data.GetPowerObjectsCollector().Occurrences;
            var powerObjCollectorDictionaryRegenerated = new Dictionary<string, List<Layer2Id>>(StringComparer.OrdinalIgnoreCase);
            // Power objects are keyed by GetName alone.
            foreach (var powerObj in data.GetCoreObjectsByType<PowerObject>())
            {
                if (!powerObjCollectorDictionaryRegenerated.TryGetValue(powerObj.GetName(), out List<Layer2Id> list))
                {
                    powerObjCollectorDictionaryRegenerated.Add(powerObj.GetName(), list = new List<Layer2Id>());
                }
                list.Add(powerObj.Id);
            }

            if (!AreDictionariesTheSame(powerObjCollectorDictionary, powerObjCollectorDictionaryRegenerated, out string resMessage4))
            {
                return new IntegrityCheckerResult(false, "PowerObjectsCollector is out of date (" + resMessage4 + ")");
            }

            // data.HiddenPinsCollector
            var hiddenPinsCollector = data.GetHiddenPinsCollector().Occurrences;
            var hiddenPinsCollectorRegenerated = new Dictionary<string, List<Layer2Id>>(StringComparer.OrdinalIgnoreCase);
            foreach (var hiddenPin in data.GetCoreObjectsByType<HiddenPin>())
            {
                // Hidden pins with an empty hidden net name are left out of the rebuilt map, so
                // the stored collector must not list them either.
                if (hiddenPin.GetHiddenNetName().Length != 0)
                {
                    if (!hiddenPinsCollectorRegenerated.TryGetValue(hiddenPin.GetHiddenNetName(), out List<Layer2Id> list))
                    {
                        hiddenPinsCollectorRegenerated.Add(hiddenPin.GetHiddenNetName(), list = new List<Layer2Id>());
                    }
                    list.Add(hiddenPin.Id);
                }
            }

            if (!AreDictionariesTheSame(hiddenPinsCollector, hiddenPinsCollectorRegenerated, out string resMessageGround))
            {
                return new IntegrityCheckerResult(false, "HiddenPinsCollector is out of date (" + resMessageGround + ")");
            }

            #endregion Collections with names

            // Every link is mirrored and all five collectors match the live objects.
            return new IntegrityCheckerResult(true);
        }

        /// <summary>
        /// Compares a stored collector (dictionary1) with a rebuilt one (dictionary2) and reports
        /// only the first kind of difference found, in this order: extra keys, missing keys, then
        /// extra or missing ids per key. resMessage stays empty when the two match, and two empty
        /// dictionaries match.
        /// </summary>
        private bool AreDictionariesTheSame(IReadOnlyDictionary<string, List<Layer2Id>> dictionary1, IReadOnlyDictionary<string, List<Layer2Id>> dictionary2, out string resMessage)
        {
            resMessage = string.Empty;

            // Key comparison ignores case, so "GND" on one side and "gnd" on the other is not a
            // difference.
            var additionalKeys = dictionary1.Keys.Except(dictionary2.Keys, StringComparer.OrdinalIgnoreCase).ToList();
            if (additionalKeys.Any())
            {
                resMessage = "additional keys: ";
                for (var index = 0; index < additionalKeys.Count; index++)
                {
                    // Builds a comma-separated list; for extra keys GND and VCC the message
                    // becomes "additional keys: GND, VCC".
                    resMessage += additionalKeys[index];
                    if (index != (additionalKeys.Count - 1))
                    {
                        resMessage += ", ";
                    }
                }

                return false;
            }

            // Keys produced by the live objects but absent from the stored collector.
            var missingKeys = dictionary2.Keys.Except(dictionary1.Keys, StringComparer.OrdinalIgnoreCase).ToList();
            if (missingKeys.Any())
            {
                resMessage = "missing keys: ";
                for (var index = 0; index < missingKeys.Count; index++)
                {
                    resMessage += missingKeys[index];
                    if (index != (missingKeys.Count - 1))
                    {
                        resMessage += ", ";
                    }
                }

                return false;
            }

            // Both key sets now match when case is ignored. dictionary2[key] finds its entry even
            // when the casing differs, because every caller passes a rebuilt dictionary built with
            // OrdinalIgnoreCase.
            foreach (var key in dictionary1.Keys)
            {
                // checking with list instead of HashSet, because Ids can be duplicated in rare cases
                var occurrences1 = dictionary1[key];
                var occurrences2 = dictionary2[key];

                // Except yields distinct values using Layer2Id's default equality, so an id listed
                // twice on one side and once on the other counts as matching; only presence is
                // compared.
                var additionalOccurrences = occurrences1.Except(occurrences2).ToList();
                if (additionalOccurrences.Any())
                {
                    resMessage = $"additional occurrences of \"{key}\": ";
                    for (var index = 0; index < additionalOccurrences.Count; index++)
                    {
                        resMessage += additionalOccurrences[index];
                        if (index != (additionalOccurrences.Count - 1))
                        {
                            resMessage += ", ";
                        }
                    }

                    return false;
                }

                // Ids the rebuild files under this key that the stored collector lacks.
                var missingOccurrences = occurrences2.Except(occurrences1).ToList();
                if (missingOccurrences.Any())
                {
                    resMessage = $"missing occurrences of \"{key}\": ";
                    for (var index = 0; index < missingOccurrences.Count; index++)
                    {
                        resMessage += missingOccurrences[index];
                        if (index != (missingOccurrences.Count - 1))
                        {
                            resMessage += ", ";
                        }
                    }

                    return false;
                }
            }

            // Reached only when every key holds the same set of ids on both sides.
            return true;
        }
    }
}
