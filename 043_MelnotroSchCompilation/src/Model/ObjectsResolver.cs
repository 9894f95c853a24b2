/*
 * Maps schematic source objects such as buses, nets, pins, parts, labels and harness items onto
 * objects of the compiled logical design. Each source type has up to two methods.
 * ResolveLogicalObject finds the logical document by the source's schematic file path and searches
 * its adapters by id or by signal membership. CreateLogicalObject builds a FakeDMAdapter from the
 * file path, an object kind, a descriptor, a name and the schematic handle. Net items resolve in
 * two steps: the owning connection is resolved to a logical net through the private Connection
 * overload, then the net's items are matched against occurrence ids from the collector. The
 * errorKind given at construction selects between variants, such as bus slice versus wire, or
 * component versus part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.DesignExtensions;
using Melnotro.Sch.Compilation.ViolationManager;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Design.Extensions;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Utils;
using RT_Workspace;
using IPart = RT_Workspace.IPart;

namespace Melnotro.Sch.Compilation.Model
{
    public partial class ObjectsResolver
    {
        /// <summary>
        /// Supplies the logical document lookup by file path. It is also the source of the
        /// schematics collection cached below.
        /// </summary>
        private readonly ProjectAdapter project;
        private readonly ISchematicsCollection schematics;
        /// <summary>
        /// Supplies the occurrence ids of each source net item. Net item resolvers compare these
        /// ids with the Id of net item adapters found on the logical net.
        /// </summary>
        private readonly ObjectsOccurrencesCollector objectsCollector;
        /// <summary>
        /// Fixed for the lifetime of the resolver. It changes the kind and name built for parts and
        /// connection links, and the search done for parts and connection links.
        /// </summary>
        private readonly TErrorKind errorKind;

        public ObjectsResolver(ProjectAdapter project, ObjectsOccurrencesCollector objectsCollector, TErrorKind errorKind)
        {
            this.project = project;
            // Cached once from the project. It is used for lookups by schematic id in
            // CreateLogicalObject(ConnectionLink) and DefineNetNameForCrossProbe, and it is passed
            // to GetSchematic in the net item resolvers.
            this.schematics = project.Schematics;
            this.objectsCollector = objectsCollector;
            this.errorKind = errorKind;
        }

        /// <summary>
        /// Builds a placeholder bus named "Bus &lt;name&gt;". The last string joins the name and
        /// its location: a label "D[0..7]" at (100, 200) gives "D[0..7]|LocX=100|LocY=200". With no
        /// usable name, the bus default pattern is used with no location suffix.
        /// </summary>
        public IDMObject CreateLogicalObject(Bus srcBus)
        {
            string documentPath = srcBus.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etBus;
            string netName = DefineNetNameForCrossProbe(srcBus, "N000-X[X..X]", out string locationString);
            return new FakeDMAdapter(documentPath, objectId, $"Bus {netName}", $"{netName}{locationString}");
        }

        /// <summary>
        /// Takes the first logical bus that FindConnection accepts for its signal and the source
        /// bus id. If none matches, it falls back to a placeholder. Null is returned only when no
        /// logical document is found for the bus's schematic.
        /// </summary>
        public IDMObject ResolveLogicalObject(Bus srcBus)
        {
            if (TryGetLogicalDocument(srcBus, out DocumentLogicalAdapter document))
            {
                var logicalBus = UDMUtils.GetObjectAdapters<BusAdapter>(document.DM_BusCount(), document.DM_Buses)
                    .FirstOrDefault(bus => FindConnection(bus.Signal, srcBus.Id));

                return logicalBus ?? CreateLogicalObject(srcBus);
            }

            return null;
        }

        /// <summary>
        /// Searches the document's nets, read as wide net adapters, rather than its buses, so the
        /// result can be searched as an INet by the private Connection resolver.
        /// </summary>
        public IDMObject ResolveLogicalObjectAsWideNet(Bus srcBus)
        {
            if (TryGetLogicalDocument(srcBus, out DocumentLogicalAdapter document))
            {
                var logicalWideNet = UDMUtils.GetObjectAdapters<WideNetAdapter>(document.DM_NetCount(), document.DM_Nets)
                    .FirstOrDefault(net => FindConnection(net.Signal, srcBus.Id));

                if (logicalWideNet == null)
                {
                    // The placeholder here uses the logical document's full path rather than the
                    // schematic file path. It uses the wire kind with a "Bus Slice" prefix, unlike
                    // the "Bus" placeholder above.
                    string netName = DefineNetNameForCrossProbe(srcBus, "N000-X[X..X]", out string locationString);
                    return new FakeDMAdapter(document.DM_FullPath(), TWorkspaceObjectId.etWire, $"Bus Slice {netName}", $"{netName}{locationString}");
                }
                return logicalWideNet;
            }
            return null;
        }

        /// <summary>
        /// Uses only the first connection reported for the link in its own schematic. Null results
        /// when the schematic is not in the collection, the link has no connection, or the
        /// connection is not a net, bus or signal harness. The object kind is etWire in every case
        /// that builds a result.
        /// </summary>
        public IDMObject CreateLogicalObject(ConnectionLink srcConnectionLink)
        {
            var connectionLinkSchematic = this.schematics.Get(srcConnectionLink.GetSchematicId());
            if (connectionLinkSchematic != null)
            {
                var connection = srcConnectionLink.GetConnections(connectionLinkSchematic.GetCoreObject).FirstOrDefault();
                if (connection != null)
                {
                    string path = connectionLinkSchematic.GetFilePath();
                    TWorkspaceObjectId objectId = TWorkspaceObjectId.etWire;
                    string name;
                    string netName;
                    string locationString;

                    switch (connection.GetConnectionType())
                    {
                        case ConnectionType.Net:
                        case ConnectionType.Bus:
                            // The three bus slice error kinds name the object as a bus slice and
                            // use the bus style default name. Every other error kind names it as a
                            // wire with the plain default.
                            switch (this.errorKind)
                            {
                                case TErrorKind.NoCommonBusSliceWithBusSliceObject:
                                case TErrorKind.NoCommonBusSliceWithWire:
                                case TErrorKind.BusSliceShortedWithNet:
                                    netName = DefineNetNameForCrossProbe(connection, "N000-X[X..X]", out locationString);
                                    name = $"Bus Slice {netName}";
                                    break;
                                default:
                                    netName = DefineNetNameForCrossProbe(connection, "N000-X", out locationString);
                                    name = $"Wire {netName}";
                                    break;
                            }
                            break;

                        // The display name names the harness definition file, but the name and
                        // location string is still derived from the connection, as for nets.
                        case ConnectionType.SignalHarness:
                            netName = DefineNetNameForCrossProbe(connection, "N000-X", out locationString);
                            name = $"Harness Definition in {PathHelper.GetFileName(path)}";
                            break;

                        // Other connection types have no placeholder, so the caller gets null.
                        default:
                            return null;
                    }
                    return new FakeDMAdapter(path, objectId, name, $"{netName}{locationString}");
                }
            }
            return null;
        }

        /// <summary>
        /// Searches regular nets first, then harness nets. Because Concat keeps order, a regular
        /// net wins when both match the link. When nothing matches, it falls back to
        /// CreateLogicalObject, which can itself return null.
        /// </summary>
        public IDMObject ResolveLogicalObject(ConnectionLink srcConnectionLink)
        {
            if (TryGetLogicalDocument(srcConnectionLink, out DocumentLogicalAdapter document))
            {
                Func<NetAdapter, bool> signalFilter;
                // The filter follows the same bus slice error kinds as
                // CreateLogicalObject(ConnectionLink), so the resolved object and the placeholder
                // describe the same kind of thing.
                switch (errorKind)
                {
                    case TErrorKind.NoCommonBusSliceWithBusSliceObject:
                    case TErrorKind.NoCommonBusSliceWithWire:
                    case TErrorKind.BusSliceShortedWithNet:
                        // Only nets whose signal type is LogicalWideNet remain candidates. Plain
                        // nets are skipped even if they carry the link.
                        signalFilter = net => net.Signal.GetSignalType() == SignalType.LogicalWideNet;
                        break;
                    default:
                        signalFilter = net => true;
                        break;
                }

                NetAdapter logicalNet = UDMUtils.GetObjectAdapters<NetAdapter>(document.DM_NetCount(), document.DM_Nets)
                    .Concat(UDMUtils.GetObjectAdapters<NetAdapter>(document.DM_HarnessNetCount(), document.DM_HarnessNets))
                    .Where(signalFilter)
                    .FirstOrDefault(net => FindConnectionLink(net.Signal, srcConnectionLink.Id));

                return logicalNet ?? CreateLogicalObject(srcConnectionLink);
            }

            return null;
        }

        /// <summary>
        /// The descriptor is built from the signals of the connector's single pin. The handle of
        /// its schematic data is passed as the last argument.
        /// </summary>
        public IDMObject CreateLogicalObject(CrossSheetConnector srcCrossSheet)
        {
            string documentPath = srcCrossSheet.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etCrossSheetConnector;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetNetItemDescriptor(srcCrossSheet.GetPin().Signals.Value, objectId), srcCrossSheet.GetName(), null, null, srcCrossSheet.SchData.GetHandle());
        }

        /// <summary>
        /// Reaches the logical net through the connection of the connector's pin. It then picks the
        /// net's cross sheet connector whose Id is among the source's collected occurrences. Null
        /// results when the connection does not resolve to an INet or no occurrence matches.
        /// </summary>
        public ICrossSheet ResolveLogicalObject(CrossSheetConnector srcCrossSheet)
        {
            Connection connection = srcCrossSheet.GetSchematic(schematics).GetObject<Connection>(srcCrossSheet.GetPin().GetConnectionId());

            if (ResolveLogicalObject(connection) is INet logicalNet)
            {
                // The occurrence query runs once into a list, so the Contains checks below do not
                // re-run it for each adapter.
                List<Layer3Id> srcCrossSheetOccurrencesIds = this.objectsCollector.GetCrossSheetOccurrences(srcCrossSheet.Id).Select(occurrence => occurrence.Id).ToList();
                return UDMUtils.GetObjectAdapters<NetItemCrossSheetAdapter>(logicalNet.DM_CrossSheetConnectorCount(), logicalNet.DM_CrossSheetConnectors)
                    .FirstOrDefault(crossSheet => srcCrossSheetOccurrencesIds.Contains(crossSheet.Id));
            }

            return null;
        }

        /// <summary>
        /// Carries no name, only the fixed differential pair descriptor and the schematic handle.
        /// </summary>
        public IDMObject CreateLogicalObject(DifferentialPair srcDifferentialPair)
        {
            string documentPath = srcDifferentialPair.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etDifferentialPair;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetDifferentialPairDescriptor(), null, null, null, srcDifferentialPair.SchData.GetHandle());
        }

        /// <summary>
        /// Matches by the id of the source pair wrapped by each adapter. There is no placeholder
        /// fallback, so a miss returns null.
        /// </summary>
        public IDifferentialPair ResolveLogicalObject(DifferentialPair srcDifferentialPair)
        {
            if (TryGetLogicalDocument(srcDifferentialPair, out DocumentLogicalAdapter document))
            {
                return UDMUtils.GetObjectAdapters<DifferentialPairAdapter>(document.DM_DifferentialPairCount(), document.DM_DifferentialPairs)
                    .FirstOrDefault(differentialPair => differentialPair.GetDifferentialPair().Id == srcDifferentialPair.Id);
            }

            return null;
        }

        /// <summary>
        /// Every directive kind is given the no ERC marker kind. Only NoErc, ParameterSet and Probe
        /// supply a handle; any other directive type leaves uniqueID null.
        /// </summary>
        public IDMObject CreateLogicalObject(DirectiveObject srcDirectiveObject)
        {
            string documentPath = srcDirectiveObject.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etNoErcMarker;
            string uniqueID = null;

            if (srcDirectiveObject is NoErc noErc) {
                uniqueID = noErc.SchData.GetHandle();
            }
            else if (srcDirectiveObject is ParameterSet parameterSet) {
                uniqueID = parameterSet.SchData.GetHandle();
            }
            else if (srcDirectiveObject is Probe probe) {
                uniqueID = probe.SchData.GetHandle();
            }

            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetDirectiveObjectDescriptor(srcDirectiveObject), null, null, null, uniqueID);
        }

        /// <summary>
        /// Only the first connection id of the directive is used. If GetObject finds no connection
        /// for it, the private resolver returns null and so does this method.
        /// </summary>
        public INetItem ResolveLogicalObject(DirectiveObject srcDirectiveObject)
        {
            Connection connection = srcDirectiveObject.GetSchematic(schematics).GetObject<Connection>(srcDirectiveObject.GetConnectionsIds().FirstOrDefault());

            if (ResolveLogicalObject(connection) is INet logicalNet)
            {
                List<Layer3Id> srcDirectiveObjectOccurrencesIds = this.objectsCollector.GetDirectiveObjectOccurrences(srcDirectiveObject.Id).Select(occurrence => occurrence.Id).ToList();
                return UDMUtils.GetObjectAdapters<NetItemDirectiveAdapter>(logicalNet.DM_DirectiveCount(), logicalNet.DM_Directives)
                    .FirstOrDefault(directiveObject => srcDirectiveObjectOccurrencesIds.Contains(directiveObject.Id));
            }

            return null;
        }

        /// <summary>
        /// The name string joins the connector's name with its location, for example
        /// "H1|LocX=10|LocY=20". The extra integer argument is the harness connector definition
        /// kind.
        /// </summary>
        public IDMObject CreateLogicalObject(HarnessConnector srcHarnessConnector)
        {
            string documentPath = srcHarnessConnector.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etHarnessConnector;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetHarnessConnectorDescriptor(srcHarnessConnector), $"{srcHarnessConnector.GetName()}|LocX={srcHarnessConnector.Location.X}|LocY={srcHarnessConnector.Location.Y}", null, (int)TWorkspaceObjectId.etHarnessConnectorDefinition, srcHarnessConnector.SchData.GetHandle());
        }

        /// <summary>
        /// Matches the wrapped harness connector's id within the logical document and returns it
        /// through the ISheetSymbol interface. A miss returns null.
        /// </summary>
        public ISheetSymbol ResolveLogicalObject(HarnessConnector srcHarnessConnector)
        {
            if (TryGetLogicalDocument(srcHarnessConnector, out DocumentLogicalAdapter document))
            {
                return UDMUtils.GetObjectAdapters<HarnessConnectorAdapter>(document.DM_HarnessConnectorCount(), document.DM_HarnessConnectors)
                    .FirstOrDefault(harnessConnector => harnessConnector.HarnessConnector.Id == srcHarnessConnector.Id);
            }

            return null;
        }

        /// <summary>
        /// A handle is set only when the entry is a BasicEntry with non-null schematic data.
        /// Otherwise uniqueID stays null.
        /// </summary>
        public IDMObject CreateLogicalObject(HarnessEntry srcHarnessEntry)
        {
            string documentPath = srcHarnessEntry.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etHarnessEntry;
            string uniqueID = null;
            BasicEntry builtInInfoSource = srcHarnessEntry as BasicEntry;

            if (builtInInfoSource != null) {
                uniqueID = builtInInfoSource.SchData?.GetHandle();
            }

            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetHarnessEntryDescriptor(srcHarnessEntry), srcHarnessEntry.GetName(), null, (int)TWorkspaceObjectId.etHarnessEntryDefinition, uniqueID);
        }

        /// <summary>
        /// Resolves the net of the entry's connection, then matches occurrence ids against that
        /// net's removed harness entries only.
        /// </summary>
        public INetItem ResolveLogicalObject(HarnessEntry srcHarnessEntry)
        {
            Connection connection = srcHarnessEntry.GetSchematic(schematics).GetObject<Connection>(srcHarnessEntry.GetConnectionId());

            if (ResolveLogicalObject(connection) is INet logicalNet)
            {
                List<Layer3Id> srcHarnessEntryOccurrencesIds = objectsCollector.GetHarnessEntryOccurrences(srcHarnessEntry.Id).Select(occurrence => occurrence.Id).ToList();

                return UDMUtils.GetObjectAdapters<NetItemHarnessEntryAdapter>(logicalNet.DM_RemovedHarnessEntryCount(), logicalNet.DM_RemovedHarnessEntries)
                    .FirstOrDefault(harnessEntry => srcHarnessEntryOccurrencesIds.Contains(harnessEntry.Id));
            }

            return null;
        }

        /// <summary>
        /// Builds a placeholder wire named "Wire &lt;name&gt;". The plain "N000-X" pattern is the
        /// default when no name can be derived.
        /// </summary>
        public IDMObject CreateLogicalObject(Net srcNet)
        {
            string documentPath = srcNet.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etWire;
            string netName = DefineNetNameForCrossProbe(srcNet, "N000-X", out string locationString);
            return new FakeDMAdapter(documentPath, objectId, $"Wire {netName}", $"{netName}{locationString}");
        }

        /// <summary>
        /// Returns the first logical net that FindConnection accepts for the source net id, or a
        /// placeholder wire when none matches. Null results only when there is no logical document.
        /// </summary>
        public IDMObject ResolveLogicalObject(Net srcNet)
        {
            if (TryGetLogicalDocument(srcNet, out DocumentLogicalAdapter document))
            {
                var resultNet = UDMUtils.GetObjectAdapters<NetAdapter>(document.DM_NetCount(), document.DM_Nets)
                    .FirstOrDefault(net => FindConnection(net.Signal, srcNet.Id));
                return resultNet == null ? CreateLogicalObject(srcNet) : resultNet;
            }

            return null;
        }

        /// <summary>
        /// The descriptor is built from the label's own signals, and the name is the label's name.
        /// </summary>
        public IDMObject CreateLogicalObject(NetLabel srcNetLabel)
        {
            string documentPath = srcNetLabel.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etNetLabel;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetNetItemDescriptor(srcNetLabel.Signals.Value, objectId), srcNetLabel.GetName(), null, null, srcNetLabel.SchData.GetHandle());
        }

        /// <summary>
        /// Like the other net items, the label is found through its first connection's logical net
        /// and matched by occurrence id.
        /// </summary>
        public INetLabel ResolveLogicalObject(NetLabel srcNetLabel)
        {
            Connection connection = srcNetLabel.GetSchematic(schematics).GetObject<Connection>(srcNetLabel.GetConnectionsIds().FirstOrDefault());

            if (ResolveLogicalObject(connection) is INet logicalNet)
            {
                List<Layer3Id> srcNetLabelOccurrencesIds = this.objectsCollector.GetNetLabelOccurrences(srcNetLabel.Id).Select(occurrence => occurrence.Id).ToList();
                return UDMUtils.GetObjectAdapters<NetItemLabelAdapter>(logicalNet.DM_NetLabelCount(), logicalNet.DM_NetLabels)
                    .FirstOrDefault(netLabel => srcNetLabelOccurrencesIds.Contains(netLabel.Id));
            }

            return null;
        }

        /// <summary>
        /// The component kind and descriptor are used for the two component error kinds. All other
        /// error kinds report the part itself. The designator, the current part id as text and the
        /// handle are passed as well.
        /// </summary>
        public IDMObject CreateLogicalObject(Part srcPart)
        {
            string documentPath = srcPart.GetSchematicFilePath();
            TWorkspaceObjectId objectId;
            string name;

            if (this.errorKind == TErrorKind.NonPartCompilesGenericUniqueIDAttachedObject ||
                this.errorKind == TErrorKind.DuplicateComponentID)
            {
                objectId = TWorkspaceObjectId.etComponent;
                name = ObjectsDescriptorsUtils.GetComponentDescriptor(srcPart);
            }
            else
            {
                objectId = TWorkspaceObjectId.etPart;
                name = ObjectsDescriptorsUtils.GetPartDescriptor(srcPart);
            }

            return new FakeDMAdapter(documentPath, objectId, name, srcPart.Designator, srcPart.CurrentPartId.ToString(), null, srcPart.SchData.GetHandle());
        }

        /// <summary>
        /// Only DuplicateComponentID switches the search to components. It returns the first
        /// component with a subpart wrapping the source part. Every other error kind matches a part
        /// adapter by the wrapped part id.
        /// </summary>
        public IPart ResolveLogicalObject(Part srcPart)
        {
            if (TryGetLogicalDocument(srcPart, out DocumentLogicalAdapter document))
            {
                if (this.errorKind == TErrorKind.DuplicateComponentID)
                {
                    return UDMUtils.GetObjectAdapters<ComponentAdapter>(document.DM_ComponentCount(), document.DM_Components)
                        .FirstOrDefault(component => component.SubParts.Any(subPart => subPart.PartInfo.Part.Id == srcPart.Id));

                }

                return UDMUtils.GetObjectAdapters<PartAdapter>(document.DM_PartCount(), document.DM_Parts)
                    .FirstOrDefault(part => part.PartInfo.Part.Id == srcPart.Id);
            }

            return null;
        }

        /// <summary>
        /// The name joins the owning symbol's raw schematic file name and the entry name with a
        /// hyphen, so "A" and "B" give "A-B".
        /// </summary>
        public IDMObject CreateLogicalObject(SheetEntry srcSheetEntry)
        {
            string documentPath = srcSheetEntry.GetSchematicFilePath();
            string name = srcSheetEntry.OwnerObject.GetSymbolSchematicFileNameRaw() + "-" + srcSheetEntry.GetName();
            return new FakeDMAdapter(documentPath, TWorkspaceObjectId.etSheetPin, ObjectsDescriptorsUtils.GetSheetEntryDescriptor(srcSheetEntry), name, null, null, srcSheetEntry.SchData.GetHandle());
        }

        /// <summary>
        /// Candidates are the net's sheet entries followed by its removed net items. An entry that
        /// only appears among the removed items can still be matched by occurrence id.
        /// </summary>
        public ISheetEntry ResolveLogicalObject(SheetEntry srcSheetEntry)
        {
            Connection connection = srcSheetEntry.GetSchematic(schematics).GetObject<Connection>(srcSheetEntry.GetConnectionId());

            if (ResolveLogicalObject(connection) is INet logicalNet)
            {
                List<Layer3Id> srcSheetEntryOccurrencesIds = this.objectsCollector.GetSheetEntryOccurrences(srcSheetEntry.Id).Select(occurrence => occurrence.Id).ToList();

                return UDMUtils.GetObjectAdapters<NetItemSheetEntryAdapter>(logicalNet.DM_SheetEntryCount(), logicalNet.DM_SheetEntrys)
                    .Concat(
                        UDMUtils.GetObjectAdapters<NetItemSheetEntryAdapter>(logicalNet.DM_RemovedNetItemCount(), logicalNet.DM_RemovedNetItems))
                    .FirstOrDefault(sheetEntry => srcSheetEntryOccurrencesIds.Contains(sheetEntry.Id));
            }

            return null;
        }

        /// <summary>
        /// The name joins the owner's designator and the pin designator. When the pin designator is
        /// empty, the pin's schematic data name is used instead; for example "U1" and "3" give
        /// "U1-3".
        /// </summary>
        public IDMObject CreateLogicalObject(Pin srcPin)
        {
            string documentPath = srcPin.GetSchematicFilePath();
            string name = srcPin.OwnerObject.Designator + '-' + (srcPin.Designator.Length != 0 ? srcPin.Designator : srcPin.SchData.GetName());
            return new FakeDMAdapter(documentPath, TWorkspaceObjectId.etPin, ObjectsDescriptorsUtils.GetPinDescriptor(srcPin), name, null, null, srcPin.SchData.GetHandle());
        }

        /// <summary>
        /// Resolves the owning part first, so the error kind also applies here. With
        /// DuplicateComponentID the pins come from the matched component. A pin with no resolvable
        /// owner returns null.
        /// </summary>
        public IPin ResolveLogicalObject(Pin srcPin)
        {
            IPart logicalPart = ResolveLogicalObject(srcPin.OwnerObject);

            if (logicalPart != null)
            {
                return UDMUtils.GetObjectAdapters<NetItemPinAdapter>(logicalPart.DM_PinCount(), logicalPart.DM_Pins)
                    .FirstOrDefault(pin => pin.Info.Value.Id == srcPin.Id);
            }

            return null;
        }

        public IDMObject CreateLogicalObject(Port srcPort)
        {
            string documentPath = srcPort.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etPort;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetNetItemDescriptor(srcPort.Signals.Value, objectId), srcPort.GetName(), null, null, srcPort.SchData.GetHandle());
        }

        /// <summary>
        /// Uses the first port pin with a non-empty connection id. A port with no connected pin
        /// returns null before any net lookup.
        /// </summary>
        public IPort ResolveLogicalObject(Port srcPort)
        {
            PinBase pinBase = srcPort.GetPinsBase().FirstOrDefault(pin => pin.GetConnectionId() != Layer2Id.Empty);

            if (pinBase != null)
            {
                Connection connection = srcPort.GetSchematic(schematics).GetObject<Connection>(pinBase.GetConnectionId());

                if (ResolveLogicalObject(connection) is INet logicalNet)
                {
                    List<Layer3Id> srcPortOccurrencesIds = this.objectsCollector.GetPortOccurrences(srcPort.Id).Select(occurrence => occurrence.Id).ToList();
                    // As with sheet entries, the net's ports are searched before its removed net
                    // items, and the first occurrence match wins.
                    return UDMUtils.GetObjectAdapters<NetItemPortAdapter>(logicalNet.DM_PortCount(), logicalNet.DM_Ports)
                        .Concat(
                            UDMUtils.GetObjectAdapters<NetItemPortAdapter>(logicalNet.DM_RemovedNetItemCount(), logicalNet.DM_RemovedNetItems))
                        .FirstOrDefault(port => srcPortOccurrencesIds.Contains(port.Id));
                }
            }

            return null;
        }

        /// <summary>
        /// The descriptor is built from the signals of the power object's pin.
        /// </summary>
        public IDMObject CreateLogicalObject(PowerObject srcPowerObject)
        {
            string documentPath = srcPowerObject.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etPowerObject;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetNetItemDescriptor(srcPowerObject.GetPin().Signals.Value, objectId), srcPowerObject.GetName(), null, null, srcPowerObject.SchData.GetHandle());
        }

        /// <summary>
        /// Resolves through the connection of the power object's single pin and matches its
        /// occurrence ids against the net's power objects.
        /// </summary>
        public IPowerObject ResolveLogicalObject(PowerObject srcPowerObject)
        {
            Connection connection = srcPowerObject.GetSchematic(schematics).GetObject<Connection>(srcPowerObject.GetPin().GetConnectionId());

            if (ResolveLogicalObject(connection) is INet logicalNet)
            {
                List<Layer3Id> srcPowerObjectOccurrencesIds = this.objectsCollector.GetPowerObjectOccurrences(srcPowerObject.Id).Select(occurrence => occurrence.Id).ToList();

                return UDMUtils.GetObjectAdapters<NetItemPowerObjectAdapter>(logicalNet.DM_PowerObjectCount(), logicalNet.DM_PowerObjects)
                    .FirstOrDefault(powerObject => srcPowerObjectOccurrencesIds.Contains(powerObject.Id));
            }

            return null;
        }

        /// <summary>
        /// The descriptor comes from the parameter's schematic data, and the handle is its only
        /// identity. No name is set.
        /// </summary>
        public IDMObject CreateLogicalObject(Parameter srcParameter)
        {
            string documentPath = srcParameter.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etSchParameter;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetParameterDescriptor(srcParameter.SchData), null, null, null, srcParameter.SchData.GetHandle());
        }

        /// <summary>
        /// Passes the symbol's own name and handle alongside its descriptor.
        /// </summary>
        public IDMObject CreateLogicalObject(SheetSymbol srcSheetSymbol)
        {
            string documentPath = srcSheetSymbol.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etSheetSymbol;
            return new FakeDMAdapter(documentPath, objectId, ObjectsDescriptorsUtils.GetSheetSymbolDescriptor(srcSheetSymbol), srcSheetSymbol.GetName(), null, null, srcSheetSymbol.SchData.GetHandle());
        }

        /// <summary>
        /// Matches the wrapped sheet symbol's id within the logical document. A miss returns null
        /// with no placeholder.
        /// </summary>
        public ISheetSymbol ResolveLogicalObject(SheetSymbol srcSheetSymbol)
        {
            if (TryGetLogicalDocument(srcSheetSymbol, out DocumentLogicalAdapter document))
            {
                return UDMUtils.GetObjectAdapters<SheetSymbolAdapter>(document.DM_SheetSymbolCount(), document.DM_SheetSymbols)
                    .FirstOrDefault(sheetSymbol => sheetSymbol.SheetSymbol.Id == srcSheetSymbol.Id);
            }

            return null;
        }

        /// <summary>
        /// Only a display name and the file path are set; the name is "Harness Definition in"
        /// followed by the file name of the schematic path.
        /// </summary>
        public IDMObject CreateLogicalObject(SignalHarness srcSignalHarness)
        {
            string documentPath = srcSignalHarness.GetSchematicFilePath();
            TWorkspaceObjectId objectId = TWorkspaceObjectId.etWire;
            string netName = $"Harness Definition in {PathHelper.GetFileName(documentPath)}";
            return new FakeDMAdapter(documentPath, objectId, netName);
        }

        /// <summary>
        /// Searches harness nets only, using FindConnection with the harness id. It falls back to a
        /// placeholder when none matches.
        /// </summary>
        public IDMObject ResolveLogicalObject(SignalHarness srcSignalHarness)
        {
            if (TryGetLogicalDocument(srcSignalHarness, out DocumentLogicalAdapter document))
            {
                var resultNet = UDMUtils.GetObjectAdapters<HarnessNetAdapter>(document.DM_HarnessNetCount(), document.DM_HarnessNets)
                    .FirstOrDefault(harnessNet => FindConnection(harnessNet.Signal, srcSignalHarness.Id));
                return resultNet == null ? CreateLogicalObject(srcSignalHarness) : resultNet;
            }

            return null;
        }

        /// <summary>
        /// Unlike TryGetLogicalDocument, this returns whatever document the path lookup gives,
        /// without requiring a DocumentLogicalAdapter.
        /// </summary>
        public IDocument ResolveLogicalObject(SchematicData srcSchematic)
        {
            return project.GetDocumentByPath(srcSchematic.GetFilePath());
        }

        /// <summary>
        /// No document path is passed, and the kind is a file name. The display uses only the file
        /// name part, while the second string keeps the full name after "DocumentPath=".
        /// </summary>
        public IDMObject CreateLogicalObject(HarnessDefinitionInfo srcHarnessDefinitionInfo)
        {
            return new FakeDMAdapter(null, TWorkspaceObjectId.etFilename, $"Harness Definition in {System.IO.Path.GetFileName(srcHarnessDefinitionInfo.GetFileName())}", $"DocumentPath={srcHarnessDefinitionInfo.GetFileName()}");
        }

        /// <summary>
        /// The "as" cast makes this false both when the path lookup finds nothing and when it finds
        /// a document that is not a DocumentLogicalAdapter. Callers then return null.
        /// </summary>
        private bool TryGetLogicalDocument(CoreObject srcObject, out DocumentLogicalAdapter document)
        {
            document = project.GetDocumentByPath(srcObject.GetSchematicFilePath()) as DocumentLogicalAdapter;
            return document != null;
        }

        /// <summary>
        /// Buses are resolved as wide nets, not buses, because the callers search the resolved INet
        /// for net items. Any connection type other than net, bus or harness gives null. That
        /// includes a null result from the caller's GetObject lookup.
        /// </summary>
        private IDMObject ResolveLogicalObject(Connection srcConnection)
        {
            // The null-conditional call gives a null switch value when GetObject found no
            // connection, and null matches no case. The casts assume the reported connection type
            // matches the object's runtime type.
            switch (srcConnection?.GetConnectionType())
            {
                case ConnectionType.Net:
                    return ResolveLogicalObject((Net)srcConnection);
                case ConnectionType.Bus:
                    return ResolveLogicalObjectAsWideNet((Bus)srcConnection);
                case ConnectionType.SignalHarness:
                    return ResolveLogicalObject((SignalHarness)srcConnection);
            }

            return null;
        }

        /// <summary>
        /// Scans the signal's objects in order and stops at the first ConnectionLink with the given
        /// id. Objects of other types are ignored, and an empty signal gives false.
        /// </summary>
        private bool FindConnectionLink(SignalInfo signal, Layer2Id connectionLinkId)
        {
            foreach (ObjectInfo item in signal.Objects)
            {
                if (item.Value is ConnectionLink val && val.Id == connectionLinkId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks a name and location in a fixed priority. It uses the first non-empty net label
        /// first. Then, scanning connected pins in order, it uses the first component Pin, or a
        /// named sheet entry, cross sheet connector, port or power object. Otherwise it returns the
        /// default with an empty location. The out value is assigned on every path.
        /// </summary>
        private string DefineNetNameForCrossProbe(Connection connection, string defaultNetName, out string locationString)
        {
            var schematicData = this.schematics.Get(connection.GetSchematicId());

            if (schematicData != null)
            {
                // Labels that are not found in the schematic, or that have empty text, are
                // skipped, so a later label can still name the connection.
                var netlabelsIds = connection.GetNetLabelsIds();
                foreach (Layer2Id netLabelId in netlabelsIds)
                {
                    NetLabel netlabel = schematicData.GetObject<NetLabel>(netLabelId);
                    if (netlabel != null)
                    {
                        string netName = netlabel.Text;
                        if (netName.Length != 0)
                        {
                            locationString = string.Format("|LocX={0}|LocY={1}", netlabel.SchData.GetLocation().X, netlabel.SchData.GetLocation().Y);
                            return netName;
                        }
                    }
                }

                // A component Pin ends the scan at once, so a named port or sheet entry placed
                // after it in the list is not used.
                var connectedPins = connection.GetConnectedPins(schematicData.GetCoreObject);
                foreach (PinBase item in connectedPins)
                {
                    if (item is Pin srcPin)
                    {
                        string unitId = string.Empty;
                        // The slot suffix is added only for multipart owners whose pin has a
                        // non-zero owner part id. Otherwise the name is just "Net" with the
                        // designator, an underscore and the pin designator: pin 5 of U3 gives
                        // "NetU3_5".
                        if (srcPin.OwnerObject.IsMultiPart() && srcPin.SchData.GetOwnerPartId() != 0)
                        {
                            unitId = PartUtils.GetSlotId(srcPin.OwnerObject.CurrentPartId);
                        }

                        locationString = $"|LocX={srcPin.SchData.GetLocation().X}|LocY={srcPin.SchData.GetLocation().Y}";
                        return "Net" + srcPin.OwnerObject.Designator + unitId + "_" + srcPin.Designator;
                    }

                    // A sheet entry is a pin itself, so its own location is used. For the other
                    // kinds the location comes from the owning object. Unnamed items are skipped
                    // and the scan continues.
                    if (item is SheetEntry || item.OwnerObject is CrossSheetConnector || item.OwnerObject is Port || item.OwnerObject is PowerObject)
                    {
                        string tempName = item.GetName();
                        if (tempName.Length != 0)
                        {
                            locationString = string.Format("|LocX={0}|LocY={1}", item is SheetEntry ? string.Format("{0}", item.Location.X) : string.Format("{0}", item.OwnerObject.Location.X), item is SheetEntry ? string.Format("{0}", item.Location.Y) : string.Format("{0}", item.OwnerObject.Location.Y));
                            return tempName;
                        }
                    }
                }
            }

            // Reached when the schematic is missing or no label or pin yields a name. The caller's
            // default pattern is returned with an empty location, so the joined string is just
            // that pattern.
            locationString = string.Empty;
            return defaultNetName;
        }
    }
}
