/*
 * Turns schematic sheet data objects into a connection model through one ModelBuilder, both when a
 * document is first built and when later edits arrive. Build creates the SchematicData from the
 * sheet, runs the sheet's ProcessAction through the same transactional path used for edits,
 * applies the requested state and then calls DocumentBuild. ProcessObjectsSynchronized applies
 * deletions, then updates, then additions inside one ModelBuilder transaction, hands the
 * transaction result to the ProcessAction and validates. PostProcessObjects then uses the
 * ProcessAction's affected ids to re-process the wires of every touched connection link in a
 * second transaction. Every object is mapped to a model id through UniqueIdConsistencyStrategy and
 * registered for auto-connect before it is dispatched by its object type.
 */
using System;
using System.Collections.Generic;
using NLog;
using Rt_Schematic;
using RT_SchDataModel;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Model.ConsistencyStrategy;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.Interfaces.Design;
using Melnotro.Sch.Base.Utils;
using Point = Melnotro.Sch.Core.Design.Point;

namespace Melnotro.Sch.Core.DesignUtils
{
    /// <summary>
    /// Thin wrapper around one ModelBuilder; the constructor is private, so instances come only
    /// from Build (full load from a sheet) or Create (wrapping existing SchematicData).
    /// </summary>
    public class SchematicBuilder
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Every model change goes through this builder, and each batch below is bracketed by its
        /// StartTransaction and FinishTransaction calls.
        /// </summary>
        private readonly ModelBuilder modelBuilder;

        /// <summary>
        /// Used on every add and remove to map a data object to the model id that the ModelBuilder
        /// stores it under.
        /// </summary>
        public IIdGenerator IdGenerator { get; }

        /// <summary>
        /// The bounding box is passed separately from the schematic, so it is fixed at
        /// construction; Create reads it from the schematic at that moment.
        /// </summary>
        private SchematicBuilder(SchematicData schematic, Box2 dataBBox, IIdGenerator idGenerator)
        {
            modelBuilder = new ModelBuilder(schematic, dataBBox);
            IdGenerator = idGenerator;
        }

        public static SchematicBuilder Build(string documentFullPath,
                                             ISchDataSheet dataSheet,
                                             IIdGenerator idGenerator,
                                             SchematicDataState state)
        {
            // The model id is the sheet's unique id wrapped in a Layer2Id; the handle and
            // snap-grid settings are copied from the sheet at build time only.
            var schematic = new SchematicData(new Layer2Id(dataSheet.GetUniqueId()), dataSheet, idGenerator, documentFullPath)
            {
                SchHandle = dataSheet.GetHandle(),
                SnapGridOn = dataSheet.GetSnapGridOn(),
                SnapGridSize = dataSheet.GetSnapGridSize()
            };

            // Display unit and boundaries are set before any object is processed and before Create
            // reads the bounding box below.
            schematic.ChangeDisplayUnit(dataSheet.GetDisplayUnit());
            ModelBuilder.SetSchematicBoundaries(schematic, dataSheet);

            // Create calls schematic.GetBoundingBox() here, after SetSchematicBoundaries, so the
            // ModelBuilder receives the box computed from the sheet.
            var builder = Create(schematic, idGenerator);
            var process = new ProcessAction(dataSheet);
            // The initial load uses the same deleted, updated, added path as incremental edits, so
            // a first build and a later edit reach the model through identical dispatch code.
            builder.ProcessObjectsSynchronized(process);

            // update model state based on schematic data
            var schematicModelStateUpdater = new SchematicStateProcessor(schematic);
            // The state is applied only after all objects are in the model and before
            // DocumentBuild, so DocumentBuild works on the processed state.
            schematicModelStateUpdater.ChangeStateAndProcess(state);

            builder.modelBuilder.DocumentBuild();

            return builder;
        }

        public static SchematicBuilder Create(SchematicData schematic, IIdGenerator idGenerator)
        {
            return new SchematicBuilder(schematic, schematic.GetBoundingBox(), idGenerator);
        }

