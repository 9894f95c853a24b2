/*
 * Applies move, rotate, mirror, grid-align, forwarding and pin-update edits to a selected set of
 * schematic objects and keeps their connections consistent. SetObjects maps the selection to
 * internal ids and widens it with attached power objects, ports, cross-sheet connectors and
 * directives. Each edit builds one command per id and runs it on the shared ChangeHandler. It then
 * moves connections whose pins were all modified, and collects the remaining pins for a disconnect
 * hook. StoreChanges or RevertChanges ends the edit session. Both pass the changes to the data
 * model updater and then cancel the handler. StoreChanges also records the action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Commands;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Debug.Recorder;
using Melnotro.Sch.Core.Design;
using RT_SchDataModel;
using SCHInterfaces;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Interfaces;

namespace Melnotro.Sch.Core.Editor
{
    public abstract class SchCommandManager : BaseCommandManager
    {
        /// <summary>
        /// Tells the connectivity hooks which edit triggered them; this class only passes the value
        /// along.
        /// </summary>
        protected enum EditorActionType
        {
            Move,
            Rotate,
            Mirror,
            AlignToGrid,
            ForwardChanges,
            UpdatePinsAndReroute
        }

        /// <summary>
        /// One handler serves the whole session. Every command runs against it, and the change
        /// queries on it drive the connectivity pass.
        /// </summary>
        protected ModelEditHandler ChangeHandler { get; }

        private readonly SchematicBuilder schematicBuilder;
        private readonly SchDataModelUpdater dataModelUpdater;
        private readonly ActionMultipleState actionMultipleState = new ActionMultipleState();
        /// <summary>
        /// When false, StoreChanges skips StoreL2Changes.
        /// </summary>
        private readonly bool modifyConnectivityState;

        /// <summary>
        /// Set only by SetObjects. Every edit method iterates or joins it, so SetObjects must run
        /// before any of them.
        /// </summary>
        private HashSet<Layer2Id> dataObjectIds;
        /// <summary>
        /// Holds the first recorded action since the last store. Only Move, Rotate and AlignToGrid
        /// touch it. Rotate and AlignToGrid create it only when it is null, and Move forwards each
        /// offset to it. StoreChanges records it and resets it to null.
        /// </summary>
        private ActionState recordState;

        protected SchCommandManager(SchematicBuilder schematicBuilder, SchDataModelUpdater dataModelUpdater, bool modifyConnectivityState)
        {
            this.schematicBuilder = schematicBuilder;
            this.dataModelUpdater = dataModelUpdater;
            this.modifyConnectivityState = modifyConnectivityState;

            // Data and id generator both come from the builder's current schematic data, and no
            // auto-connect callback is supplied.
            ChangeHandler = new ModelEditHandler(schematicBuilder.GetSchematicData(), schematicBuilder.GetSchematicData().IdGenerator, null);
        }

        public override void SetObjects(IReadOnlyList<ISchDataObject> dataObjects)
        {
            base.SetObjects(dataObjects);

            var ids = GetObjects()
                .Select(obj => Model.ConsistencyStrategy.UniqueIdConsistencyStrategy.MapId(schematicBuilder.IdGenerator, obj))
                .ToList();
            // Replaces any earlier selection.
            dataObjectIds = PreProcessMovedObjects(ids);
        }

        private string StringifyObjectIds()
        {
            return String.Join(",", dataObjectIds);
        }

        public override void Move(int dx, int dy)
        {
            string ids = StringifyObjectIds();
            Logger.Info("Command Move {0} ({1}, {2})", ids, dx, dy);

            // The record is updated only after all commands have run, so a command that throws
            // leaves recordState as it was.
            Execute(id => CommandsFactory.Instance.GetMoveCommand<CoreObject>(id, dx, dy), EditorActionType.Move);
            
            (recordState ?? (recordState = new ActionState("MOVE", ids))).Move(dx, dy);
        }

        public override void Rotate(rt_basic.TLocation center, Rt_Schematic.TRotationBy90 rotation)
        {
            Point point = center.ToPoint();
            string ids = StringifyObjectIds();
            Logger.Info("Command Rotate {0} ({1},{2}), {3}", ids, center.X, center.Y, rotation);

            Execute(id => new RotateObject(id, point, rotation), EditorActionType.Rotate);

            // Only the first recording edit after a store creates a record. A rotate that follows
            // a move in the same session therefore leaves the move record in place and is not
            // recorded separately.
            if (recordState == null)
            {
                recordState = new ActionStateRotation("ROTATE", ids, point, rotation);
            }
        }

        public override void Mirror(rt_basic.TLocation axis)
        {
            Logger.Info("Command Mirror {0} ({1},{2})", StringifyObjectIds(), axis.X, axis.Y);

            // Mirror changes the model but creates no action record.
            Execute(id => new MirrorObject(id, axis.ToPoint()), EditorActionType.Mirror);
        }

        public override void AlignToGrid()
        {
            string ids = StringifyObjectIds();
            Logger.Info("Command AlignToGrid {0}", ids);

            SchematicData sch = schematicBuilder.GetSchematicData();
            // With snapping off, the call has already logged but changes and records nothing.
            if (!sch.SnapGridOn)
            {
                return;
            }
            // The grid size is read once here and captured by the lambda for every id.
            Execute(id => CommandsFactory.Instance.GetAlignCommand<SchematicObject>(id, sch.SnapGridSize), EditorActionType.AlignToGrid);
            
            if (recordState == null)
            {
                recordState = new ActionState("ALIGNGRID", ids);
            }
        }

        public override void ForwardChanges(IGraphicalObject argObject)
        {
            Logger.Info("Command Forward changes {0}", StringifyObjectIds());

            // Like Mirror, this edit creates no action record.
            Execute(id => new ForwardSchDataToEntryContainer(id, argObject), EditorActionType.ForwardChanges);
        }

        public override void UpdatePinsAndReroute()
        {
            Logger.Info("Command Update Pins And Reroute {0}", StringifyObjectIds());

            Execute(id => new UpdatePinsForReroute(id), EditorActionType.UpdatePinsAndReroute);
        }

        /// <summary>
        /// Returns the selection plus objects that must follow it. The loop walks only the original
        /// ids, so ids added here are not expanded again. For example, a selected single-pin
        /// connection whose pin belongs to a Port adds that port, but the port's own connections
        /// are not scanned for NetEmpty directives.
        /// </summary>
        private HashSet<Layer2Id> PreProcessMovedObjects(IEnumerable<Layer2Id> ids)
        {
            var dataObjInternalIds = new HashSet<Layer2Id>(ids);
            var sch = schematicBuilder.GetSchematicData();
            foreach (var id in ids)
            {
                var obj = sch.GetObject(id);
                if (obj is Connection conn && conn.GetConnectedPinsIds().Count() == 1)
                {
                    // Через коннекшен, у которого только один пин, может быть подключен к другому пину или портам
                    foreach (var pin in conn.GetConnectedPins(sch.GetCoreObject))
                    {
                        PartBase partObj = pin.OwnerObject;
                        if (partObj is PowerObject || partObj is Port || partObj is CrossSheetConnector)
                        {
                            dataObjInternalIds.Add(partObj.Id);
                        }
                    }
                }

                if (obj is PartBase part)
                {
                    // Если в конекшен подключен NetEmpty, то у него может быть привязан Directive, он тоже должен быть перемещён вместе с NetEmpty и коннекшенами.
                    foreach (Layer2Id connId in part.GetConnectedConnectionsIds())
                    {
                        if (sch.GetObject(connId) is NetEmpty netEmpty)
                        {
                            dataObjInternalIds.AddRange(netEmpty.GetDirectiveObjectsIds());
                        }
                    }
                }
            }
            return dataObjInternalIds;
        }

        /// <summary>
        /// Runs after the selected objects already got the command. Removing selected ids from the
        /// fully connected set keeps any connection from receiving the command twice. Whole
        /// connections are moved before pins are handed to DisconnectPins.
        /// </summary>
        private void ProcessConnectivity(Func<Layer2Id, Command> commandFunc, EditorActionType actionType)
        {
            var (fullyConnectedConnections, connectionsToDisconnectPins) = CollectConnectionsToModify();
            fullyConnectedConnections.ExceptWith(dataObjectIds);

            ProcessFullyConnected(commandFunc, fullyConnectedConnections, actionType);
            DisconnectPins(connectionsToDisconnectPins, actionType);
        }

        /// <summary>
        /// Does nothing by default. The set holds pin ids, not connection ids: pins of changed
        /// parts whose link is not moved whole and has no connection point at the pin's location.
        /// </summary>
        protected virtual void DisconnectPins(HashSet<Layer2Id> pinsToDisconnect, EditorActionType actionType) { }

        /// <summary>
        /// The connection's command runs first, and its net labels and directives are then read
        /// from ChangeHandler. Labels and directives that were already selected are skipped. The
        /// discoveredConnections set holds label and directive ids, so an object shared by two
        /// moved connections gets the command once. For example, one directive on connections C1
        /// and C2 is moved only while handling C1.
        /// </summary>
        protected virtual void ProcessFullyConnected(Func<Layer2Id, Command> commandFunc, HashSet<Layer2Id> fullyConnectedConnections, EditorActionType actionType)
        {
            HashSet<Layer2Id> discoveredConnections = new HashSet<Layer2Id>();
            foreach (Layer2Id connectionId in fullyConnectedConnections)
            {
                commandFunc(connectionId).Execute(ChangeHandler);
                if (ChangeHandler.GetObject(connectionId) is Connection conn)
                {
                    //Переносим коннект лейбл и директивы, только если их ещё не было в множестве dataObjectIds
                    foreach (Layer2Id objId in conn.GetNetLabelsIds().Concat(conn.GetDirectiveObjectsIds()))
                    {
                        if (!dataObjectIds.Contains(objId) && discoveredConnections.Add(objId))
                        {
                            commandFunc(objId).Execute(ChangeHandler);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gathers pin ids of every changed part that is not deleted. Selected parts contribute all
        /// their pins, while other changed parts contribute only pins that are themselves selected.
        /// For example, an unselected changed part with pins A and B, where only A is selected,
        /// adds just A.
        /// </summary>
        protected HashSet<Layer2Id> CollectModifiedPins()
        {
            var modifiedPins = new HashSet<Layer2Id>();
            foreach (var changes in ChangeHandler.GetChanges<PartBase>(chg => !chg.IsDeleted))
            {
                IEnumerable<Layer2Id> pinIds = changes.NewObject.GetPinsBase()
                    .Select(p => p.Id);
                if (!dataObjectIds.Contains(changes.Id)) // Это не перемещаемый объект
                {
                    pinIds = pinIds.Where(dataObjectIds.Contains); // только пины, которые относятся к перемещаемым объектам
                }
                modifiedPins.AddRange(pinIds);
            }

            return modifiedPins;
        }

        /// <summary>
        /// Splits the links reached from pins of changed parts into two groups. A link moves whole
        /// when all its pins are in modifiedPins and it is not a bus with bus-entry endpoints.
        /// Otherwise the reaching pin is flagged when its connection is unselected and the link has
        /// no connection point at the pin's location.
        /// </summary>
        private (HashSet<Layer2Id> fullyConnectedConnections, HashSet<Layer2Id> connectionsToDisconnect) CollectConnectionsToModify()
        {
            var sch = GetSchematicData();
            var fullyConnectedConnections  = new HashSet<Layer2Id>();
            var connectionsToDisconnect = new HashSet<Layer2Id>();
            var modifiedPins = CollectModifiedPins();
            // With no modified pins, no link can qualify, so both sets are returned empty.
            if (modifiedPins.Count == 0)
            {
                return (fullyConnectedConnections, connectionsToDisconnect);
            }

            var conLinker = sch.GetConnectionLinker();
            var discoveredLinks = new HashSet<Layer2Id>();
            foreach (var changes in ChangeHandler.GetChanges<PartBase>(chg => !chg.IsDeleted))
            {
                foreach (var pin in changes.NewObject.GetPinsBase())
                {
                    // Skips unconnected pins and pins whose connection is already set to move
                    // whole.
                    if (!pin.HasConnection() || fullyConnectedConnections.Contains(pin.GetConnectionId()))
                    {
                        continue;
                    }
                    var link = conLinker.GetConnectionLink(pin.GetConnectionId());
                    // Each link is judged only for the first pin that reaches it. Later pins on an
                    // already seen link are neither moved nor flagged, and a missing link is
                    // skipped.
                    if (link == null || !discoveredLinks.Add(link.Id))
                    {
                        continue;
                    }
                    bool isFullyConnected = !link.Is(ConnectionType.eBus) ||
                                            !link.GetBusEntryEndpointsIds(sch).Any();
                    // Example: a link joining pins P1 and P2 moves whole only if both are in
                    // modifiedPins. If only P1 is, the pin being handled falls to the else branch.
                    if (isFullyConnected && modifiedPins.IsSupersetOf(link.GetConnectedPins(sch).Select(p => p.Id)))
                    {
                        fullyConnectedConnections.AddRange(link.GetConnectionsIds()); // коннекшены, подключенные к нескольким пинам
                    }
                    else
                    {
                        if (dataObjectIds.Contains(pin.GetConnectionId()))
                        {
                            continue; // коннекшены из dataObjects пропускаем, так как нет смысла отключать пин от перемещаемого коннекшена
                        }
                        // A pin that still lies on a point of the link keeps its connection; only
                        // pins off the link are collected.
                        var point = link.GetConnectionPoint(pin.Location);
                        if (point == null)
                        {
                            connectionsToDisconnect.Add(pin.Id);
                        }
                    }
                }
            }

            return (fullyConnectedConnections, connectionsToDisconnect);
        }

        /// <summary>
        /// Selected objects get the command first, so the connectivity pass reads their new state
        /// from ChangeHandler.
        /// </summary>
        private void Execute(Func<Layer2Id, Command> commandFunc, EditorActionType actionType)
        {
            foreach (Layer2Id internalId in dataObjectIds)
            {
                commandFunc(internalId).Execute(ChangeHandler);
            }

            ProcessConnectivity(commandFunc, actionType);
        }

        /// <summary>
        /// Skips the updater when the handler reports no changes or when no updater was supplied.
        /// </summary>
        public override void UpdateSchData()
        {
            if (!ChangeHandler.GetChanges().Any())
            {
                return;
            }
            dataModelUpdater?.UpdateDataModel(ChangeHandler);
        }

        public override void EnableRobots(bool enable)
        {
            dataModelUpdater.EnableRobots = enable;
        }

        /// <summary>
        /// The data model update and, if enabled, StoreL2Changes both work from ChangeHandler, so
        /// they must run before ChangeHandler.Cancel. The base class is called last.
        /// </summary>
        public override void StoreChanges()
        {
            UpdateSchData();
            dataModelUpdater.RobotsEndModify();

            if (modifyConnectivityState)
            {
                StoreL2Changes();
            }
            ChangeHandler.Cancel();

            // actionMultipleState is never reset here. It gains every stored action and is
            // serialized together with the latest one.
            if (recordState != null)
            {
                actionMultipleState.Add(recordState);
                ActionRecorder.Record(recordState.Serialize(), actionMultipleState.Serialize(), schematicBuilder.GetSchematicData());
                // Cleared so that the next recording edit starts a new record.
                recordState = null;
            }
            base.StoreChanges();
        }

        public void StoreL2Changes()
        {
            ChangeHandler.StoreChanges();
        }

        /// <summary>
        /// The revert uses the same handler before it is cancelled. No action is recorded, and
        /// recordState is not reset.
        /// </summary>
        public override void RevertChanges()
        {
            dataModelUpdater.RevertDataModel(ChangeHandler);
            dataModelUpdater.RobotsCancelModify();

            ChangeHandler.Cancel();
            base.RevertChanges();
        }

        protected T FindObject<T>(Point location) where T: CoreObject
        {
            return schematicBuilder.FindObject<T>(location);
        }

        protected SchematicData GetSchematicData()
        {
            return schematicBuilder.GetSchematicData();
        }

        /// <summary>
        /// Returns the expanded selection, including ids added by PreProcessMovedObjects.
        /// </summary>
        protected IEnumerable<Layer2Id> GetObjectIds()
        {
            return dataObjectIds;
        }
    }
}
