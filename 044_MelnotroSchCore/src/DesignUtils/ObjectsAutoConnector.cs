/*
 * Keeps a spatial index of where pins, non-auto junctions, connection segments, net labels and
 * directive objects sit on the sheet, each keyed by its own object id. After an edit it turns
 * coincidences in that index into connect, link, add and delete commands on the `CommandExecutor`.
 * `Init` (or `CollectPoints`) fills the index from the whole schematic. For an edit, `DropPoints`
 * removes the old positions of deleted and updated objects, `CreateConnections` runs ordered
 * passes that connect each changed object and then register its new position, and
 * `LinkConnections` rebuilds the `ConnectionLinker` links for changed connections. The `surface`
 * index and `ProximityDelta` are the state all these methods share; `SetSheetSize` replaces the
 * index and sets the tolerance.
 */
using Melnotro.Sch.Core.Commands;
using Melnotro.Sch.Core.Commands.Connectivity;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Editor.Extensions;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class ObjectsAutoConnector
    {
        /// <summary>
        /// Supplies ids for the empty connections made for unconnected labels and pins; each such
        /// connection takes two fresh ids.
        /// </summary>
        private readonly IIdGenerator idGenerator;

        /// <summary>
        /// Point and section index queried by every pass. `SetSheetSize` replaces it with an empty
        /// instance, so anything registered before a resize must be collected again.
        /// </summary>
        private SurfaceObjectsFast surface;

        /// <summary>
        /// Connectivity tolerance derived from the display unit system. It is pushed into `surface`
        /// and also passed to linker, junction and blanket checks, so all of them use the same
        /// value.
        /// </summary>
        private int ProximityDelta { get; set; }

        /// <summary>
        /// `idGen` is stored before `SetSheetSize` runs. The index is empty after construction
        /// until `Init` or `CollectPoints` fills it.
        /// </summary>
        public ObjectsAutoConnector(int sheetSizeX, int sheetSizeY, Rt_Schematic.TUnitSystem displaySystem, Box2 dataBBox, IIdGenerator idGen)
        {
            idGenerator = idGen;
            SetSheetSize(sheetSizeX, sheetSizeY, displaySystem, dataBBox);
        }

        /// <summary>
        /// Registers every junction that is not an `AutoJunction` as a point, and every segment as
        /// a section between its two junction locations, all under the connection's id. Auto
        /// junctions are reachable only through the sections of segments that touch them.
        /// </summary>
        private void CollectPoints(Connection connection)
        {
            foreach (Junction junction in connection.GetJunctions())
            {
                if (!(junction is AutoJunction))
                {
                    surface.AddPoint(junction.Location, connection.Id);
                }
            }
            foreach (Segment segment in connection.GetSegments())
            {
                surface.AddSection(segment.GetJunction1().Location, segment.GetJunction2().Location, connection.Id);
            }
        }

        /// <summary>
        /// Mirror of the private `CollectPoints(Connection)`. It must receive the same object state
        /// that was registered (callers pass `OrgObject`) so that locations and ids match the
        /// stored entries.
        /// </summary>
        public void RemovePoints(Connection connection)
        {
            foreach (Junction junction in connection.GetJunctions())
            {
                if (!(junction is AutoJunction))
                {
                    surface.RemovePoint(junction.Location, connection.Id);
                }
            }
            foreach (Segment segment in connection.GetSegments())
            {
                surface.RemoveSections(segment.GetJunction1().Location, segment.GetJunction2().Location, connection.Id);
            }
        }

        /// <summary>
        /// Pins are registered under the pin's id, not the part's, so location queries return
        /// `PinBase` objects and never the owning part.
        /// </summary>
        private void CollectPoints(PartBase part)
        {
            foreach (PinBase pin in part.GetPinsBase())
            {
                surface.AddPoint(pin.Location, pin.Id);
            }
        }

        public void RemovePoints(PartBase part)
        {
            foreach (PinBase pin in part.GetPinsBase())
            {
                surface.RemovePoint(pin.Location, pin.Id);
            }
        }

        /// <summary>
        /// Net labels are indexed by their own id at their single location.
        /// </summary>
        public void RemovePoints(NetLabel netLabel)
        {
            surface.RemovePoint(netLabel.Location, netLabel.Id);
        }

        /// <summary>
        /// Null is accepted here and ignored, unlike the other `RemovePoints` overloads.
        /// </summary>
        public void RemovePoints(DirectiveObject directiveObject)
        {
            if (directiveObject != null)
            {
                surface.RemovePoint(directiveObject.Location, directiveObject.Id);
            }
        }

        /// <summary>
        /// The passes run in a fixed order. Each of the first four passes registers its objects
        /// only after processing them, so a later pass can see objects moved earlier in the same
        /// edit. `HandleCoreObjectsOnPinBases` runs before `HandleFreeNetLabels`, so labels joined
        /// to a pin's connection there can already count a connection when free labels are checked.
        /// Only the first four passes and parts of `ProcessBlankets` apply `connectPredicate`; the
        /// pin and free-label passes look at every non-deleted change.
        /// </summary>
        public void CreateConnections(Func<Layer2Id, bool> connectPredicate, CommandExecutor executor, SchematicData schematic)
        {
            ProcessParts(executor, connectPredicate);
            ProcessConnections(executor, connectPredicate);
            ProcessNetLabels(executor, connectPredicate);
            ProcessDirectiveObjects(executor, connectPredicate);
            HandleCoreObjectsOnPinBases(executor);
            HandleFreeNetLabels(executor);
            ProcessBlankets(executor, connectPredicate, schematic);
        }

        /// <summary>
        /// A label with no connection gets a new empty connection (bus or net, by its signals). The
        /// label and any directive objects at its location are connected to it, and its points are
        /// registered. A label with more than one connection loses every empty connection that has
        /// no pins. Example: a label on a real `Net` and on a pinless `NetEmpty` keeps only the
        /// `Net`.
        /// </summary>
        private void HandleFreeNetLabels(CommandExecutor executor)
        {
            // The change list is materialized before the loop, so the sequence is fixed before any
            // command inside it runs.
            foreach (ChangeModel<NetLabel> netLabelChange in executor.GetChanges<NetLabel>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted).ToList())
            {
                NetLabel netLabel = netLabelChange.NewObject;
                int connectionsCount = netLabel.GetConnectionsIds().Count;
                if (connectionsCount == 0)
                {
                    Connection connection = CreateEmptyConnection(netLabel);
                    executor.ExecuteCommand(CommandsFactory.Instance.GetAddCommand<Connection>(connection));
                    executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<NetLabel, Connection>(netLabel.Id, connection.Id));
                    CollectPoints(connection);
                    foreach (DirectiveObject directive in surface.GetObjects<DirectiveObject>(netLabel.Location, executor.GetDataProviderMethod()))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<DirectiveObject, Connection>(directive.Id, connection.Id));
                    }
                }
                else if (connectionsCount > 1)
                {
                    // The ids are copied first because delete commands run while the ids are being
                    // iterated. A lookup that is not a `Connection` yields null, which fails the
                    // `is` test and is skipped.
                    foreach (Layer2Id connectionId in netLabel.GetConnectionsIds().ToList())
                    {
                        Connection connection2 = executor.GetDataProvider().GetObjectCurrent(connectionId) as Connection;
                        if (connection2 is IConnectionEmpty && !connection2.GetConnectedPinsIds().Any())
                        {
                            executor.ExecuteCommand(CommandsFactory.Instance.GetDeleteCommand(connection2.GetType(), connectionId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Operator precedence makes each filter `IsDeleted || (IsUpdated &amp;&amp;
        /// connectPredicate(id))`. Deleted objects are always removed; updated ones only when the
        /// predicate accepts them. This matches the `Process*` passes, which re-register new
        /// positions for accepted objects only, so a rejected update keeps its old entries. Added
        /// objects have no old entries and are not touched. Call this before `CreateConnections` so
        /// stale positions are not found there.
        /// </summary>
        public void DropPoints(CommandExecutor executor, Func<Layer2Id, bool> connectPredicate)
        {
            foreach (ChangeModel<Connection> connectionChange in executor.GetChanges<Connection>((ChangeModel<SchematicObject> chg) => chg.IsDeleted || chg.IsUpdated && connectPredicate(chg.Id)))
            {
                RemovePoints(connectionChange.OrgObject);
            }
            foreach (ChangeModel<PartBase> partChange in executor.GetChanges<PartBase>((ChangeModel<SchematicObject> chg) => chg.IsDeleted || chg.IsUpdated && connectPredicate(chg.Id)))
            {
                RemovePoints(partChange.OrgObject);
            }
            foreach (ChangeModel<NetLabel> netLabelChange in executor.GetChanges<NetLabel>((ChangeModel<SchematicObject> chg) => chg.IsDeleted || chg.IsUpdated && connectPredicate(chg.Id)))
            {
                RemovePoints(netLabelChange.OrgObject);
            }
            foreach (ChangeModel<DirectiveObject> directiveObjectChange in executor.GetChanges<DirectiveObject>((ChangeModel<SchematicObject> chg) => chg.IsDeleted || chg.IsUpdated && connectPredicate(chg.Id)))
            {
                RemovePoints(directiveObjectChange.OrgObject);
            }
        }

        /// <summary>
        /// Works in three passes. First, every changed connection that is not newly added is
        /// unlinked, and each connection of the link it belonged to is unlinked too and remembered.
        /// Second, every non-deleted changed connection is relinked, and any bus-net commands are
        /// executed. Third, remembered partners that did not change are relinked from the schematic
        /// without commands. Example: updated A was linked with unchanged B and C. All three are
        /// unlinked; A is relinked in the second pass, and B and C in the third.
        /// </summary>
        public void LinkConnections(CommandExecutor executor, SchematicData schematic)
        {
            ConnectionLinker linker = schematic.GetConnectionLinker();
            HashSet<Layer2Id> linkedConnectionsIds = new HashSet<Layer2Id>();
            List<ChangeModel<Connection>> connectionChanges = executor.GetChanges<Connection>().ToList();
            foreach (ChangeModel<Connection> connectionChange in connectionChanges)
            {
                if (!connectionChange.IsAdded)
                {
                    ConnectionLink linkToDelete = linker.Unlink(connectionChange.Id);
                    if (linkToDelete != null)
                    {
                        // The ids are copied before `Unlink` is called on each, since unlinking
                        // may alter the link being read.
                        Layer2Id[] array = linkToDelete.GetConnectionsIds().ToArray();
                        foreach (Layer2Id id in array)
                        {
                            linkedConnectionsIds.Add(id);
                            linker.Unlink(id);
                        }
                    }
                }
            }

            var dataProvider = executor.GetDataProviderMethod();
            foreach (ChangeModel<Connection> connectionChange2 in connectionChanges)
            {
                // Removing every changed id here, deleted ones included, leaves only unchanged
                // partners for the final loop. This keeps a deleted connection from being relinked
                // there.
                linkedConnectionsIds.Remove(connectionChange2.Id);
                if (!connectionChange2.IsDeleted)
                {
                    List<Command> cmds = new List<Command>();
                    LinkAddedOrUpdatedConnection(connectionChange2.NewObject, dataProvider, linker, cmds);
                    // Bus-net commands are gathered during the surface queries and executed only
                    // after linking this connection finishes.
                    cmds.ForEach(new Action<Command>(executor.ExecuteCommand));
                }
            }
            // No command list is passed here, so these partners are only relinked and never get
            // new bus entries.
            foreach (Layer2Id linkedConnectionsId in linkedConnectionsIds)
            {
                LinkAddedOrUpdatedConnection(schematic.GetObject<Connection>(linkedConnectionsId), dataProvider, linker);
            }
        }

        /// <summary>
        /// Links `newConnection` with every same-type connection it touches, at the touching point
        /// and with `ProximityDelta`. Where the types differ and `cmds` is given, it asks
        /// `TryConnectBusNet` for a bus entry instead. Three contacts are checked: connections
        /// registered at its junctions, sections passing through its junctions, and points lying on
        /// its own segments. Null input returns at once, as can happen for a partner id the
        /// schematic no longer resolves.
        /// </summary>
        private void LinkAddedOrUpdatedConnection(Connection newConnection, Func<Layer2Id, CoreObject> dataProvider, ConnectionLinker linker, List<Command> cmds = null)
        {
            if (newConnection == null)
            {
                return;
            }
            foreach (Junction item in newConnection.GetUniqueJunctions())
            {
                // Finds connections that have a registered junction at this junction's location.
                var connectionsAtJunction = surface.GetObjects<Connection>(item.Location, dataProvider);
                foreach (Connection connectionAtJunction in connectionsAtJunction)
                {
                    if (connectionAtJunction.GetConnectionType() == newConnection.GetConnectionType())
                    {
                        linker.Link(connectionAtJunction.Id, connectionAtJunction.GetConnectionType(), newConnection.Id, newConnection.GetConnectionType(), item.Location, ProximityDelta);
                    }
                    else if (cmds != null)
                    {
                        TryConnectBusNet(connectionAtJunction, newConnection, item.Location, cmds, dataProvider);
                    }
                }
                // Endpoints are included here, so a section that merely starts or ends at the
                // junction also counts.
                foreach (Connection connection in surface.GetSections<Connection>(item.Location, dataProvider, ignoreEndpoints: false))
                {
                    if (connection.GetConnectionType() == newConnection.GetConnectionType())
                    {
                        linker.Link(connection.Id, connection.GetConnectionType(), newConnection.Id, newConnection.GetConnectionType(), item.Location, ProximityDelta);
                    }
                    else if (cmds != null && newConnection.GetConnectionType() == ConnectionType.eNet)
                    {
                        TryConnectBusNet(newConnection, connection, item.Location, cmds, dataProvider);
                    }
                }
            }
            foreach (Segment segment in newConnection.GetSegments())
            {
                // Yields each connection found along the segment together with the point where it
                // was found. That point becomes the link or bus-entry location.
                IEnumerable<Tuple<Connection, Point>> connectionsOnSections = surface.GetObjectsWithLocation<Connection>(segment, dataProvider, true);
                foreach (Tuple<Connection, Point> item2 in connectionsOnSections)
                {
                    if (item2.Item1.GetConnectionType() == newConnection.GetConnectionType())
                    {
                        linker.Link(item2.Item1.Id, item2.Item1.GetConnectionType(), newConnection.Id, newConnection.GetConnectionType(), item2.Item2, ProximityDelta);
                    }
                    else if (cmds != null && newConnection.GetConnectionType() == ConnectionType.eBus)
                    {
                        TryConnectBusNet(item2.Item1, newConnection, item2.Item2, cmds, dataProvider);
                    }
                }
            }
        }

        /// <summary>
        /// Argument order is normalized so the rest sees (net, bus). Nothing happens unless the net
        /// is non-empty and the other connection is a `Bus`; any other type pair, or an empty net,
        /// adds no commands. Commands are only appended to `commands`; the caller executes them.
        /// </summary>
        private void TryConnectBusNet(Connection connection, Connection newConnection, Point location, List<Command> commands, Func<Layer2Id, CoreObject> dataProvider)
        {
            if (connection is Bus && newConnection is Net)
            {
                TryConnectBusNet(newConnection, connection, location, commands, dataProvider);
                return;
            }
            if (connection is Net net && !net.IsEmpty() && newConnection is Bus bus)
            {
                // Check whether there is already a bus-net connection exist.
                if (bus.GetBusEntryEndpointsIds().Any(delegate (Layer2Id id)
                {
                    BusEntryEndpoint busEntryEndpoint4 = dataProvider(id) as BusEntryEndpoint;
                    BusEntryEndpoint busEntryEndpoint6 = busEntryEndpoint4;
                    if (busEntryEndpoint4 == null)
                    {
                        return false;
                    }
                    return busEntryEndpoint6.OwnerObject.AutoGenerated && busEntryEndpoint6.OwnerObject.HasConnection(net.Id) && SchematicUtils.AreConnected(busEntryEndpoint6.OwnerObject.Location, location, ProximityDelta);
                }))
                {
                    return;
                }

                // The entry's id is mixed from the net id, bus id and location instead of coming
                // from `idGenerator`. The two endpoint ids are chained from it with `NextGuid`:
                // the first from the mixed id, the second from the first endpoint's id.
                Layer2Id mixedGuid = SchematicUtils.MixedGuid(net.Id, bus.Id, location);
                BusEntryEndpoint endpoint = new BusEntryEndpoint(SchematicUtils.NextGuid(mixedGuid))
                {
                    Location = location
                };
                BusEntryEndpoint endpoint2 = new BusEntryEndpoint(SchematicUtils.NextGuid(endpoint.Id))
                {
                    Location = location
                };
                BusEntry busEntry = new BusEntry(mixedGuid, endpoint, endpoint2)
                {
                    Location = location,
                    AutoGenerated = true
                };
                // Order matters: the entry is added before its endpoints are connected. Endpoint 1
                // joins the bus and endpoint 2 joins the net.
                commands.Add(new AddObject(busEntry));
                commands.Add(new BusEntryEndpointBusConnect(busEntry.GetEndpoint1().Id, bus.Id));
                commands.Add(new PinConnectionConnect(busEntry.GetEndpoint2().Id, net.Id));
            }
        }

        /// <summary>
        /// A `Pin` may only join a `Net`. Any other `PinBase` kind may join a connection of any
        /// type.
        /// </summary>
        private bool IsConnectionAllowed(PinBase pin, Connection connection)
        {
            if (!(pin is Pin))
            {
                return true;
            }
            return connection is Net;
        }

        /// <summary>
        /// For each accepted, non-deleted part, coincident pins of the same part are joined first.
        /// Each pin is then joined to another pin at its location, to connections with a point
        /// there, and to connections whose section passes through it. The part's pins are
        /// registered only at the end, so its own pins are never found as neighbours. For an
        /// updated part, `DropPoints` has already removed its old entries.
        /// </summary>
        private void ProcessParts(CommandExecutor executor, Func<Layer2Id, bool> connectPredicate)
        {
            var dataProviderMethod = executor.GetDataProviderMethod();
            foreach (ChangeModel<PartBase> partChange in executor.GetChanges<PartBase>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                PartBase part = partChange.NewObject;
                ProcessCoveringPins(part, executor);
                foreach (PinBase pin in part.GetPinsBase())
                {
                    foreach (PinBase neighbourPin in surface.GetObjects<PinBase>(pin.Location, dataProviderMethod))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<PinBase, PinBase>(pin.Id, neighbourPin.Id));
                        // Only the first neighbouring pin is joined. Any other pins at that spot
                        // are not connected from this pin here.
                        break;
                    }
                    foreach (Connection connection in surface.GetObjects<Connection>(pin.Location, dataProviderMethod))
                    {
                        // A bus entry never joins a bus through a bus point; that happens only
                        // through the bus-section loop at the end.
                        if (partChange.Is<BusEntry>() && connection is Bus)
                        {
                            continue;
                        }
                        if (IsConnectionAllowed(pin, connection))
                        {
                            executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<PinBase, Connection>(pin.Id, connection.Id));
                        }
                    }
                    foreach (Connection connectionOnSection in surface.GetSections<Connection>(pin.Location, dataProviderMethod, ignoreEndpoints: false))
                    {
                        // Connections that have a junction within `ProximityDelta` of the pin are
                        // left out, so a section match does not repeat a junction match. Bus
                        // entries are left out entirely.
                        if (!partChange.Is<BusEntry>() && IsConnectionAllowed(pin, connectionOnSection) && connectionOnSection.GetJunction(pin.Location, ProximityDelta) == null)
                        {
                            executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<PinBase, Connection>(pin.Id, connectionOnSection.Id));
                        }
                    }
                    // Non-bus-entry pins are finished here; only bus entries go on to the
                    // bus-section check.
                    if (!partChange.Is<BusEntry>())
                    {
                        continue;
                    }
                    // Endpoints are ignored, so a bus entry pin joins a bus only where it touches
                    // the inside of a bus segment. Its pin id is used as a `BusEntryEndpoint`.
                    foreach (Bus bus in surface.GetSections<Bus>(pin.Location, dataProviderMethod, ignoreEndpoints: true))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<BusEntryEndpoint, Bus>(pin.Id, bus.Id));
                    }
                }
                // Registered after processing, so parts later in this loop can find these pins as
                // neighbours.
                CollectPoints(partChange.NewObject);
            }
        }

        /// <summary>
        /// Pairs each pin with a net label or directive object at the same location. It starts from
        /// changed parts (bus entries excluded), then from changed labels, then from changed
        /// directives, with no predicate filter. A pair touched by two changes is handled once per
        /// side. Null results from the surface query are skipped.
        /// </summary>
        private void HandleCoreObjectsOnPinBases(CommandExecutor executor)
        {
            var dataProviderMethod = executor.GetDataProviderMethod();
            foreach (ChangeModel<PartBase> partChange in executor.GetChanges<PartBase>((ChangeModel<SchematicObject> change) => !change.IsDeleted))
            {
                PartBase newPart = partChange.NewObject;
                if (newPart is BusEntry)
                {
                    continue;
                }
                foreach (PinBase pinBase in newPart.GetPinsBase())
                {
                    foreach (SchematicObject obj in surface.GetObjects<SchematicObject>(pinBase.Location, dataProviderMethod))
                    {
                        if (obj == null)
                        {
                            continue;
                        }
                        if (obj is NetLabel netLabel)
                        {
                            HandleCoreObjectOnPinBase(executor, pinBase, netLabel, netLabel.GetConnectionsIds().Count);
                        }
                        else if (obj is DirectiveObject directiveObject)
                        {
                            HandleCoreObjectOnPinBase(executor, pinBase, directiveObject, directiveObject.GetConnectionsIds().Count);
                        }
                    }
                }
            }
            foreach (ChangeModel<NetLabel> netLabelChange in executor.GetChanges<NetLabel>((ChangeModel<SchematicObject> change) => !change.IsDeleted))
            {
                NetLabel coreObject = netLabelChange.NewObject;
                foreach (PinBase pinBase in surface.GetObjects<PinBase>(coreObject.Location, dataProviderMethod))
                {
                    HandleCoreObjectOnPinBase(executor, pinBase, coreObject, coreObject.GetConnectionsIds().Count);
                }
            }
            foreach (ChangeModel<DirectiveObject> directiveObjectChange in executor.GetChanges<DirectiveObject>((ChangeModel<SchematicObject> change) => !change.IsDeleted))
            {
                DirectiveObject directiveObject = directiveObjectChange.NewObject;
                foreach (PinBase pinBase in surface.GetObjects<PinBase>(directiveObject.Location, dataProviderMethod))
                {
                    HandleCoreObjectOnPinBase(executor, pinBase, directiveObject, directiveObject.GetConnectionsIds().Count);
                }
            }
        }

        /// <summary>
        /// If neither the pin nor the object has a connection, a new empty connection is built from
        /// the pin. It is added, joined to both, and registered so later queries find it.
        /// Otherwise, if the pin's connection resolves to an empty-connection type, the object is
        /// joined to it. A pin on a non-empty connection leaves the object alone.
        /// </summary>
        private void HandleCoreObjectOnPinBase<T>(CommandExecutor executor, PinBase pinBase, T coreObject, int coreObjectConnectionsIdsCount) where T : CoreObject
        {
            Connection connection;
            if (!pinBase.HasConnection() && coreObjectConnectionsIdsCount == 0)
            {
                connection = CreateEmptyConnection(pinBase);
                executor.ExecuteCommand(CommandsFactory.Instance.GetAddCommand<Connection>(connection));
                executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand(pinBase.GetType(), pinBase.Id, connection.GetType(), connection.Id));
                executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand(coreObject.GetType(), coreObject.Id, connection.GetType(), connection.Id));
                CollectPoints(connection);
            }
            else if (executor.GetDataProviderMethod()(pinBase.GetConnectionId()) is IConnectionEmpty connectionEmpty)
            {
                // The pin's connection id is used directly, since `connectionEmpty` is already
                // known to be that object.
                executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand(coreObject.GetType(), coreObject.Id, connectionEmpty.GetType(), pinBase.GetConnectionId()));
            }
        }

        /// <summary>
        /// Builds a `BusEmpty` if the label's signals form a bus label, otherwise a `NetEmpty`,
        /// anchored at the label's location. The first fresh id is the connection's; the second is
        /// passed as the constructor's last argument.
        /// </summary>
        private Connection CreateEmptyConnection(NetLabel label)
        {
            Layer2Id newConnectionId = idGenerator.NewId();
            Layer2Id newConnectionEmptyId = idGenerator.NewId();
            if (label.Signals.Value.IsBusSignalsLabel())
            {
                return new BusEmpty(newConnectionId, label.Location, newConnectionEmptyId);
            }
            return new NetEmpty(newConnectionId, label.Location, newConnectionEmptyId);
        }

        private Connection CreateEmptyConnection(PinBase pin)
        {
            Layer2Id newConnectionId = idGenerator.NewId();
            Layer2Id newConnectionEmptyId = idGenerator.NewId();
            // The checks run in priority order: bus signals, then a defined harness type, then
            // plain net. Example: a pin with bus signals and a harness type yields `BusEmpty`.
            if (pin.Signals.Value.IsBusSignalsLabel())
            {
                return new BusEmpty(newConnectionId, pin.Location, newConnectionEmptyId);
            }
            if (HarnessTypeUtils.HasDefinedHarnessType(pin))
            {
                return new SignalHarnessEmpty(newConnectionId, pin.Location, newConnectionEmptyId);
            }
            return new NetEmpty(newConnectionId, pin.Location, newConnectionEmptyId);
        }

        /// <summary>
        /// Joins pins of one part that share a location, by exact `Point` equality with no
        /// tolerance. Each pin is joined to the last pin seen at its spot and then takes that slot.
        /// Example: pins P1, P2, P3 at one point give P2–P1 and P3–P2.
        /// </summary>
        private void ProcessCoveringPins(PartBase part, CommandExecutor executor)
        {
            Dictionary<Point, PinBase> locationToPin = new Dictionary<Point, PinBase>();
            foreach (PinBase pinBase in part.GetPinsBase())
            {
                if (locationToPin.TryGetValue(pinBase.Location, out var firstPinAtLocation))
                {
                    executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<PinBase, PinBase>(pinBase.Id, firstPinAtLocation.Id));
                }

                locationToPin[pinBase.Location] = pinBase;
            }
        }

        /// <summary>
        /// Only accepted, non-deleted connections are processed; each is registered only after its
        /// own processing.
        /// </summary>
        private void ProcessConnections(CommandExecutor executor, Func<Layer2Id, bool> connectPredicate)
        {
            foreach (ChangeModel<Connection> connectionChange in executor.GetChanges<Connection>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                Connection connection = connectionChange.NewObject;
                var dataProvider = executor.GetDataProviderMethod();
                this.ProcessConnection(executor, connection, dataProvider);
                this.CollectPoints(connectionChange.NewObject);
            }
        }

        /// <summary>
        /// Pin connect commands are queued and executed after all segments are scanned. As a
        /// result, label and directive connections along the segments are made before any pin
        /// connection for this connection. A pin found both at a junction and on a segment is
        /// queued twice.
        /// </summary>
        private void ProcessConnection(CommandExecutor executor, Connection connection, Func<Layer2Id, CoreObject> dataProvider)
        {
            List<Command> junctionCommands = new List<Command>();
            
            foreach (Junction junction in connection.GetUniqueJunctions())
            {
                IEnumerable<PinBase> pinsOnJunction = surface.GetObjects<PinBase>(junction.Location, dataProvider);
                foreach (PinBase pinOnJunction in pinsOnJunction)
                {
                    // A bus never takes a bus entry endpoint at its junctions. A net can, because
                    // a non-`Pin` `PinBase` is allowed on any connection.
                    if (connection.GetConnectionType() == ConnectionType.eBus && pinOnJunction is BusEntryEndpoint)
                    {
                        continue;
                    }
                    if (IsConnectionAllowed(pinOnJunction, connection))
                    {
                        junctionCommands.Add(CommandsFactory.Instance.GetConnectCommand<PinBase, Connection>(pinOnJunction.Id, connection.Id));
                    }
                }
            }

            foreach (Segment segment in connection.GetSegments())
            {
                // Endpoints are included, so pins at segment ends are also found here.
                IEnumerable<PinBase> pinsOnSection = surface.GetObjects<PinBase>(segment, dataProvider, ignoreEndpoints: false);
                foreach (PinBase pinOnSection in pinsOnSection)
                {
                    // Bus entry endpoints are skipped on every connection type here. For buses,
                    // they are picked up by the interior-only query below.
                    if (pinOnSection is BusEntryEndpoint)
                    {
                        continue;
                    }
                    if (IsConnectionAllowed(pinOnSection, connection))
                    {
                        junctionCommands.Add(CommandsFactory.Instance.GetConnectCommand<PinBase, Connection>(pinOnSection.Id, connection.Id));
                    }
                }
                if (connection.GetConnectionType() == ConnectionType.eBus)
                {
                    foreach (BusEntryEndpoint endpoint in surface.GetObjects<BusEntryEndpoint>(segment, dataProvider, ignoreEndpoints: true))
                    {
                        junctionCommands.Add(CommandsFactory.Instance.GetConnectCommand<BusEntryEndpoint, Bus>(endpoint.Id, connection.Id));
                    }
                }
                // Labels and directives join only where they touch the inside of a segment, not
                // its endpoints, and are connected at once rather than queued.
                foreach (NetLabel netLabel in surface.GetObjects<NetLabel>(segment, dataProvider, ignoreEndpoints: true))
                {
                    executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<NetLabel, Connection>(netLabel.Id, connection.Id));
                }
                foreach (DirectiveObject directive in surface.GetObjects<DirectiveObject>(segment, dataProvider, ignoreEndpoints: true))
                {
                    executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<DirectiveObject, Connection>(directive.Id, connection.Id));
                }
            }
            foreach (Command junctionCommand in junctionCommands)
            {
                executor.ExecuteCommand(junctionCommand);
            }
        }

        /// <summary>
        /// Connects each accepted, non-deleted label to connections whose sections pass through its
        /// location, excluding section endpoints. The label is then registered so later passes can
        /// find it.
        /// </summary>
        private void ProcessNetLabels(CommandExecutor executor, Func<Layer2Id, bool> connectPredicate)
        {
            foreach (ChangeModel<NetLabel> netLabelChange in executor.GetChanges<NetLabel>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                NetLabel netLabel = netLabelChange.NewObject;
                var dataProvider = executor.GetDataProviderMethod();
                IEnumerable<Connection> connectionsOnSections = surface.GetSections<Connection>(netLabel.Location, dataProvider, ignoreEndpoints: true);
                foreach (Connection connection in connectionsOnSections)
                {
                    executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<NetLabel, Connection>(netLabel.Id, connection.Id));
                }
                surface.AddPoint(netLabelChange.NewObject.Location, netLabelChange.Id);
            }
        }

        private void ProcessDirectiveObjects(CommandExecutor executor, Func<Layer2Id, bool> connectPredicate)
        {
            foreach (ChangeModel<DirectiveObject> directiveObjectChange in executor.GetChanges<DirectiveObject>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                DirectiveObject directiveObject = directiveObjectChange.NewObject;
                // Same rule as for net labels: only segment interiors count, and the object is
                // registered afterwards.
                IEnumerable<Connection> connectionsIds = surface.GetSections<Connection>(directiveObject.Location, executor.GetDataProviderMethod(), ignoreEndpoints: true);
                foreach (Connection connection in connectionsIds)
                {
                    executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<DirectiveObject, Connection>(directiveObject.Id, connection.Id));
                }
                surface.AddPoint(directiveObjectChange.NewObject.Location, directiveObjectChange.Id);
            }
        }

        /// <summary>
        /// Builds the blanket list once from changes and schematic. Non-deleted changed
        /// connections, without the predicate, are joined to each blanket they belong to, or
        /// disconnected if they no longer belong but still list it. Accepted directive and sheet
        /// symbol changes are joined to blankets that cover them. Each accepted new or updated
        /// blanket then scans every directive, connection and sheet symbol in the schematic. Only
        /// connections are disconnected here.
        /// </summary>
        private void ProcessBlankets(CommandExecutor executor, Func<Layer2Id, bool> connectPredicate, SchematicData schematic)
        {
            // `ToList` runs the lazy `GetAllBlankets` once, before any command executes, so later
            // commands cannot change which blankets are seen.
            List<Blanket> blankets = GetAllBlankets(executor, schematic).ToList();
            if (blankets.Count == 0)
            {
                return;
            }
            var dataProvider = executor.GetDataProviderMethod();
            foreach (ChangeModel<Connection> connectionChange in executor.GetChanges<Connection>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted))
            {
                Connection connection = connectionChange.NewObject;
                foreach (Blanket blanket in blankets)
                {
                    if (ConnectionUtils.IsConnectionPartOfBlanket(connection, blanket, dataProvider))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<Blanket, Connection>(blanket.Id, connection.Id));
                    }
                    else if (connection.GetBlanketsIds().Contains(blanket.Id))
                    {
                        // Only the blanket and connection ids are given; the other two arguments
                        // are `Layer2Id.Empty`.
                        executor.ExecuteCommand(CommandsFactory.Instance.GetBlanketDisconnectCommand(blanket.Id, Layer2Id.Empty, connection.Id, Layer2Id.Empty));
                    }
                }
            }
            foreach (ChangeModel<DirectiveObject> directiveChange in executor.GetChanges<DirectiveObject>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                DirectiveObject newDirective = directiveChange.NewObject;
                foreach (Blanket blanket2 in blankets)
                {
                    // Directives are matched by their single location lying on a blanket section
                    // within `ProximityDelta`.
                    if (blanket2.DoesPointLieOnBlanketSection(newDirective.Location, ProximityDelta))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<Blanket, DirectiveObject>(blanket2.Id, newDirective.Id));
                    }
                }
            }
            foreach (ChangeModel<SheetSymbol> sheetSymbolChange in executor.GetChanges<SheetSymbol>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                SheetSymbol newSheetSymbol = sheetSymbolChange.NewObject;
                foreach (Blanket blanket3 in blankets)
                {
                    if (PartUtils.IsPartBasePartOfBlanket(newSheetSymbol, blanket3))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<Blanket, SheetSymbol>(blanket3.Id, newSheetSymbol.Id));
                    }
                }
            }
            // These scans read objects from `schematic`, not from the executor's changes.
            foreach (ChangeModel<Blanket> blanketChange in executor.GetChanges<Blanket>((ChangeModel<SchematicObject> chg) => !chg.IsDeleted && connectPredicate(chg.Id)))
            {
                Blanket newBlanket = blanketChange.NewObject;
                foreach (DirectiveObject directive in schematic.GetCoreObjectsByType<DirectiveObject>())
                {
                    if (newBlanket.DoesPointLieOnBlanketSection(directive.Location, ProximityDelta))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<Blanket, DirectiveObject>(newBlanket.Id, directive.Id));
                    }
                }
                foreach (Connection connection2 in schematic.GetCoreObjectsByType<Connection>())
                {
                    if (ConnectionUtils.IsConnectionPartOfBlanket(connection2, newBlanket, dataProvider))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<Blanket, Connection>(newBlanket.Id, connection2.Id));
                    }
                }
                foreach (SheetSymbol sheetSymbol in schematic.GetCoreObjectsByType<SheetSymbol>())
                {
                    if (PartUtils.IsPartBasePartOfBlanket(sheetSymbol, newBlanket))
                    {
                        executor.ExecuteCommand(CommandsFactory.Instance.GetConnectCommand<Blanket, SheetSymbol>(newBlanket.Id, sheetSymbol.Id));
                    }
                }
            }
        }

        /// <summary>
        /// Yields non-deleted blankets from the changes, then schematic blankets whose ids did not
        /// appear among the changes. A blanket deleted in this edit is therefore not yielded by
        /// either loop.
        /// </summary>
        private IEnumerable<Blanket> GetAllBlankets(CommandExecutor executor, SchematicData schematic)
        {
            var collected = new HashSet<Layer2Id>();
            
            foreach (Blanket blanket in GetAllObjectsFromExecutor<Blanket>(executor, collected))
            {
                yield return blanket;
            }

            // This filter relies on `collected` having been filled completely by the first loop,
            // which holds because the iterator runs both loops in sequence.
            foreach (Blanket blanket2 in schematic.GetBlankets())
            {
                if (!collected.Contains(blanket2.Id))
                {
                    yield return blanket2;
                }
            }
        }

        /// <summary>
        /// Same merge as `GetAllBlankets`, for any `SchematicObject` type: changed objects win over
        /// schematic objects with the same id, and deleted ones are dropped.
        /// </summary>
        private IEnumerable<T> GetAllObjects<T>(CommandExecutor executor, SchematicData schematic) where T : SchematicObject
        {
            var collected = new HashSet<Layer2Id>();

            foreach (T blanket in GetAllObjectsFromExecutor<T>(executor, collected))
            {
                yield return blanket;
            }

            foreach (var obj in schematic.GetCoreObjectsByType<T>())
            {
                if (!collected.Contains(obj.Id))
                {
                    yield return obj;
                }
            }
        }

        /// <summary>
        /// Records the id of every change of `T`, deleted ones included, into `collected` as
        /// enumeration proceeds, and yields only the new objects of non-deleted changes.
        /// `collected` is complete only after this sequence has been fully enumerated.
        /// </summary>
        private IEnumerable<T> GetAllObjectsFromExecutor<T>(CommandExecutor executor, HashSet<Layer2Id> collected) where T : SchematicObject
        {
            foreach (ChangeModel<T> chg in executor.GetChanges<T>((ChangeModel<SchematicObject> x) => true))
            {
                collected.Add(chg.Id);
                if (!chg.IsDeleted)
                {
                    yield return chg.NewObject;
                }
            }
        }

        public void SetDisplaySystem(Rt_Schematic.TUnitSystem displaySystem)
        {
            // Requires `surface` to exist. The constructor ensures this by calling `SetSheetSize`
            // first.
            ProximityDelta = SchematicUtils.GetConnectivityTolerance(displaySystem);
            surface.SetProximityDelta(ProximityDelta);
        }

        public void SetSheetSize(int sheetSizeX, int sheetSizeY, Rt_Schematic.TUnitSystem displaySystem, Box2 dataBox)
        {
            // Each axis uses the sheet size if it covers the data box's maximum; otherwise it uses
            // twice that maximum. Example: sheet X 1000 with data max X 1500 gives 3000; sheet X
            // 2000 with data max X 1500 gives 2000. Only `Max` is considered.
            int x = (sheetSizeX >= dataBox.Max.X) ? sheetSizeX : (dataBox.Max.X * 2);
            int y = (sheetSizeY >= dataBox.Max.Y) ? sheetSizeY : (dataBox.Max.Y * 2);
            // The new index is empty, so earlier registrations are lost until `Init` or
            // `CollectPoints` runs again.
            surface = new SurfaceObjectsFast(x, y);
            // Reapplies the tolerance, since the fresh index does not carry the previous value.
            SetDisplaySystem(displaySystem);
        }

        /// <summary>
        /// Dispatches each object to the matching registration. Connections and parts go through
        /// their private overloads; labels and directives are registered at their location under
        /// their own id. Nulls and objects of any other type are not registered.
        /// </summary>
        public void CollectPoints(IEnumerable<SchematicObject> schematicObjects)
        {
            foreach (SchematicObject schematicObject in schematicObjects)
            {
                if (schematicObject == null)
                {
                    continue;
                }
                if (schematicObject is Connection connection)
                {
                    CollectPoints(connection);
                }
                else if (schematicObject is PartBase part)
                {
                    CollectPoints(part);
                }
                else if (schematicObject is NetLabel netLabelObject)
                {
                    surface.AddPoint(netLabelObject.Location, netLabelObject.Id);
                }
                else if (schematicObject is DirectiveObject directiveObject)
                {
                    surface.AddPoint(directiveObject.Location, directiveObject.Id);
                }
            }
        }

        public void Init(IEnumerable<SchematicObject> schematicObjects)
        {
            // Clearing first means repeated calls rebuild the index rather than adding duplicate
            // entries.
            surface.Clear();
            CollectPoints(schematicObjects);
        }

        /// <summary>
        /// Returns true as soon as any net, bus or signal-harness connection has a segment on which
        /// the index finds a connection of the same kind, queried with the flag set to true. Other
        /// connection types are skipped. Example: two nets whose registered points meet along a
        /// segment make this return true. The index must be filled first; on an empty index the
        /// result is false.
        /// </summary>
        public bool IsSchematicOfOldKind(SchematicData schematic)
        {
            var getter = new Func<Layer2Id, CoreObject>(schematic.GetCoreObject);
            foreach (Connection schematicConnection in schematic.GetCoreObjectsByType<Connection>())
            {
                switch (schematicConnection.GetConnectionType())
                {
                    case ConnectionType.eNet:
                        // `continue` moves to the next connection when nothing is found; `break`
                        // leaves the switch to reach `return true`.
                        if (!schematicConnection.GetSegments().Any((seg) => surface.GetObjects<Net>(seg, getter, true).FirstOrDefault() != null))
                        {
                            continue;
                        }
                        break;
                    case ConnectionType.eBus:
                        if (!schematicConnection.GetSegments().Any((Segment seg) => (surface.GetObjects<Bus>(seg, getter, true).FirstOrDefault()) != null))
                        {
                            continue;
                        }
                        break;
                    case ConnectionType.eSignalHarness:
                        if (!schematicConnection.GetSegments().Any((Segment seg) => surface.GetObjects<SignalHarness>(seg, getter, true).FirstOrDefault() != null))
                        {
                            continue;
                        }
                        break;
                    default:
                        continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exposes the index's point query, resolving ids with the caller's `dataProvider`.
        /// </summary>
        public IEnumerable<T> GetObjects<T>(Point location, Func<Layer2Id, CoreObject> dataProvider) where T : CoreObject
        {
            return surface.GetObjects<T>(location, dataProvider);
        }
    }
}