        /// <summary>
        /// Deletions run first, then updates with deleteExisting set to true so the existing model
        /// object is replaced, then additions with deleteExisting false. All three run inside one
        /// transaction; whatever FinishTransaction returns is handed to the ProcessAction, and
        /// Validate runs only after the transaction has closed.
        /// </summary>
        public void ProcessObjectsSynchronized(ProcessAction process)
        {
            modelBuilder.StartTransaction();

            foreach (var deleted in process.Deleted)
            {
                RemoveObjectInternal(deleted);
            }

            foreach (var updated in process.Updated)
            {
                UpdateObjectInternal(updated, true);
            }

            foreach (var added in process.Added)
            {
                UpdateObjectInternal(added, false);
            }

            process.AddAffectedObjects(modelBuilder.FinishTransaction());

            modelBuilder.Validate();
        }

        /// <summary>
        /// Meant to follow ProcessObjectsSynchronized on the same ProcessAction, since it reads the
        /// AffectedObjectsIds that the earlier call filled. A null sheet or an empty set of
        /// connection ids returns before any transaction is opened. Only wires whose unique id is
        /// in the set are re-processed, with deleteExisting true; the FinishTransaction result is
        /// discarded here, so this pass adds no new affected objects.
        /// </summary>
        public void PostProcessObjects(ProcessAction process, ISchDataSheet dataSheet)
        {
            if (dataSheet == null)
            {
                return;
            }

            // A set gives a constant-time lookup for each wire; FilterConnections yields ids as
            // strings so they can be compared with wire.GetUniqueId().
            var objectsToPostProcess = new HashSet<string>(
                    FilterConnections(GetSchematicData(), process.AffectedObjectsIds));

            if (objectsToPostProcess.Count == 0)
            {
                return;
            }

            modelBuilder.StartTransaction();

            // process wires that are potentially updated with new net id
            var wires = SchematicUtils.GetObjects<ISchDataWire>(dataSheet.Count(), dataSheet.GetAt);
            foreach (var wire in wires)
            {
                if (objectsToPostProcess.Contains(wire.GetUniqueId()))
                {
                    UpdateObjectInternal(wire, true);
                }
            }

            modelBuilder.FinishTransaction();

            modelBuilder.Validate();
        }

        /// <summary>
        /// Lazily maps affected ids to the ids of all connections sharing a connection link with
        /// them. Ids that do not resolve to a Connection are skipped, and each link is expanded
        /// once: if connections A and B on the same link are both affected, the link's connections
        /// are yielded only for A, and B is skipped because Add returns false.
        /// </summary>
        private IEnumerable<string> FilterConnections(SchematicData schematic, HashSet<Layer2Id> affectedObjectsList)
        {
            var handledLink = new HashSet<Layer2Id>();
            foreach (var affectedObject in affectedObjectsList)
            {
                if (!(schematic.GetObject(affectedObject) is Connection connection))
                {
                    continue;
                }

                var connectionLink = schematic.GetConnectionLink(connection.Id);
                // HashSet.Add returns false for a link already seen, which is what prevents
                // duplicate output for connections on the same link.
                if (!handledLink.Add(connectionLink.Id))
                {
                    continue;
                }

                foreach (var connectionId in connectionLink.GetConnectionsIds())
                {
                    yield return connectionId.ToString();
                }
            }
        }

        /// <summary>
        /// Walks up the owner chain and returns true only if the object is a sheet or is reached
        /// from a sheet through containers. Example: a pin inside a component inside the sheet goes
        /// pin, then component, then sheet, and returns true. An object that is not a sheet and
        /// reports GetInContainer false stops at once and returns false, as does a chain whose
        /// owner becomes null.
        /// </summary>
        private bool CheckObjectToProcess(ISchDataObject objectData)
        {
            var parent = objectData;
            do
            {
                if (parent is ISchDataSheet)
                {
                    return true;
                }

                if (!parent.GetInContainer())
                {
                    break;
                }

                parent = parent.GetOwnerContainer();
            } while (parent != null);

            return false;
        }

