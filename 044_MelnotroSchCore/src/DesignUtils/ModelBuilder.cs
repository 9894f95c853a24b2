/*
 * Builds and updates the core connection model of one schematic sheet from its data-layer objects.
 * Each Add method turns a data object into a core model object and executes an add command,
 * optionally deleting the object with the same id first. Every command runs through the
 * CommandExecutor that StartTransaction creates, so Add, Remove and the sheet-setting methods must
 * be called between StartTransaction and FinishTransaction. FinishTransaction auto-connects the
 * objects registered during the transaction, removes leftover empty connections, updates the
 * schematic's collectors and returns the changed ids. The ObjectsAutoConnector keeps its point
 * index across transactions; a change of sheet size or display unit rebuilds it and disconnects
 * every object so that the next FinishTransaction connects them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Sch.Core.Commands;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using NLog;
using RT_SchDataModel;
using Rt_Schematic;
using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.Core.DesignUtils
{
    public partial class ModelBuilder
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Used by CollectObjects when the schematic has no project, so the collectors always
        /// receive a non-null project collector.
        /// </summary>
        private static readonly IProjectScopeObjectsCollector EmptyProjectCollector = new EmptyProjectScopeObjectsCollector();

        private readonly SchematicData schematic;
        private readonly IIdGenerator idGenerator;
        private readonly ObjectsAutoConnector autoConnector;
        /// <summary>
        /// Set by SchematicDataChanged and reset by StartTransaction. When it is set,
        /// FinishTransaction adds the schematic's own id to the returned change list.
        /// </summary>
        private bool schematicChanged;
        /// <summary>
        /// Exists only between StartTransaction and FinishTransaction. FinishTransaction sets it
        /// back to null, so Execute throws a NullReferenceException if it is called outside a
        /// transaction.
        /// </summary>
        private CommandExecutor executor;

        /// <summary>
        /// FinishTransaction only ORs new detections into this value and this class never clears
        /// it, so it stays true until a caller resets it.
        /// </summary>
        public bool PossibleProjectStructureChange { get; set; }
        /// <summary>
        /// Ids whose connections FinishTransaction should recompute. StartTransaction clears the
        /// set; it is filled through the executor callback, AddAutoConnectObject and
        /// ReconnectObjects. The predicates passed to the auto-connector read the set live, so ids
        /// added during FinishTransaction still count in its later steps.
        /// </summary>
        private readonly HashSet<Layer2Id> autoConnectObjects = new HashSet<Layer2Id>();

        /// <summary>
        /// One-shot flags indexed by the integer value of a TObjectId. DocumentBuild and CopyState
        /// set them, and IsAllowedToRefreshConnectionModel consumes them.
        /// </summary>
        private readonly bool[] objectType2ModelRefresh = new bool[78];

        /// <summary>
        /// The auto-connector is sized from the sheet dimensions, display system and data bounding
        /// box, then seeded with the points of every object already in the schematic.
        /// </summary>
        public ModelBuilder(SchematicData schematicData, Box2 dataBBox)
        {
            schematic = schematicData;
            idGenerator = schematic.IdGenerator;

            autoConnector = new ObjectsAutoConnector(schematic.SheetSizeX, schematic.SheetSizeY, schematic.GetDisplaySystem(), dataBBox, idGenerator);
            autoConnector.CollectPoints(schematicData.GetObjects());
        }

        /// <summary>
        /// A pin becomes a HiddenPin, which carries its hidden net name, only when the pin is
        /// hidden and the component does not show hidden pins. Otherwise it is a plain Pin.
        /// </summary>
        private static Pin CreatePin(Layer2Id pinId, bool showHiddenPins, ISchDataPin pinData)
        {
            var pin = (showHiddenPins || !pinData.GetIsHidden()) ? new Pin(pinId) : new HiddenPin(pinId, pinData.GetHiddenNetName());
            pin.SetSchData(pinData);
            return pin;
        }

        /// <summary>
        /// Treats two connections as equal when their junction lists have the same length and match
        /// location by location in order. For example, junctions (0,0),(10,0) match (0,0),(10,0)
        /// but not (10,0),(0,0). A null on either side is never equal, so a missing old or new
        /// connection always leads to a replacement.
        /// </summary>
        private bool Equals(Connection connection1, Connection connection2)
        {
            if (connection1 == null || connection2 == null)
                return false;

            var connection1Junctions = connection1.GetJunctions();
            var connection2Junctions = connection2.GetJunctions();
            if (connection1Junctions.Count != connection2Junctions.Count)
                return false;

            for (int i = 0; i < connection1Junctions.Count; i++)
            {
                if (!connection1Junctions[i].Location.Equals(connection2Junctions[i].Location))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When the data has no vertices, the connection becomes null, so only the removal step can
        /// take effect. Removal happens when deleteExisting is true or when the current object is
        /// an empty connection. If the current object has the same junction locations as the new
        /// one, the method returns early and keeps the existing object together with its old data.
        /// </summary>
        private void AddConnection<T>(Connection connection, ISchDataWire wireData, Layer2Id id, bool deleteExisting)
            where T : Connection
        {
            if (!CreateConnectionSegments(connection, wireData?.GetVertices()))
                connection = null;
            if (deleteExisting || schematic.GetObject(id) is IConnectionEmpty)
            {
                // GetObject<T> gives null when the stored object is not a T, and null never
                // compares equal, so an object of another type is removed and replaced.
                if (Equals(schematic.GetObject<T>(id), connection))
                    return;
                Remove<T>(id);
            }

            if (connection != null)
            {
                connection.SetSchData(wireData);
                Execute(CommandsFactory.Instance.GetAddCommand(connection));
            }
        }

        public void AddNet(ISchDataWire wireData, Layer2Id id, bool deleteExisting)
        {
            AddConnection<Net>(new Net(id), wireData, id, deleteExisting);
        }

        /// <summary>
        /// When deleteExisting is true, the removal is typed as SchematicObject, so it applies
        /// whatever concrete type is currently stored under the id.
        /// </summary>
        private void AddBaseObject(SchematicDataObject schematicDataObject, ISchDataGraphicalObject graphicalObject, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<SchematicObject>(id);

            schematicDataObject.SetSchData(graphicalObject);
            Execute(CommandsFactory.Instance.GetAddCommand(schematicDataObject));
        }

        public void AddPolygon(ISchDataPolygon polygonData, Layer2Id id, bool deleteExisting)
        {
            AddBaseObject(new Polygon(id), polygonData, id, deleteExisting);
        }

        public void AddBaseObject(ISchDataGraphicalObject graphicalObject, Layer2Id id, bool deleteExisting)
        {
            AddBaseObject(new BaseObject(id), graphicalObject, id, deleteExisting);
        }

        public void Remove<T>(Layer2Id id) where T : CoreObject
        {
            Execute(CommandsFactory.Instance.GetDeleteCommand<T>(id));
        }

        /// <summary>
        /// Builds the delete command from the runtime type of the stored object. AddNoErc and
        /// AddParameterSetOrDifferentialPair use this because the same id may hold either of two
        /// classes. Nothing happens when the id is unknown.
        /// </summary>
        public void RemoveObject(Layer2Id id)
        {
            var type = schematic.GetCoreObject(id)?.GetType();
            if (type != null)
                Execute(CommandsFactory.Instance.GetDeleteCommand(type, id));
        }

        public void AddBus(ISchDataBus busData, Layer2Id id, bool deleteExisting)
        {
            AddConnection<Bus>(new Bus(id), busData, id, deleteExisting);
        }

        public void AddSignalHarness(ISchDataSignalHarness signalHarnessData, Layer2Id id, bool deleteExisting)
        {
            AddConnection<SignalHarness>(new SignalHarness(id), signalHarnessData, id, deleteExisting);
        }

        /// <summary>
        /// Returns false for null or zero vertices, which tells AddConnection to drop the
        /// connection. Otherwise it builds the path, passing the id generator to SetPath.
        /// </summary>
        private bool CreateConnectionSegments(Connection connection, ISchDataVertices verticesData)
        {
            if (verticesData == null || verticesData.Count() == 0)
                return false;

            connection.SetPath(verticesData.GetPoints(), idGenerator);
            return true;
        }

        /// <summary>
        /// The two endpoint ids are chained from the bus entry id: the first comes from
        /// NextGuid(id), the second from NextGuid of the first. The first endpoint sits at the data
        /// location and the second at the corner.
        /// </summary>
        public void AddBusEntry(ISchDataBusEntry busEntryData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<BusEntry>(id);

            if (busEntryData != null)
            {
                var endpoint1 = new BusEntryEndpoint(SchematicUtils.NextGuid(id))
                {
                    Location = busEntryData.GetLocation().ToPoint()
                };
                var endpoint2 = new BusEntryEndpoint(SchematicUtils.NextGuid(endpoint1.Id))
                {
                    Location = busEntryData.GetCorner().ToPoint()
                };
                var busEntry = new BusEntry(id, endpoint1, endpoint2)
                {
                    Location = busEntryData.GetLocation().ToPoint()
                };
                busEntry.SetSchData(busEntryData);
                Execute(CommandsFactory.Instance.GetAddCommand(busEntry));
            }
        }

        /// <summary>
        /// Each pin gets a freshly created id. When setPinsUniqueIds is true, that id is also
        /// written back into the pin data as its unique id. Without partDefinitionId, a new id is
        /// created for the definition too.
        /// </summary>
        public static PartDefinition BuildPartDefinition(ISchDataComponent componentData, Layer2Id? partDefinitionId = null, bool setPinsUniqueIds = false)
        {
            var pins = SchematicUtils.GetObjects<ISchDataPin>(componentData.Count(), componentData.GetAt);
            var showHiddenPins = componentData.GetShowHiddenPins();
            var pinModels = new List<Pin>();
            foreach (var pin in pins)
            {
                var pinId = Layer2Id.Create();
                if (setPinsUniqueIds)
                    pin.SetUniqueId(pinId.ToString());
                pinModels.Add(CreatePin(pinId, showHiddenPins, pin));
            }
            return new PartDefinition(partDefinitionId ?? Layer2Id.Create(), componentData, pinModels);
        }

        /// <summary>
        /// GetPortLocations supplies two (location, orientation) pairs, indexed 0 and 1, one for
        /// each end of the port. Both end pins carry the port name as designator, with an empty
        /// string when the name is null. Their ids are chained from the port id.
        /// </summary>
        public void AddPort(ISchDataPort portData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<Port>(id);

            if (portData != null)
            {
                var locations = SchematicUtils.GetPortLocations(portData);

                var harnessEntry1 = new PinBase(SchematicUtils.NextGuid(id)) { Location = locations[0].Item1, Designator = portData.GetName() ?? string.Empty, Orientation = locations[0].Item2 };
                var harnessEntry2 = new PinBase(SchematicUtils.NextGuid(harnessEntry1.Id)) { Location = locations[1].Item1, Designator = portData.GetName() ?? string.Empty, Orientation = locations[1].Item2 };

                var port = new Port(id, portData.GetHarnessType() ?? string.Empty, harnessEntry1, harnessEntry2) { Location = portData.GetLocation().ToPoint() };
                port.SetSchData(portData);
                Execute(CommandsFactory.Instance.GetAddCommand(port));
            }
        }

        public void AddPowerObject(ISchDataPower powerData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<PowerObject>(id);

            if (powerData != null)
            {
                var location = powerData.GetLocation().ToPoint();
                // The single pin sits at the object's own location. Its orientation is the
                // opposite of the converted object orientation.
                var pinBase = new PinBase(SchematicUtils.NextGuid(id)) { Location = location, Designator = powerData.GetText() ?? string.Empty, Orientation = powerData.GetOrientation().Convert().Opposite() };
                var powerObject = new PowerObject(id, pinBase) { Location = location };

                powerObject.SetSchData(powerData);
                Execute(CommandsFactory.Instance.GetAddCommand(powerObject));
            }
        }

        public void AddCrossSheetConnector(ISchDataCrossSheetConnector crossSheetData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<CrossSheetConnector>(id);

            if (crossSheetData != null)
            {
                var location = crossSheetData.GetLocation().ToPoint();
                // Uses the same single-pin layout as AddPowerObject: one pin at the connector
                // location, oriented opposite to the connector.
                var port = new PinBase(SchematicUtils.NextGuid(id)) { Location = location, Designator = crossSheetData.GetText() ?? string.Empty, Orientation = crossSheetData.GetOrientation().Convert().Opposite() };
                var crossSheetConnector = new CrossSheetConnector(id, port) { Location = location };

                crossSheetConnector.SetSchData(crossSheetData);
                Execute(CommandsFactory.Instance.GetAddCommand(crossSheetConnector));
            }
        }

        /// <summary>
        /// A collapsed blanket is stored as BlanketCollapsed. When deleteExisting is true, that
        /// path removes the id a second time, through AddBaseObject. An expanded blanket needs at
        /// least four vertices; with fewer, nothing is added, even though the old object may
        /// already have been removed.
        /// </summary>
        public void AddBlanket(ISchDataBlanket blanketData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<Blanket>(id);

            if (blanketData == null)
                return;

            if (blanketData.GetCollapsed())
            {
                AddBaseObject(new BlanketCollapsed(id), blanketData, id, deleteExisting);
                return;
            }

            var vertices = blanketData.GetVertices();
            if (vertices.Count() >= 4)
            {
                var points = new List<Point>();
                for (var i = 0; i < vertices.Count(); i++)
                {
                    // The vertex locations are read with 1-based indices, so for four vertices the
                    // loop reads GetLocation(1) through GetLocation(4).
                    points.Add(vertices.GetLocation(i + 1).ToPoint());
                }

                var blanket = new Blanket(id, points) { Location = blanketData.GetLocation().ToPoint() };
                blanket.SetSchData(blanketData);
                Execute(CommandsFactory.Instance.GetAddCommand(blanket));
            }
        }

        public void AddCompileMask(ISchDataCompileMask compileMaskData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<CompileMask>(id);

            if (compileMaskData == null)
                return;

            var corner = compileMaskData.GetCorner().ToPoint();
            // The box spans from the location to the corner. The collapsed and expanded variants
            // both use it.
            var bbox = new Box2(compileMaskData.GetLocation().ToPoint(), corner);

            if (compileMaskData.GetCollapsed())
            {
                AddBaseObject(new CompileMaskCollapsed(id, bbox), compileMaskData, id, deleteExisting);
                return;
            }

            var compileMask = new CompileMask(id, bbox) { Location = compileMaskData.GetLocation().ToPoint() };
            compileMask.SetSchData(compileMaskData);
            Execute(CommandsFactory.Instance.GetAddCommand(compileMask));
        }

        /// <summary>
        /// The output id comes from NextGuid(id). Each entry id is mapped from the entry's own data
        /// through UniqueIdConsistencyStrategy, so entries do not share the connector's id chain.
        /// </summary>
        public void AddHarnessConnector(ISchDataHarnessConnector harnessConnectorData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<HarnessConnector>(id);

            if (harnessConnectorData != null)
            {
                var harnessConnectorOutput = new HarnessConnectorOutput(SchematicUtils.NextGuid(id));
                harnessConnectorOutput.SetSchData(harnessConnectorData);

                var harnessEntries = new List<HarnessEntry>();
                foreach (var harnessEntryData in SchematicUtils.GetObjects<ISchDataHarnessEntry>(harnessConnectorData.Count(), harnessConnectorData.GetAt))
                {
                    harnessEntries.Add(CreateHarnessEntry(harnessEntryData, UniqueIdConsistencyStrategy.MapId(idGenerator, harnessEntryData)));
                }

                var harnessConnector = new HarnessConnector(id, harnessConnectorData.GetConnectorType().GetText() ?? string.Empty, harnessConnectorOutput, harnessEntries)
                { Location = harnessConnectorData.GetLocation().ToPoint() };
                harnessConnector.SetSchData(harnessConnectorData);

                Execute(CommandsFactory.Instance.GetAddCommand(harnessConnector));
            }
        }

        private HarnessEntry CreateHarnessEntry(ISchDataHarnessEntry harnessEntryData, Layer2Id id)
        {
            var harnessEntry = new HarnessEntry(id);
            harnessEntry.SetSchData(harnessEntryData);
            return harnessEntry;
        }

        /// <summary>
        /// Always removes the entry with this id first. A new entry is added only when the parent
        /// id currently holds a HarnessConnector, through a command that attaches it to that
        /// parent.
        /// </summary>
        public void AddHarnessEntry(ISchDataHarnessEntry harnessEntryData, Layer2Id id, Layer2Id harnessConnectorId)
        {
            Remove<HarnessEntry>(id);

            if (harnessEntryData != null && schematic.GetObject(harnessConnectorId) is HarnessConnector)
            {
                var harnessEntry = CreateHarnessEntry(harnessEntryData, id);
                Execute(new AddHarnessEntry(harnessEntry, harnessConnectorId));
            }
        }

        public void AddNetLabel(ISchDataNetLabel netLabelData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<NetLabel>(id);

            // Trailing and leading NUL characters are trimmed, and a label is created only when
            // text remains. For example, "VCC\0" becomes "VCC", while "\0\0" or null data produces
            // no label.
            var netLabelText = (netLabelData?.GetText() ?? string.Empty).Trim('\0');
            if (netLabelText.Length > 0)
            {
                var netLabel = new NetLabel(id, netLabelData.GetLocation().ToPoint(), netLabelText);
                netLabel.SetSchData(netLabelData);
                Execute(CommandsFactory.Instance.GetAddCommand(netLabel));
            }
        }

        /// <summary>
        /// An inactive NoERC is still added, as a NoErcInactive that only carries the id and data.
        /// Removal goes through RemoveObject because the id may hold either class.
        /// </summary>
        public void AddNoErc(ISchDataNoERC noErcData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                RemoveObject(id);

            if (noErcData != null)
            {
                if (noErcData.GetIsActive())
                {
                    var noErc = new NoErc(id, noErcData.GetLocation().ToPoint(), SchematicUtils.GetErrorKindStrings(noErcData), noErcData.GetConnectionPairsToSuppress().ExportToString() ?? string.Empty, noErcData.GetSuppressAll());
                    noErc.SetSchData(noErcData);
                    Execute(CommandsFactory.Instance.GetAddCommand(noErc));
                }
                else
                {
                    var inactiveNoErc = new NoErcInactive(id);
                    inactiveNoErc.SetSchData(noErcData);
                    Execute(CommandsFactory.Instance.GetAddCommand(inactiveNoErc));
                }
            }
        }

        /// <summary>
        /// Each parameter gets a new id and keeps its data in SchData, with null strings turned
        /// into empty strings.
        /// </summary>
        public void AddParameterSetOrDifferentialPair(ISchDataParameterSet parameterSetData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                RemoveObject(id);

            if (parameterSetData != null)
            {
                var parameters = new List<Parameter>();
                foreach (var parameter in SchematicUtils.GetObjects<ISchDataParameter>(parameterSetData.Count(), parameterSetData.GetAt))
                {
                    var p = new Parameter(Layer2Id.Create(),
                        parameter.GetName() ?? string.Empty,
                        parameter.GetText() ?? string.Empty,
                        parameter.GetDescription() ?? string.Empty)
                    { SchData = parameter };
                    parameters.Add(p);
                }

                // The set becomes a DifferentialPair as soon as any parameter is named
                // "DifferentialPair", compared without regard to case, so "differentialpair" also
                // matches. An empty parameter list makes All true, which gives a plain
                // ParameterSet.
                if (parameters.All(p => !"DifferentialPair".Equals(p.Name, StringComparison.OrdinalIgnoreCase)))
                {
                    var parameterSet = new ParameterSet(id, parameterSetData.GetLocation().ToPoint(), parameters);
                    parameterSet.SetSchData(parameterSetData);
                    Execute(CommandsFactory.Instance.GetAddCommand(parameterSet));
                }
                else
                {
                    var differentialPair = new DifferentialPair(id, parameterSetData.GetLocation().ToPoint(), parameters);
                    differentialPair.SetSchData(parameterSetData);
                    Execute(CommandsFactory.Instance.GetAddCommand(differentialPair));
                }
            }
        }

        public void AddProbe(ISchDataProbe probeData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<Probe>(id);

            if (probeData != null)
            {
                var parameters = new List<Parameter>();
                foreach (var parameter in SchematicUtils.GetObjects<ISchDataParameter>(probeData.Count(), probeData.GetAt))
                {
                    var p = new Parameter(Layer2Id.Create(),
                        parameter.GetName() ?? string.Empty,
                        parameter.GetText() ?? string.Empty,
                        parameter.GetDescription() ?? string.Empty)
                    { SchData = parameter };
                    parameters.Add(p);
                }

                var probe = new Probe(id, probeData.GetLocation().ToPoint(), parameters);
                probe.SetSchData(probeData);
                Execute(CommandsFactory.Instance.GetAddCommand(probe));
            }
        }

        /// <summary>
        /// Entry ids are mapped from each entry's data through UniqueIdConsistencyStrategy. Null
        /// sheet name or file name text becomes an empty string.
        /// </summary>
        public void AddSheetSymbol(ISchDataSheetSymbol sheetSymbolData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<SheetSymbol>(id);

            if (sheetSymbolData != null)
            {
                var sheetEntries = SchematicUtils.GetObjects<ISchDataSheetEntry>(sheetSymbolData.Count(), sheetSymbolData.GetAt);
                var sheetSymbolEntries = new List<SheetEntry>();
                foreach (var sheetEntryData in sheetEntries)
                {
                    sheetSymbolEntries.Add(CreateSheetEntry(sheetEntryData, UniqueIdConsistencyStrategy.MapId(idGenerator, sheetEntryData)));
                }

                var sheetSymbol = new SheetSymbol(
                    id,
                    sheetSymbolData.GetSheetName().GetText() ?? string.Empty,
                    sheetSymbolData.GetSheetFileName().GetText() ?? string.Empty,
                    sheetSymbolData.GetIndexInSheetForSave(),
                    sheetSymbolEntries) { Location = sheetSymbolData.GetLocation().ToPoint() };
                sheetSymbol.SetSchData(sheetSymbolData);
                Execute(CommandsFactory.Instance.GetAddCommand(sheetSymbol));
            }
        }

        private SheetEntry CreateSheetEntry(ISchDataSheetEntry sheetEntryData, Layer2Id id)
        {
            var sheetEntry = new SheetEntry(id, sheetEntryData.GetHarnessType() ?? string.Empty);
            sheetEntry.SetSchData(sheetEntryData);
            return sheetEntry;
        }

        /// <summary>
        /// Mirrors AddHarnessEntry. The entry is always removed first, and it is re-added only when
        /// the parent id holds a SheetSymbol.
        /// </summary>
        public void AddSheetEntry(ISchDataSheetEntry sheetEntryData, Layer2Id id, Layer2Id sheetSymbolId)
        {
            Remove<SheetEntry>(id);

            if (sheetEntryData != null && schematic.GetObject(sheetSymbolId) is SheetSymbol)
            {
                var sheetEntry = CreateSheetEntry(sheetEntryData, id);
                Execute(new AddSheetEntry(sheetEntry, sheetSymbolId));
            }
        }

        public void AddManualJunction(ISchDataJunction junctionData, Layer2Id id, bool deleteExisting)
        {
            if (deleteExisting)
                Remove<ManualJunction>(id);

            if (junctionData != null)
            {
                // The junction also receives the id generator, unlike most other objects built
                // here.
                var manualJunction = new ManualJunction(id, junctionData.GetLocation().ToPoint(), idGenerator);
                manualJunction.SetSchData(junctionData);
                Execute(CommandsFactory.Instance.GetAddCommand(manualJunction));
            }
        }

        /// <summary>
        /// Falls back to defaultId when the object does not keep a previous id or when that id
        /// string is null or empty.
        /// </summary>
        private Layer2Id GetIdToUseDuringRemoval(ISchDataObject schDataObject, Layer2Id defaultId)
        {
            //Because the selection may change between build calls, removal has to use a previous id information.
            if (schDataObject is IKeepPreviousUniqueId iKeepId)
            {
                var idString = iKeepId.GetUniqueIdPrevious();
                if (!string.IsNullOrEmpty(idString))
                    return new Layer2Id(idString);
            }
            return defaultId;
        }

        /// <summary>
        /// Runs only when integrity checkers are enabled in the debug adapter, and calls Check with
        /// false.
        /// </summary>
        public void Validate()
        {
            if (DebugAdapter.Instance.IntegrityCheckersEnabled)
                new IntegrityChecker(schematic).Check(false);
        }

        public SchematicData GetSchematicData()
        {
            return schematic;
        }

        public void StartTransaction()
        {
            // The executor gets RegisterAutoConnectObject as its callback, so objects touched by
            // commands can join the auto-connect set of this transaction.
            executor = new CommandExecutor(schematic, idGenerator, RegisterAutoConnectObject);
            autoConnectObjects.Clear();
            schematicChanged = false;
        }

        /// <summary>
        /// The steps run in a fixed order. Connections deleted by ModelCleanup are found by
        /// ProcessPinsFromRemovedConnections, whose pin owners then take part in CreateConnections
        /// through the live predicate. CollectObjects and DetectProjectStructureChange read the
        /// executor's change lists, so they must run before executor.Finish.
        /// </summary>
        public List<Layer2Id> FinishTransaction()
        {
            //Auto connecting
            autoConnector.DropPoints(executor, id => autoConnectObjects.Contains(id));

            //Model cleanup
            ModelCleanup(id => autoConnectObjects.Contains(id));

            //Update points
            ProcessPinsFromRemovedConnections();

            //Create connections
            autoConnector.CreateConnections(id => autoConnectObjects.Contains(id), executor, schematic);
            // Links connections after they are created. This step uses no predicate, so it is not
            // limited to the registered ids.
            autoConnector.LinkConnections(executor, schematic);

            //Object collecting
            CollectObjects();

            // Project structure changes
            PossibleProjectStructureChange |= DetectProjectStructureChange();

            //Clean up
            var changedIds = executor.Finish();
            // The list returned by Finish is extended here, so the schematic id is reported even
            // when no object command changed anything.
            if (schematicChanged)
                changedIds.Add(schematic.Id);

            // DataChanged is raised only when at least one id changed, including the schematic id
            // added above.
            if (changedIds.Count != 0)
                schematic.DataChanged();
            // Clearing the executor ends the transaction. Any Execute call after this point fails
            // until StartTransaction runs again.
            executor = null;
            return changedIds;
        }

        private void Execute(Command command)
        {
            executor.ExecuteCommand(command);
        }

        /// <summary>
        /// Any change to a sheet symbol or a compile mask, collapsed or not, counts as a possible
        /// change to the project structure.
        /// </summary>
        private bool DetectProjectStructureChange()
        {
            return executor.GetChanges<SheetSymbol>().Any()
                || executor.GetChanges<CompileMask>().Any()
                || executor.GetChanges<CompileMaskCollapsed>().Any();
        }

        /// <summary>
        /// Each collector receives only this transaction's changes of its type. Compile masks are
        /// collected without the project collector, and the hidden-pin collector receives part
        /// changes.
        /// </summary>
        private void CollectObjects()
        {
            var projectCollector = EmptyProjectCollector;
            if (schematic.GetProject() != null)
                projectCollector = schematic.GetProject().ObjectsCollector;
            schematic.GetNetLabelsCollector().CollectChanges(executor.GetChanges<NetLabel>(), projectCollector);
            schematic.GetCrossSheetConnectorsCollector().CollectChanges(executor.GetChanges<CrossSheetConnector>(), projectCollector);
            schematic.GetPortsCollector().CollectChanges(executor.GetChanges<Port>(), projectCollector);
            schematic.GetPowerObjectsCollector().CollectChanges(executor.GetChanges<PowerObject>(), projectCollector);
            schematic.GetCompileMasksCollector().CollectChanges(executor.GetChanges<CompileMask>());
            schematic.GetCompileMasksCollector().CollectChanges(executor.GetChanges<CompileMaskCollapsed>());
            schematic.GetHiddenPinsCollector().CollectChanges(executor.GetChanges<Part>(), projectCollector);
        }

        /// <summary>
        /// Deleted connections no longer exist in the model, so their pins are read from the
        /// original object. Each pin's owner is registered for auto-connect, which also removes its
        /// points from the auto-connector.
        /// </summary>
        private void ProcessPinsFromRemovedConnections()
        {
            foreach (var change in executor.GetChanges<Connection>(change => change.IsDeleted))
            {
                foreach (var pin in change.OrgObject.GetConnectedPins(executor.GetDataProviderMethod()))
                {
                    AddAutoConnectObject(pin.OwnerObject);
                }
            }
        }

        /// <summary>
        /// All deletions and reconnections are queued in cmds and executed only after every scan,
        /// so each scan sees the same model state. The auto-connector points of the deleted
        /// connections are removed afterwards as well.
        /// </summary>
        private void ModelCleanup(Func<Layer2Id, bool> connectPredicate)
        {
            List<Command> cmds = new List<Command>();

            // Remove unused BusEntries
            foreach (var change in executor.GetChanges<BusEntry>(c => !c.IsDeleted))
            {
                var busEntry = change.NewObject;
                if (busEntry.AutoGenerated)
                {
                    if (!busEntry.GetEndpoint1().HasConnection(false) || !busEntry.GetEndpoint2().HasConnection(false))
                    {
                        cmds.Add(CommandsFactory.Instance.GetDeleteCommand<BusEntry>(busEntry.Id));
                        autoConnector.RemovePoints(busEntry);
                    }
                }
            }

            // Empty connection cleanup

            List<Connection> deletedConnections = new List<Connection>();

            //Delete empty connection
            var dataProvider = executor.GetDataProviderMethod();
            foreach (var change in executor.GetChanges<Connection>(x => !x.IsDeleted))
            {
                var conn = change.NewObject;
                if (conn is ManualJunction)
                    continue;
                if (conn is IConnectionEmpty)
                {
                    int connectionPinCount = conn.GetConnectedPins(dataProvider).Count();
                    // An empty connection is deleted when it has no net labels and either no pins,
                    // or exactly one pin and no directive objects. For example, one pin plus a
                    // directive keeps it, and two pins keep it.
                    if (conn.GetNetLabelsIds().Count == 0 && (connectionPinCount == 0 || (connectionPinCount == 1 && conn.GetDirectiveObjectsIds().Count == 0)))
                    {
                        cmds.Add(CommandsFactory.Instance.GetDeleteCommand(conn.GetType(), conn.Id));
                        deletedConnections.Add(conn);
                    }
                }
                else
                {
                    // For a non-empty connection, every empty connection at one of its junctions
                    // that holds exactly one pin is deleted. That pin is then connected directly
                    // to this connection.
                    var uniqueJunctions = conn.GetUniqueJunctions();
                    foreach (var junction in uniqueJunctions)
                    {
                        foreach (var anotherConnection in autoConnector.GetObjects<Connection>(junction.Location, dataProvider))
                        {
                            if (anotherConnection.Id == conn.Id || !(anotherConnection is IConnectionEmpty) || anotherConnection.GetConnectedPins(dataProvider).Count() != 1)
                                continue;
                            cmds.Add(CommandsFactory.Instance.GetDeleteCommand(anotherConnection.GetType(), anotherConnection.Id));
                            deletedConnections.Add(anotherConnection);
                            var connectToPin = anotherConnection.GetConnectedPins(dataProvider).First();
                            cmds.Add(CommandsFactory.Instance.GetConnectCommand(typeof(PinBase), connectToPin.Id, conn.GetType(), conn.Id));
                        }
                    }
                }
            }

            RemoveEmptyConnectionsFromModifiedPortsAndSheetEntries(cmds, deletedConnections, dataProvider, connectPredicate);

            cmds.ForEach(executor.ExecuteCommand);
            deletedConnections.ForEach(connection => autoConnector.RemovePoints(connection));
        }

        /// <summary>
        /// For ports and sheet symbols that were updated in this transaction and are registered for
        /// auto-connect, every empty connection attached to one of their pins is queued for
        /// deletion. The pins are read from the object's state before the update.
        /// </summary>
        private void RemoveEmptyConnectionsFromModifiedPortsAndSheetEntries(
            List<Command> cmds,
            List<Connection> deletedConnections,
            Func<Layer2Id, CoreObject> dataProvider,
            Func<Layer2Id, bool> connectPredicate)
        {
            void RemoveIfEmpty(PartBase partBase)
            {
                foreach (var pinBase in partBase.GetPinsBase(false))
                {
                    var conn = dataProvider(pinBase.GetConnectionId());
                    if (conn is IConnectionEmpty)
                    {
                        cmds.Add(CommandsFactory.Instance.GetDeleteCommand(conn.GetType(), conn.Id));
                        deletedConnections.Add((Connection)conn);
                    }
                }
            }
            foreach (var change in executor.GetChanges<Port>(change => change.IsUpdated && connectPredicate(change.Id)))
            {
                RemoveIfEmpty(change.OrgObject);
            }
            foreach (var change in executor.GetChanges<SheetSymbol>(change => change.IsUpdated && connectPredicate(change.Id)))
            {
                RemoveIfEmpty(change.OrgObject);
            }
        }

        /// <summary>
        /// Returns true only when the id was not yet in the set.
        /// </summary>
        public bool RegisterAutoConnectObject(Layer2Id id)
        {
            return autoConnectObjects.Add(id);
        }

        /// <summary>
        /// The part's points are removed from the auto-connector only the first time the part is
        /// registered in a transaction.
        /// </summary>
        public void AddAutoConnectObject(PartBase part)
        {
            if (autoConnectObjects.Add(part.Id))
                autoConnector.RemovePoints(part);
        }

        /// <summary>
        /// Runs only when the unit actually changes. It then resets the auto-connector's display
        /// system, rebuilds its points and disconnects every object, which needs an active
        /// transaction.
        /// </summary>
        private void SetDisplayUnit(TUnit displayUnit)
        {
            var displayUnitChanged = schematic.ChangeDisplayUnit(displayUnit);
            if (displayUnitChanged)
            {
                autoConnector.SetDisplaySystem(schematic.GetDisplaySystem());
                autoConnector.Init(schematic.GetObjects());
                ReconnectObjects();
            }
        }

        private void SetSnapGridDetails(ISchDataSheet dataSheet)
        {
            schematic.SnapGridOn = dataSheet.GetSnapGridOn();
            schematic.SnapGridSize = dataSheet.GetSnapGridSize();
        }

        /// <summary>
        /// The display unit and snap grid are applied first. The auto-connector is rebuilt and
        /// everything reconnected only when the sheet size changed, using a bounding box that may
        /// be expanded beyond the schematic's own box.
        /// </summary>
        public void SetSchematicBoundaries(ISchDataSheet dataSheet)
        {
            SetDisplayUnit(dataSheet.GetDisplayUnit());
            SetSnapGridDetails(dataSheet);
            var changed = SetSchematicBoundaries(schematic, dataSheet);
            if (changed)
            {
                var bbox = BoundingRectangleCalculator.TryExpandBBox(dataSheet, schematic.GetBoundingBox());
                autoConnector.SetSheetSize(schematic.SheetSizeX, schematic.SheetSizeY, schematic.GetDisplaySystem(), bbox);
                autoConnector.Init(schematic.GetObjects());
                ReconnectObjects();
            }
        }

        /// <summary>
        /// Takes the size and zone counts from the custom values or from the global sheet style,
        /// and swaps width and height for portrait. For example, 1100 by 850 becomes 850 by 1100.
        /// The zone counts are always written, but true is returned only when the size changed.
        /// </summary>
        public static bool SetSchematicBoundaries(SchematicData schematic, ISchDataSheet dataSheet)
        {
            int xSize, ySize, xZones, yZones;
            if (dataSheet.GetUseCustomSheet())
            {
                xSize = dataSheet.GetCustomX();
                ySize = dataSheet.GetCustomY();
                xZones = dataSheet.GetCustomXZones();
                yZones = dataSheet.GetCustomYZones();
            }
            else
            {
                var style = dataSheet.GetSheetStyle();
                var sheetStyle = IoCProvider.Resolve<IGlobalSettings>().GetSheetStyle(style);
                xSize = sheetStyle.XSize;
                ySize = sheetStyle.YSize;
                xZones = sheetStyle.XZones;
                yZones = sheetStyle.YZones;
            }

            if (dataSheet.GetWorkspaceOrientation() == TSheetOrientation.eSheet_Portrait)
            {
                var temp = xSize;
                xSize = ySize;
                ySize = temp;
            }

            schematic.CustomXZones = xZones;
            schematic.CustomYZones = yZones;
            if (schematic.SheetSizeX != xSize || schematic.SheetSizeY != ySize)
            {
                schematic.SheetSizeX = xSize;
                schematic.SheetSizeY = ySize;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Iterates over a copy of the objects, so commands run in the loop do not alter the
        /// sequence being enumerated. Every object is registered for auto-connect, and a disconnect
        /// runs only when the factory returns a supported command.
        /// </summary>
        private void ReconnectObjects()
        {
            foreach (var cobj in schematic.GetObjects().ToList())
            {
                RegisterAutoConnectObject(cobj.Id);
                var d = CommandsFactory.Instance.GetDisconnectCommand(cobj.GetType(), cobj.Id);
                if (d != null && !(d is UnsupportedCommand))
                    Execute(d);
            }
        }

        /// <summary>
        /// Each flag grants one refresh. The first call after it is set returns true and clears it,
        /// and later calls return false until it is set again.
        /// </summary>
        public bool IsAllowedToRefreshConnectionModel(TObjectId changedObjectId)
        {
            if (objectType2ModelRefresh[(int)changedObjectId])
            {
                objectType2ModelRefresh[(int)changedObjectId] = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the same three refresh flags that CopyState copies, and only when the
        /// auto-connector reports the schematic as an old kind.
        /// </summary>
        public void DocumentBuild()
        {
            if (autoConnector.IsSchematicOfOldKind(schematic))
            {
                objectType2ModelRefresh[20] = true;
                objectType2ModelRefresh[19] = true;
                objectType2ModelRefresh[56] = true;
            }
        }

        /// <summary>
        /// A null builder leaves this builder's flags unchanged.
        /// </summary>
        public void CopyState(ModelBuilder builder)
        {
            if (builder == null)
                return;

            objectType2ModelRefresh[20] = builder.objectType2ModelRefresh[20];
            objectType2ModelRefresh[19] = builder.objectType2ModelRefresh[19];
            objectType2ModelRefresh[56] = builder.objectType2ModelRefresh[56];
        }

        public void SchematicDataChanged()
        {
            schematicChanged = true;
        }

        /// <summary>
        /// Looks up objects at the location through the auto-connector's index, resolving ids from
        /// the schematic rather than from the executor. It returns the first match, or null when
        /// none is found.
        /// </summary>
        public T FindObject<T>(Point location) where T : CoreObject
        {
            return autoConnector.GetObjects<T>(location, schematic.GetCoreObject).FirstOrDefault();
        }
    }
}
