using System;
using System.Collections.Generic;
using System.Linq;

using Rt_Schematic;
using RT_Workspace;

using Melnotro.Sch.Core.Collectors;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model;

using Melnotro.Sch.Data.Project.Project;

using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.SignalTrace;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.SignalCreator.Signals
{
    /// <summary>
    /// Builds the part of a signal that lies on one schematic sheet at one hierarchy path: walks the
    /// connection links of the sheet, joined through same-sheet net labels, power objects, ports and
    /// off-sheet connectors, collects pins and objects and picks the best name. The project-wide
    /// inputs and the shared state come from the global creator that owns it.
    /// </summary>
    public class LocalSignalsCreator : SignalsCreator
    {
        private readonly GlobalSignalsCreator globalSignalsCreator;
        private readonly SchematicData schematic;
        private HierarchyPath hierarchyPath = HierarchyPath.Empty;

        public LocalSignalsCreator(GlobalSignalsCreator globalSignalsCreator, SchematicData schematic,
            VisitedObjectsManager visitedObjectsManager, ConnectionNameGenerator connectionNameGenerator,
            Dictionary<HierarchyObjId, PinInfo> pinToPinInfo, HashSet<Layer2Id> refusedObjectsIds)
            : base(visitedObjectsManager, connectionNameGenerator, pinToPinInfo, refusedObjectsIds)
        {
            this.globalSignalsCreator = globalSignalsCreator;
            this.schematic = schematic;
        }

        #region Project-wide inputs of the global creator

        public override ProjectData Project => this.globalSignalsCreator.Project;
        public override ProjectOptions ProjectOptions => this.globalSignalsCreator.ProjectOptions;
        public override TFlattenMode HierarchyModeForCompile => this.globalSignalsCreator.HierarchyModeForCompile;
        public override ConnectionNameProvider ConnectionNameProvider => this.globalSignalsCreator.ConnectionNameProvider;
        public override ProjectHierarchies Hierarchies => this.globalSignalsCreator.Hierarchies;
        public override ProjectStructure Structure => this.globalSignalsCreator.Structure;
        public override ProjectScopeObjectsCollector ProjectScopeObjectsCollector => this.globalSignalsCreator.ProjectScopeObjectsCollector;
        public override LocalPowerObjectsCollector LocalPowerObjectsCollector => this.globalSignalsCreator.LocalPowerObjectsCollector;

        #endregion

        #region SignalsCreator's abstract methods

        public override bool IsLocal() { return true; }

        public override SchematicData GetSchematic(Layer2Id schematicId)
        {
            return this.globalSignalsCreator.GetSchematic(schematicId);
        }

        protected override void ClearState(CoreObject initSourceObject, HierarchyPath initHierarchyPath)
        {
            this.ClearState();
            this.hierarchyPath = initHierarchyPath ?? HierarchyPath.Empty;
            this.SignalNameInfo = SignalsCreatorUtils.GetDefaultSignalNameInfo(this.ConnectionNameProvider, initSourceObject, this.hierarchyPath);
        }

        /// <summary>
        /// A connected pin is traced through its connection link; an unconnected one makes a signal
        /// of its own, named after the pin (or after its hidden net).
        /// </summary>
        public override SignalInfo CreateSignal(Pin pin, HierarchyPath hierarchyPath)
        {
            ClearState(pin, hierarchyPath);

            ConnectionLink connectionLink = pin.HasConnection() ? this.schematic.GetConnectionLink(pin.GetConnectionId()) : null;
            if (connectionLink != null)
            {
                this.CreationSignalType = GetSignalType(connectionLink, -1, null);
                TraceConnectionLink(connectionLink, hierarchyPath, -1, null, null);
            }
            else
            {
                VisitPin(Tuple.Create(pin, hierarchyPath));
                if (pin is HiddenPin hiddenPin)
                    TraceHiddenNet(hiddenPin.GetHiddenNetName(), new OutLinkInfo(Layer3Id.Create(), TObjectId.ePin, pin, hierarchyPath));
                else
                    CollectPinName(new ConnectionLink(Layer2Id.Empty, ConnectionType.eNet), pin, hierarchyPath);
            }

            this.SignalFullNameInfo = this.Utils.GetSignalFullName(this.SignalNameInfo);
            return CreateSignal();
        }

        public override SignalInfo CreateSignal(HarnessEntry harnessEntry, HierarchyPath hierarchyPath)
        {
            ClearState(harnessEntry, hierarchyPath);

            this.VisitedObjectsManager.Visit(TObjectId.eHarnessEntry, harnessEntry, hierarchyPath);
            ConnectionLink connectionLink = harnessEntry.HasConnection() ? this.schematic.GetConnectionLink(harnessEntry.GetConnectionId()) : null;
            if (connectionLink != null)
            {
                this.CreationSignalType = GetSignalType(connectionLink, null, null);
                TraceConnectionLink(connectionLink, hierarchyPath, null, null, null);
            }

            this.SignalFullNameInfo = this.Utils.GetSignalFullName(this.SignalNameInfo);
            return CreateSignal();
        }

        /// <summary>
        /// Continues a signal that the global creator reached on this sheet through the given out
        /// link; the kind of signal being built is kept.
        /// </summary>
        public override SignalInfo CreateSignal(OutLinkInfo outLink, SignalType creationSignalType = SignalType.eNormal)
        {
            ClearState(outLink.Value, outLink.HierarchyPath);
            this.CreationSignalType = creationSignalType;

            var queue = new List<OutLinkInfo>();
            this.VisitedObjectsManager.Visit(outLink);
            this.VisitedObjectsManager.UpdateIfNeeded(outLink);
            TraceOutLink(outLink, queue);
            TraceQueue(queue);

            this.SignalFullNameInfo = this.Utils.GetSignalFullName(this.SignalNameInfo);
            return CreateSignal();
        }

        /// <summary>
        /// Hidden pins of one sheet and path joined by their hidden net name, together with the
        /// power objects and labels of that name on the sheet.
        /// </summary>
        public override SignalInfo CreateSignal(string hiddenNetName, List<PinInfo> alternateHiddenPins)
        {
            PinInfo first = alternateHiddenPins.FirstOrDefault();
            ClearState(first?.Value, first?.HierarchyPath);

            foreach (PinInfo pinInfo in alternateHiddenPins)
                VisitPin(Tuple.Create(pinInfo.Value, pinInfo.HierarchyPath));

            if (first != null)
                TraceHiddenNet(hiddenNetName, new OutLinkInfo(Layer3Id.Create(), TObjectId.ePin, first.Value, first.HierarchyPath));

            this.SignalFullNameInfo = this.Utils.GetSignalFullName(this.SignalNameInfo);
            return CreateSignal();
        }

        protected override void CalculateSignal(ConnectionLink connectionLink, HierarchyPath hierarchyPath,
            int? repeatValue = null, int? busSignalIndex = -1, HarnessEntriesPath harnessEntriesPath = null)
        {
            this.hierarchyPath = hierarchyPath;
            this.CreationSignalType = GetSignalType(connectionLink, busSignalIndex, harnessEntriesPath);
            TraceConnectionLink(connectionLink, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue);
            this.SignalFullNameInfo = this.Utils.GetSignalFullName(this.SignalNameInfo);
        }

        protected override SignalInfo CreateSignal()
        {
            SignalContext context = CreateSignalContext();
            LocalSignalInfo signal = new LocalSignalInfo(Layer3Id.Create(), this.SignalFullNameInfo, context, this.schematic, this.hierarchyPath);

            foreach (Tuple<Pin, HierarchyPath> pin in this.VisitedPins)
                signal.AddPin(GetPinInfo(pin.Item1, pin.Item2, this.Hierarchies));

            signal.AddObjects(this.VisitedObjectsManager.GetVisitedObjects());

            // Same rule as for the global signal: only pins, and all of them hidden.
            if (signal.Objects.Count == 0)
            {
                IReadOnlyList<PinInfo> pinInfos = signal.GetPins(true);
                signal.IsHidden = pinInfos.Count != 0 && pinInfos.All(pin => pin.Value.IsHidden());
            }

            if (this.SignalFullNameInfo.HasAutogeneratedFullName)
            {
                this.ConnectionNameGenerator.ConfirmUseOfAutogeneratedName(this.SignalNameInfo.SignalName.SourceConnectionLinkId,
                    this.SignalNameInfo.SignalNamerPriorities.HierarchyPath, this.SignalNameInfo.SignalName is SignalNameFromBus);
            }

            return signal;
        }

        #endregion

        #region Trace

        /// <summary>
        /// Net links carry one net; bus and harness links carry the whole bus (-1), its wide form
        /// (-2) or one member (an index from 0). A harness link without entries path is the harness.
        /// </summary>
        private static SignalType GetSignalType(ConnectionLink connectionLink, int? busSignalIndex, HarnessEntriesPath harnessEntriesPath)
        {
            if (connectionLink.Is(ConnectionType.eNet))
                return SignalType.eNormal;

            if (connectionLink.Is(ConnectionType.eSignalHarness) && harnessEntriesPath == null && (!busSignalIndex.HasValue || busSignalIndex == -1))
                return SignalType.eHarness;

            if (!busSignalIndex.HasValue)
                return SignalType.eNormal;

            return busSignalIndex.Value switch
            {
                -2 => SignalType.eWide,
                -1 => SignalType.eBus,
                _ => SignalType.eSub
            };
        }

        private static TObjectId GetConnectionLinkType(ConnectionLink connectionLink)
        {
            if (connectionLink.Is(ConnectionType.eBus))
                return TObjectId.eBus;
            return connectionLink.Is(ConnectionType.eSignalHarness) ? TObjectId.eSignalHarness : TObjectId.eWire;
        }

        private void TraceConnectionLink(ConnectionLink connectionLink, HierarchyPath hierarchyPath, int? busSignalIndex,
            HarnessEntriesPath harnessEntriesPath, int? repeatValue)
        {
            var queue = new List<OutLinkInfo>();
            VisitConnectionLink(connectionLink, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue, queue);
            TraceQueue(queue);
        }

        /// <summary>
        /// Out links found on the way are traced in turn; tracing adds new ones to the end.
        /// </summary>
        private void TraceQueue(List<OutLinkInfo> queue)
        {
            for (int i = 0; i < queue.Count; ++i)
                TraceOutLink(queue[i], queue);
        }

        private void VisitConnectionLink(ConnectionLink connectionLink, HierarchyPath hierarchyPath, int? busSignalIndex,
            HarnessEntriesPath harnessEntriesPath, int? repeatValue, List<OutLinkInfo> queue)
        {
            if (connectionLink == null || connectionLink.IsEmpty())
                return;

            // A net carries no bus member, so the bus creation indices mean nothing on it.
            if (connectionLink.Is(ConnectionType.eNet) && busSignalIndex.HasValue && busSignalIndex.Value.IsWideOrBusSignalCreationIndex())
                busSignalIndex = null;

            TObjectId linkType = GetConnectionLinkType(connectionLink);
            if (!this.VisitedObjectsManager.Visit(linkType, connectionLink, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue))
                return;

            CollectConnectionLinkName(connectionLink, hierarchyPath, busSignalIndex, harnessEntriesPath);

            foreach (PinBase pin in connectionLink.GetConnectedPinsActive(this.schematic))
            {
                OutLinkInfo outLink = null;
                switch (pin)
                {
                    case SheetEntry sheetEntry:
                        // Local mode: the entry is only recorded; the global creator goes through it.
                        TraceHelper.CollectSheetEntries(this, this.schematic, sheetEntry,
                            new OutLinkInfo(Layer3Id.Empty, linkType, connectionLink, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue), queue);
                        continue;
                    case Pin partPin when partPin.OwnerObject is Part:
                        VisitPin(Tuple.Create(partPin, hierarchyPath));
                        continue;
                }

                switch (pin.OwnerObject)
                {
                    case Port port:
                        outLink = new PortInfo(Layer3Id.Create(), port, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue);
                        break;
                    case PowerObject powerObject:
                        outLink = new OutLinkInfo(Layer3Id.Create(), TObjectId.ESchPowerObject, powerObject, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue);
                        break;
                    case CrossSheetConnector crossSheetConnector:
                        outLink = new OutLinkInfo(Layer3Id.Create(), TObjectId.eCrossSheetConnector, crossSheetConnector, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue);
                        break;
                }

                if (outLink != null && this.VisitedObjectsManager.Visit(outLink))
                    queue.Add(outLink);
            }

            foreach (ITraceObject traceObject in connectionLink.GetTraceObjectsActive(this.schematic))
            {
                if (traceObject is NetLabel netLabel)
                {
                    var outLink = new OutLinkInfo(Layer3Id.Create(), TObjectId.eNetLabel, netLabel, hierarchyPath, busSignalIndex, harnessEntriesPath, repeatValue);
                    if (this.VisitedObjectsManager.Visit(outLink))
                        queue.Add(outLink);
                }
            }

            foreach (DirectiveObject directiveObject in connectionLink.GetDirectiveObjectsWithTheseFromBlanketsActive<DirectiveObject>(this.schematic, true))
                this.VisitedObjectsManager.Visit(directiveObject.GetDirectiveType(), directiveObject, hierarchyPath);
        }

        /// <summary>
        /// Finds the objects of this sheet the out link joins by name, then goes on into the
        /// connection links of the out link's object.
        /// </summary>
        private void TraceOutLink(OutLinkInfo outLink, List<OutLinkInfo> queue)
        {
            HierarchyPath path = outLink.HierarchyPath;
            switch (outLink.Value)
            {
                case NetLabel netLabel:
                    {
                        BusSignals busSignals = outLink.RepeatValue is int num ? BusSignals.CreateFromNonBusLabel(netLabel.Text + num) : netLabel.Signals.Value;
                        TraceHelper.CollectNetLabels(this, this.schematic, busSignals, outLink, queue);
                        TraceHelper.CollectPowerObjectsAndHiddenPinsFromLabel(this, this.schematic, busSignals.RawText, outLink, this.HierarchyModeForCompile, queue);
                        if (!ShouldBeTreatedAsFloating(netLabel))
                        {
                            foreach (Layer2Id connectionId in netLabel.GetConnectionsIds())
                                VisitConnectionLink(this.schematic.GetConnectionLink(connectionId), path, outLink.BusSignalIndex, outLink.HarnessEntriesPath, outLink.RepeatValue, queue);
                        }
                    }
                    break;
                case PowerObject powerObject:
                    TraceHelper.CollectPowerObjectsAndHiddenPins(this, this.schematic, powerObject.GetName(), outLink, queue);
                    TraceHelper.CollectNetLabels(this, this.schematic, powerObject.GetPin().Signals.Value, outLink, queue);
                    VisitPinConnection(powerObject.GetPin(), outLink, queue);
                    break;
                case CrossSheetConnector crossSheetConnector:
                    TraceHelper.CollectCrossSheets(this, this.schematic, crossSheetConnector.GetName(), outLink, queue);
                    VisitPinConnection(crossSheetConnector.GetPin(), outLink, queue);
                    break;
                case Port port:
                    TraceHelper.CollectPorts(this, this.schematic, port.GetPin1().Signals.Value, outLink, queue, true);
                    VisitPinConnection(port.GetPin1(), outLink, queue);
                    VisitPinConnection(port.GetPin2(), outLink, queue);
                    break;
                case SheetEntry sheetEntry:
                    VisitPinConnection(sheetEntry, outLink, queue);
                    break;
                case HiddenPin hiddenPin:
                    VisitPin(Tuple.Create((Pin)hiddenPin, path));
                    TraceHiddenNet(hiddenPin.GetHiddenNetName(), outLink);
                    break;
                case Pin pin:
                    VisitPin(Tuple.Create(pin, path));
                    if (!VisitPinConnection(pin, outLink, queue))
                        CollectPinName(new ConnectionLink(Layer2Id.Empty, ConnectionType.eNet), pin, path);
                    break;
            }
        }

        private bool VisitPinConnection(PinBase pin, OutLinkInfo outLink, List<OutLinkInfo> queue)
        {
            if (pin == null || !pin.HasConnection())
                return false;

            VisitConnectionLink(this.schematic.GetConnectionLink(pin.GetConnectionId()), outLink.HierarchyPath, outLink.BusSignalIndex,
                outLink.HarnessEntriesPath, outLink.RepeatValue, queue);
            return true;
        }

        /// <summary>
        /// A hidden net is named after itself, at the rank of power objects, and joins the power
        /// objects, hidden pins and labels of that name on the sheet.
        /// </summary>
        private void TraceHiddenNet(string hiddenNetName, OutLinkInfo srcOutLink)
        {
            TryToUpgradeSignalNameInfo(new SignalName(hiddenNetName, srcOutLink.Value),
                new SignalNamerPriorities(this.ConnectionNameProvider.GetObjectPriority(TObjectId.ePowerObject), srcOutLink.HierarchyPath));

            var queue = new List<OutLinkInfo>();
            TraceHelper.CollectPowerObjectsAndHiddenPins(this, this.schematic, hiddenNetName, srcOutLink, queue);
            TraceHelper.CollectNetLabels(this, this.schematic, BusSignals.CreateFromNonBusLabel(hiddenNetName), srcOutLink, queue);
            TraceQueue(queue);
        }

        #endregion

        #region Naming

        /// <summary>
        /// Bus links are named by their bus (a member index picks the member's name); net and
        /// harness links by the best of their pins and labels.
        /// </summary>
        private void CollectConnectionLinkName(ConnectionLink connectionLink, HierarchyPath hierarchyPath, int? busSignalIndex,
            HarnessEntriesPath harnessEntriesPath)
        {
            ConnectionNameProvider provider = this.ConnectionNameProvider;
            Func<string> autogeneratedNameProvider = () => GetAutogeneratedName(connectionLink.Id, hierarchyPath);

            if (connectionLink.Is(ConnectionType.eBus))
            {
                SignalName busName = ConnectionSignalUtils.GetBusName(connectionLink, this.schematic, hierarchyPath,
                    provider.LowestPossibleObjectPriority, provider.HighestPossibleObjectPriority, provider.NameProvidersList, autogeneratedNameProvider);
                if (busName.Value.Length == 0)
                    return;

                int priority = busName.SourceObject != null ? provider.GetObjectPriority(busName.SourceObject, 0) : provider.LowestPossibleObjectPriority;
                BusSignals signals = BusSignals.Create(busName.Value);
                SignalName signalName = busSignalIndex.HasValue && !busSignalIndex.Value.IsWideOrBusSignalCreationIndex() && signals.IsIndexInRange(busSignalIndex.Value)
                    ? new SignalNameFromBus(signals.GetSignalName(busSignalIndex.Value), busName.SourceObject, connectionLink.Id, busName.IsAutogenerated, signals, busSignalIndex.Value)
                    : busName;
                TryToUpgradeSignalInformation(signalName, new SignalNamerPriorities(priority, hierarchyPath), signals.Count(), signals.GetOffset());
                return;
            }

            if (connectionLink.Is(ConnectionType.eSignalHarness) && harnessEntriesPath != null)
            {
                SignalName harnessName = ConnectionSignalUtils.GetSignalHarnessName(connectionLink, this.schematic, harnessEntriesPath, busSignalIndex);
                if (harnessName.Value.Length != 0)
                {
                    TryToUpgradeSignalNameInfo(harnessName, new SignalNamerPriorities(
                        provider.GetObjectPriority(TObjectId.eNetLabel, busSignalIndex), hierarchyPath));
                }
                return;
            }

            List<PinBase> pins = connectionLink.GetConnectedPinsActive(this.schematic).ToList();
            if (pins.Count == 0)
            {
                SignalName labelName = ConnectionSignalUtils.GetConnectionNameFromNetLabel(connectionLink, null, this.schematic, hierarchyPath);
                if (labelName.Value.Length != 0)
                    TryToUpgradeSignalNameInfo(labelName, new SignalNamerPriorities(provider.GetObjectPriority(TObjectId.eNetLabel), hierarchyPath));
                return;
            }

            foreach (PinBase pin in pins)
                CollectPinName(connectionLink, pin, hierarchyPath);
        }

        /// <summary>
        /// The name providers of the first half of the list (the non-bus ones), highest first; the
        /// first one that names the pin gives the candidate, ranked by its place in the list.
        /// </summary>
        private void CollectPinName(ConnectionLink connectionLink, PinBase pin, HierarchyPath hierarchyPath)
        {
            var providers = this.ConnectionNameProvider.NameProvidersList;
            Func<string> autogeneratedNameProvider = () => GetAutogeneratedName(connectionLink.Id, hierarchyPath);

            for (int index = providers.Count / 2 - 1; index >= 0; --index)
            {
                SignalName signalName = providers[index](connectionLink, pin, this.schematic, hierarchyPath, autogeneratedNameProvider, false);
                if (signalName.Value.Length != 0)
                {
                    TryToUpgradeSignalNameInfo(signalName, new SignalNamerPriorities(index, hierarchyPath));
                    return;
                }
            }
        }

        #endregion

        #region Predicates: on its own sheet only

        public override Func<Layer2Id, bool> GetPredicateToGetPorts(Layer2Id schematicId)
        {
            return SignalsCreatorUtils.GetPredicateEqual(this.schematic.Id);
        }

        public override Func<Layer2Id, bool> GetPredicateToGetPowerObjects(string srcNetLabelText, Layer2Id schematicId)
        {
            return SignalsCreatorUtils.GetPredicateEqual(this.schematic.Id);
        }

        public override Func<Layer2Id, bool> GetPredicateToGetNetLabels(string srcPowerObjectName, Layer2Id schematicId)
        {
            return SignalsCreatorUtils.GetPredicateEqual(this.schematic.Id);
        }

        public override Func<Layer2Id, bool> GetPredicateToGetCrossSheetConnectors(Layer2Id schematicId, HierarchyPath hierarchyPath)
        {
            return SignalsCreatorUtils.GetPredicateEqual(this.schematic.Id);
        }

        #endregion
    }
}