        /// <summary>
        /// Ignored object types and objects not under a sheet return before any id is mapped.
        /// Otherwise the object's own id is registered for auto-connect before the type switch, so
        /// even types that end in the default branch have been registered.
        /// </summary>
        private void UpdateObjectInternal(ISchDataObject objectData, bool deleteExisting)
        {
            var objectId = objectData.GetObjectID();
            if (ModelConsts.IgnoredObjectsTypes.Contains(objectId))
            {
                return;
            }

            if (!CheckObjectToProcess(objectData))
            {
                return;
            }

            // Note: all schematic and component objects from sheet level are processed
            // we don't depend on whether it is root or not of root - it wouldn't change anything, too
            // same consistency strategy shall be applied everywhere
            var sheetId = UniqueIdConsistencyStrategy.MapId(IdGenerator, objectData);
            // Registered before dispatch; cases that rebuild a parent register the parent's id as
            // well.
            modelBuilder.RegisterAutoConnectObject(sheetId);

            switch (objectId)
            {
                case TObjectId.IdBlanket:
                    modelBuilder.AddBlanket(objectData as ISchDataBlanket, sheetId, deleteExisting);
                    break;

                case TObjectId.IdBus:
                    modelBuilder.AddBus(objectData as ISchDataBus, sheetId, deleteExisting);
                    break;

                case TObjectId.IdBusEntry:
                    modelBuilder.AddBusEntry(objectData as ISchDataBusEntry, sheetId, deleteExisting);
                    break;

                case TObjectId.IdCompileMask:
                    modelBuilder.AddCompileMask(objectData as ISchDataCompileMask, sheetId, deleteExisting);
                    break;

                case TObjectId.IdCrossSheetConnector:
                    modelBuilder.AddCrossSheetConnector(objectData as ISchDataCrossSheetConnector, sheetId, deleteExisting);
                    break;

                // A body change is applied by re-adding the owning component as a whole part with
                // deleteExisting true, under the component's own mapped id; if the owner is not an
                // ISchDataComponent nothing is added.
                case TObjectId.IdComponentBody:
                    if(objectData.GetOwnerContainer() is ISchDataComponent sheetComponentBody)
                    {
                        var componentBodyId = UniqueIdConsistencyStrategy.MapId(IdGenerator, sheetComponentBody);
                        modelBuilder.RegisterAutoConnectObject(componentBodyId);
                        modelBuilder.AddPart(sheetComponentBody, componentBodyId, true);
                    }
                    break;

                case TObjectId.IdHarnessConnector:
                    modelBuilder.AddHarnessConnector(objectData as ISchDataHarnessConnector, sheetId, deleteExisting);
                    break;

                case TObjectId.IdEmbeddedHarness:
                    // Same pattern as component bodies: the owning harness connector is rebuilt
                    // with deleteExisting true instead of the embedded harness being stored by
                    // itself.
                    if(objectData.GetOwnerContainer() is ISchDataHarnessConnector harnessConnector)
                    {
                        var embeddedHarnessId = UniqueIdConsistencyStrategy.MapId(IdGenerator, harnessConnector);
                        modelBuilder.RegisterAutoConnectObject(embeddedHarnessId);
                        modelBuilder.AddHarnessConnector(harnessConnector, embeddedHarnessId, true);
                    }
                    break;

                case TObjectId.IdHarnessEntry:
                    if(objectData.GetOwnerContainer() is ISchDataHarnessConnector harnessConnectorForEntry)
                    {
                        // The entry is stored under its own id but linked to the connector's id;
                        // both are registered, and an entry whose owner is not a harness connector
                        // is skipped.
                        var harnessConnectorId =
                            UniqueIdConsistencyStrategy.MapId(IdGenerator, harnessConnectorForEntry);
                        modelBuilder.RegisterAutoConnectObject(harnessConnectorId);
                        modelBuilder.AddHarnessEntry(objectData as ISchDataHarnessEntry, sheetId, harnessConnectorId);
                    }
                    break;

                case TObjectId.IdJunction:
                    modelBuilder.AddManualJunction(objectData as ISchDataJunction, sheetId, deleteExisting);
                    break;

                case TObjectId.IdNetlabel:
                    modelBuilder.AddNetLabel(objectData as ISchDataNetLabel, sheetId, deleteExisting);
                    break;

                case TObjectId.IdNoerc:
                    modelBuilder.AddNoErc(objectData as ISchDataNoERC, sheetId, deleteExisting);
                    break;

                case TObjectId.IdParameter:
                    // Only a parameter named SheetNumber, matched case-insensitively, is kept on
                    // the schematic data; every parameter, matching or not, marks the schematic
                    // data as changed.
                    if (objectData is ISchDataParameter parameter && "SheetNumber".Equals(parameter.GetName(), StringComparison.OrdinalIgnoreCase))
                    {
                        var schematicData = GetSchematicData();
                        schematicData.SheetNumberParameter = parameter;
                    }

                    modelBuilder.SchematicDataChanged();
                    break;

                case TObjectId.IdParameterSet:
                    modelBuilder.AddParameterSetOrDifferentialPair(objectData as ISchDataParameterSet, sheetId, deleteExisting);
                    break;

                // A child of a component is handled by rebuilding the owning part with
                // deleteExisting true, under the owner's mapped id rather than the child's.
                case TObjectId.IdComponent:
                    if (objectData.GetOwnerContainer() is ISchDataComponent component)
                    {
                        var id = UniqueIdConsistencyStrategy.MapId(IdGenerator, component);
                        modelBuilder.RegisterAutoConnectObject(id);
                        modelBuilder.AddPart(component, id, true);
                    }
                    break;

                case TObjectId.IdPort:
                    modelBuilder.AddPort(objectData as ISchDataPort, sheetId, deleteExisting);
                    break;

                case TObjectId.IdPower:
                    modelBuilder.AddPowerObject(objectData as ISchDataPower, sheetId, deleteExisting);
                    break;

                case TObjectId.IdProbe:
                    modelBuilder.AddProbe(objectData as ISchDataProbe, sheetId, deleteExisting);
                    break;

                case TObjectId.IdSchComponent:
                    modelBuilder.AddPart(objectData as ISchDataComponent, sheetId, deleteExisting);
                    break;

                case TObjectId.IdSheet:
                    // The stored SheetNumberParameter is replaced only when the sheet returns one;
                    // a null result keeps the previous value. Boundaries are refreshed from this
                    // sheet, and the data-changed flag is raised even when the object is not an
                    // ISchDataSheet.
                    if (objectData is ISchDataSheet schDataSheet)
                    {
                        var schematicData = GetSchematicData();
                        var sheetNumberParameter = SchematicUtils.GetSheetNumberParameter(schDataSheet);
                        if (sheetNumberParameter != null)
                        {
                            schematicData.SheetNumberParameter = sheetNumberParameter;
                        }

                        modelBuilder.SetSchematicBoundaries(schDataSheet);
                    }

                    modelBuilder.SchematicDataChanged();
                    break;

                case TObjectId.IdSheetEntry:
                    // The entry is added under its own id and attached to the sheet symbol's
                    // mapped id; both ids are registered.
                    if (objectData.GetOwnerContainer() is ISchDataSheetSymbol sheetSymbolForEntry)
                    {
                        var sheetSymbolForEntryId = UniqueIdConsistencyStrategy.MapId(IdGenerator, sheetSymbolForEntry);
                        modelBuilder.RegisterAutoConnectObject(sheetSymbolForEntryId);
                        modelBuilder.AddSheetEntry(objectData as ISchDataSheetEntry, sheetId, sheetSymbolForEntryId);
                    }
                    break;

                case TObjectId.IdSheetName:
                case TObjectId.IdSheetFileName:
                    // A change to a sheet's name or file name rebuilds the whole owning sheet
                    // symbol with deleteExisting true.
                    if (objectData.GetOwnerContainer() is ISchDataSheetSymbol sheetSymbol)
                    {
                        var sheetSymbolId = UniqueIdConsistencyStrategy.MapId(IdGenerator, sheetSymbol);
                        modelBuilder.RegisterAutoConnectObject(sheetSymbolId);
                        modelBuilder.AddSheetSymbol(sheetSymbol, sheetSymbolId, true);
                    }
                    break;

                case TObjectId.IdSheetSymbol:
                    modelBuilder.AddSheetSymbol(objectData as ISchDataSheetSymbol, sheetId, deleteExisting);
                    break;

                case TObjectId.IdSignalHarness:
                    modelBuilder.AddSignalHarness(objectData as ISchDataSignalHarness, sheetId, deleteExisting);
                    break;

                case TObjectId.IdWire:
                    modelBuilder.AddNet(objectData as ISchDataWire, sheetId, deleteExisting);
                    break;

                case TObjectId.IdImplementationList:
                    modelBuilder.SchematicDataChanged();
                    break;

                // Bezier, polygon and polyline all go through AddPolygon as ISchDataPolygon.
                case TObjectId.IdBezier:
                case TObjectId.IdPolygon:
                case TObjectId.IdPolyline:
                    modelBuilder.AddPolygon(objectData as ISchDataPolygon, sheetId, deleteExisting);
                    break;

                // All remaining graphic types share the generic AddBaseObject path, cast to
                // ISchDataGraphicalObject.
                case TObjectId.IdArc:
                case TObjectId.IdBorder:
                case TObjectId.IdDesignatorDisplay:
                case TObjectId.IdEllipse:
                case TObjectId.IdEllipticalArc:
                case TObjectId.IdGraphic:
                case TObjectId.IdLabel:
                case TObjectId.IdLine:
                case TObjectId.IdNoteExpanded:
                case TObjectId.IdPieChart:
                case TObjectId.IdRectangle:
                case TObjectId.IdRoundRectangle:
                case TObjectId.IdSegment:
                case TObjectId.IdTextFrame:
                    modelBuilder.AddBaseObject(objectData as ISchDataGraphicalObject, sheetId, deleteExisting);
                    break;

                // Unknown types are logged and skipped, not thrown, so one unsupported object does
                // not abort the rest of the batch.
                default:
                    Logger.Error("Unhandled add object: {0}", objectData.GetObjectID());
                    break;
            }
        }

        /// <summary>
        /// Unlike UpdateObjectInternal, this does not check that the object sits under a sheet; any
        /// non-ignored type is mapped and registered. Most cases remove by model type under the
        /// object's own mapped id.
        /// </summary>
        private void RemoveObjectInternal(ISchDataObject objectData)
        {
            var objectId = objectData.GetObjectID();
            if (ModelConsts.IgnoredObjectsTypes.Contains(objectId))
            {
                return;
            }

            var sheetId = UniqueIdConsistencyStrategy.MapId(IdGenerator, objectData);
            modelBuilder.RegisterAutoConnectObject(sheetId);

            switch (objectId)
            {
                case TObjectId.IdBlanket:
                    modelBuilder.Remove<Blanket>(sheetId);
                    break;

                case TObjectId.IdBus:
                    modelBuilder.Remove<Bus>(sheetId);
                    break;

                case TObjectId.IdBusEntry:
                    modelBuilder.Remove<BusEntry>(sheetId);
                    break;

                case TObjectId.IdCompileMask:
                    modelBuilder.Remove<CompileMask>(sheetId);
                    break;

                case TObjectId.IdCrossSheetConnector:
                    modelBuilder.Remove<CrossSheetConnector>(sheetId);
                    break;

                case TObjectId.IdHarnessConnector:
                    modelBuilder.Remove<HarnessConnector>(sheetId);
                    break;

                case TObjectId.IdHarnessEntry:
                    // The owning connector's id is registered too, so the connector is picked up
                    // by auto-connect after losing the entry; an entry without a harness-connector
                    // owner is not removed.
                    if (objectData.GetOwnerContainer() is ISchDataHarnessConnector harnessConnector)
                    {
                        modelBuilder.RegisterAutoConnectObject(UniqueIdConsistencyStrategy.MapId(IdGenerator, harnessConnector));
                        modelBuilder.Remove<HarnessEntry>(sheetId);
                    }
                    break;

                case TObjectId.IdJunction:
                    modelBuilder.Remove<ManualJunction>(sheetId);
                    break;

                case TObjectId.IdNetlabel:
                    modelBuilder.Remove<NetLabel>(sheetId);
                    break;

                case TObjectId.IdNoerc:
                    modelBuilder.Remove<NoErc>(sheetId);
                    break;

                // Removed without a type argument, matching the add side, where a parameter set
                // may become either a parameter set or a differential pair.
                case TObjectId.IdParameterSet:
                    modelBuilder.RemoveObject(sheetId);
                    break;

                // Removing a component child rebuilds the owning part with deleteExisting true
                // instead of removing anything, so the part is refreshed without the child.
                case TObjectId.IdComponent:
                    if(objectData.GetOwnerContainer() is ISchDataComponent component)
                    {
                        var id = UniqueIdConsistencyStrategy.MapId(IdGenerator, component);
                        modelBuilder.RegisterAutoConnectObject(id);
                        modelBuilder.AddPart(component, id, true);
                    }
                    break;

                case TObjectId.IdPort:
                    modelBuilder.Remove<Port>(sheetId);
                    break;

                case TObjectId.IdPower:
                    modelBuilder.Remove<PowerObject>(sheetId);
                    break;

                case TObjectId.IdProbe:
                    modelBuilder.Remove<Probe>(sheetId);
                    break;

                case TObjectId.IdSchComponent:
                    modelBuilder.Remove<Part>(sheetId);
                    break;

                case TObjectId.IdSheetEntry:
                    // As with harness entries, the owning sheet symbol is registered, and the
                    // entry is removed only when its owner is an ISchDataSheetSymbol.
                    if (objectData.GetOwnerContainer() is ISchDataSheetSymbol sheetSymbolForEntry)
                    {
                        modelBuilder.RegisterAutoConnectObject(UniqueIdConsistencyStrategy.MapId(IdGenerator, sheetSymbolForEntry));
                        modelBuilder.Remove<SheetEntry>(sheetId);
                    }
                    break;

                case TObjectId.IdSheetSymbol:
                    modelBuilder.Remove<SheetSymbol>(sheetId);
                    break;

                case TObjectId.IdSignalHarness:
                    modelBuilder.Remove<SignalHarness>(sheetId);
                    break;

                case TObjectId.IdWire:
                    modelBuilder.Remove<Net>(sheetId);
                    break;

                // Removing a parameter or implementation list only raises the data-changed flag.
                case TObjectId.IdParameter:
                case TObjectId.IdImplementationList:
                    modelBuilder.SchematicDataChanged();
                    break;

                case TObjectId.IdArc:
                case TObjectId.IdBezier:
                case TObjectId.IdBorder:
                case TObjectId.IdDesignatorDisplay:
                case TObjectId.IdEllipse:
                case TObjectId.IdEllipticalArc:
                case TObjectId.IdGraphic:
                case TObjectId.IdLabel:
                case TObjectId.IdLine:
                case TObjectId.IdNoteExpanded:
                case TObjectId.IdPieChart:
                case TObjectId.IdPolygon:
                case TObjectId.IdPolyline:
                case TObjectId.IdRectangle:
                case TObjectId.IdRoundRectangle:
                case TObjectId.IdSegment:
                case TObjectId.IdTextFrame:
                    // Every graphic type is removed through the SchematicObject base type,
                    // covering objects added by both AddPolygon and AddBaseObject.
                    modelBuilder.Remove<SchematicObject>(sheetId);
                    break;

                default:
                    Logger.Error("Unhandled remove object: {0}", objectData.GetObjectID());
                    break;
            }
        }

        public SchematicData GetSchematicData()
        {
            return modelBuilder.GetSchematicData();
        }

        public ModelBuilder GetModelBuilder()
        {
            return modelBuilder;
        }

        /// <summary>
        /// Copies only the other builder's ModelBuilder state into this one; IdGenerator and the
        /// builder object itself are left as they are.
        /// </summary>
        public void CopyState(SchematicBuilder schematicBuilder)
        {
            modelBuilder.CopyState(schematicBuilder.modelBuilder);
        }

        public bool IsAllowedToRefreshConnectionModel(TObjectId changedObjectId)
        {
            return modelBuilder.IsAllowedToRefreshConnectionModel(changedObjectId);
        }

        /// <summary>
        /// Read-and-clear: after one edit sets the flag, the first call returns true and resets it,
        /// so a second call returns false until the ModelBuilder sets it again.
        /// </summary>
        public bool TakePossibleProjectStructureChange()
        {
            if (modelBuilder.PossibleProjectStructureChange)
            {
                modelBuilder.PossibleProjectStructureChange = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Location lookup is passed straight to the ModelBuilder; T limits the search to
        /// CoreObject types.
        /// </summary>
        public T FindObject<T>(Point location) where T : CoreObject
        {
            return modelBuilder.FindObject<T>(location);
        }
    }
}
