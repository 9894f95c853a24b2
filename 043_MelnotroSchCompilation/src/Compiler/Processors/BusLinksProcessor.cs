/*
 * Compiles every bus connection link of the project into a bus signal, once for each hierarchy
 * path of its schematic. Process walks the links and hands each one to ProcessBusLink.
 * ProcessBusLink creates the bus signal, turns each connection link in it into a wide signal
 * through CreateWideSignal, and has ProcessBusLinkSignals create or reuse one sub-signal per bus
 * member. Visits are kept in the shared CompilationState under an index: -1 for the bus link, -2
 * for its wide signal and 0 or more for members. A link already absorbed by another bus is
 * therefore skipped. Before it is stored in CompiledData, the bus signal may be rebuilt with the
 * combined index range and kind of its wide signals.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Common;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Packs.DataModel;
using Melnotro.Sch.Core.Services;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;
using Melnotro.Sch.Compilation.Model;

using Rt_Object.Core;
using Rt_Schematic;
using Rt_Util;

using static Melnotro.Sch.Compilation.Compiler.Processors.ProcessorsUtils;
using static Melnotro.Sch.SignalCreator.Utils.ConnectionSignalUtils;

#endregion

namespace Melnotro.Sch.Compilation.Compiler.Processors
{
    /// <summary>
    /// Besides the two injected collaborators it keeps no state; all per-run bookkeeping lives in
    /// the CompilationState passed to Process.
    /// </summary>
    public class BusLinksProcessor : IObjectsProcessor
    {
        private readonly SignalsCreator signalsCreator;

        private readonly CompiledData compiledData;

        public BusLinksProcessor(SignalsCreator signalsCreator, CompiledData compiledData)
        {
            this.signalsCreator = signalsCreator;

            this.compiledData = compiledData;
        }


        public void Process(CompilationState compilationState)
        {
            // Links are handled in the order the project returns them, so a link reached earlier
            // through another bus's signal is dropped by the visit check in ProcessBusLink.
            foreach (var busLink in compiledData.Project.GetConnectionLinksByType(ConnectionType.Bus))
            {
                foreach (var hierarchyPath in compiledData.Hierarchies.GetAllHierarchy(busLink.GetSchematicId()))
                {
                    ProcessBusLink(busLink, hierarchyPath, compilationState);
                }
            }
        }

        private void ProcessBusLink(ConnectionLink busLink, HierarchyPath hierarchyPath, CompilationState compilationState)
        {
            var schematic = this.signalsCreator.GetSchematic(busLink.GetSchematicId());

            // Index -1 marks the visit of the bus link itself, so nothing is produced for a link
            // that an earlier bus signal already absorbed at this path, or for one the compile
            // masks hide.
            if (compilationState.VisitedConnectionLinks.Contains(CompilationState.CreateConnectionLinkVisit(busLink, hierarchyPath, -1))
                || schematic.GetCompileMasksCollector().IsMasked(busLink, schematic.GetCoreObject))
            {
                return;
            }

            // i když nemá aktivní trace objekt -> nechci projít cyklem -> přímo refuse

            if (!busLink.HasAnyTraceObjectActive(schematic))
            {
                // With no active trace object the link gets no signal; instead each trace object
                // that GetTraceObjectsActive returns with the true flag is refused in the signals
                // creator.
                foreach (var traceObject in busLink.GetTraceObjectsActive(schematic, true))
                {
                    this.signalsCreator.RefuseObject(traceObject.Id);
                }
                return;
            }

            var busSignal = this.signalsCreator.CreateSignal(busLink, hierarchyPath);

            if (busSignal.Context is BusSignalContext busContext)
            {
                var wideSignalContexts = new Dictionary<Layer3Id, WideSignalContext>();

                // The source link id is read from the name info of the signal just created, so
                // this step must follow CreateSignal.
                var srcBusLinkId = this.signalsCreator.GetSignalNameInfo().SignalName.SourceConnectionLinkId;

                // First throws if the source link is not among the signal's objects.
                var zeroBusLink = busSignal.Objects.First(objInfo => objInfo.Value.Id.Equals(srcBusLinkId));

                var onlyOneBusLink = false;
                // The source link is put in front so its wide signal is built first. It also
                // appears again inside Objects, so the flag below lets only its first occurrence
                // at that hierarchy path through.
                foreach (var objInfo in new[] { zeroBusLink }.Concat(busSignal.Objects))
                {
                    if (objInfo.Value is ConnectionLink connLink)
                    {
                        if (objInfo.Value.Id.Equals(srcBusLinkId) && objInfo.HierarchyPath.Equals(zeroBusLink.HierarchyPath))
                        {
                            if (onlyOneBusLink)
                            {
                                continue;
                            }
                            else
                            {
                                onlyOneBusLink = true;
                            }
                        }
                        // Every ConnectionLink object is marked visited, including those whose
                        // Type is not eConnectionLink and which therefore get no wide signal.
                        compilationState.AddVisitedConnectionLink(objInfo, connLink, busSignal);

                        if (objInfo.Type == TObjectId.eConnectionLink)
                        {
                            // Null when this link already has a wide signal (its -2 visit exists)
                            // or has no active trace object.
                            var wideSignal = CreateWideSignal(objInfo, connLink, compilationState);

                            // there should always be a wide signal in our case
                            // but some objects may be missing in the bus. In such case wideSignal can be null
                            if (wideSignal is object)
                            {
                                // Members are created before the wide signal is stored and copied,
                                // so its context already lists their sub-signal ids at that point.
                                this.ProcessBusLinkSignals(objInfo, wideSignal, compilationState);

                                this.compiledData.AddWideSignal(wideSignal);
                                
                                CopyWideSignalSubSignalsToBusSignal(busSignal, wideSignal, wideSignalContexts);
                                busContext.AddWideSignalId(wideSignal.Id);

                                TryConnectBusAndWideSignalsLocally(busSignal as GlobalSignalInfo, wideSignal as GlobalSignalInfo, wideSignalContexts);
                            }
                        }
                    }
                }
                // When the merged kind is a real direction, the signal is replaced by one with the
                // merged range. Each local signal of a global one is converted the same way, and
                // it stays as it was when its own conversion returns false.
                if (TryGetBusSignalInFinalForm(busSignal, wideSignalContexts, out var busSignalInFinalForm))
                {
                    // change the signal in signalInfos
                    if (busSignal is GlobalSignalInfo globalSignalBefore && busSignalInFinalForm is GlobalSignalInfo globalSignalAfter)
                    {
                        foreach (LocalSignalInfo localSignalBefore in globalSignalBefore.LocalSignals)
                        {
                            TryGetBusSignalInFinalForm(localSignalBefore, wideSignalContexts, out var localSignalAfter);
                            globalSignalAfter.AddLocalSignal(localSignalAfter as LocalSignalInfo);
                        }
                    }
                    busSignal = busSignalInFinalForm;
                }
            }

            // Stored in every case, whether or not the context was a BusSignalContext or the
            // signal was rebuilt.
            this.compiledData.AddBusSignal(busSignal);
        }


        /// <summary>
        /// Splits the bus name of one link into members and gives the wide signal one sub-signal
        /// per member index; a link that is not a ConnectionLink, or a signal without a
        /// WideSignalContext, is ignored.
        /// </summary>
        private void ProcessBusLinkSignals(ObjectInfo busSignalBusLink, SignalInfo wideSignal, CompilationState compilationState)
        {
            if (!(busSignalBusLink.Value is ConnectionLink busLink) || !(wideSignal.Context is WideSignalContext wideSignalContext))
            {
                return;
            }

            var connectionNameProvider = this.signalsCreator.ConnectionNameProvider;
            var busSignals = GetBusSignalsFromSignalName(
                GetBusName(
                busLink,
                this.signalsCreator.GetSchematic(busLink.GetSchematicId()),
                busSignalBusLink.HierarchyPath,
                connectionNameProvider.LowestPossibleObjectPriority,
                connectionNameProvider.HighestPossibleObjectPriority,
                connectionNameProvider.NameProvidersList,
                () => this.signalsCreator.GetAutogeneratedName(busLink.Id, busSignalBusLink.HierarchyPath)));

            for (int i = 0, count = busSignals?.Count() ?? 0; i < count; i++)
            {
                // Key of member i of this link at this path. When an earlier sub-signal registered
                // this key, that sub-signal is reused instead of creating a duplicate.
                var visitNotation = CompilationState.CreateBusLinkVisit(busSignalBusLink.Value.Id, busSignalBusLink.HierarchyPath, i);
                // To prevent same signal with the same index given more times
                if (compilationState.BusLinkVisitToSubSignal.TryGetValue(visitNotation, out var existingSubSignal))
                {
                    wideSignalContext.AddSubSignalId(existingSubSignal.Id);
                    TryConnectSubAndWideSignalsLocally(existingSubSignal as GlobalSignalInfo, wideSignal as GlobalSignalInfo);
                }
                else
                {
                    // Passing busSignalIndex i makes CreateSignal build member i alone; the links
                    // and pins it visits are recorded against it in the compilation state.
                    var subSignalInfo = this.signalsCreator.CreateSignal(busLink, busSignalBusLink.HierarchyPath, busSignalIndex: i);
                    compilationState.AddVisitedConnectionLinks(subSignalInfo);
                    compilationState.AddVisitedPins(this.signalsCreator.GetVisitedPins(), subSignalInfo);
                    if (subSignalInfo.Context is SubSignalContext subSignalContext)
                    {
                        subSignalContext.SetWideSignalId(wideSignal.Id);
                    }
                    wideSignalContext.AddSubSignalId(subSignalInfo.Id);
                    TryConnectSubAndWideSignalsLocally(subSignalInfo as GlobalSignalInfo, wideSignal as GlobalSignalInfo);
                    this.compiledData.AddSignal(subSignalInfo);
                    // Each connection link in the new sub-signal that carries a bus index is
                    // registered under its own id, path and index. A later link whose member 2
                    // lands on this same key then maps back to this sub-signal.
                    foreach (var obj in subSignalInfo.Objects)
                    {
                        if (obj.Type == TObjectId.eConnectionLink)
                        {
                            var busSignalIndex = obj.BusSignalIndex;

                            if (busSignalIndex is object)
                            {
                                var busLinkVisitNotation = CompilationState.CreateBusLinkVisit(obj.Value.Id, obj.HierarchyPath, busSignalIndex.Value);
                                compilationState.BusLinkVisitToSubSignal.Add(busLinkVisitNotation, subSignalInfo);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the wide signal (index -2) for one link at one path and marks its links visited,
        /// so the same wide signal is never built twice.
        /// </summary>
        private SignalInfo CreateWideSignal(ObjectInfo busLinkObjectInfo, ConnectionLink busLink, CompilationState compilationState)
        {
            var notation = CompilationState.CreateConnectionLinkVisit(busLink, busLinkObjectInfo.HierarchyPath, -2);

            if (compilationState.VisitedConnectionLinks.Contains(notation))
            {
                return null;
            }

            var schematic = this.signalsCreator.GetSchematic(busLink.GetSchematicId());
            if (busLink.HasAnyTraceObjectActive(schematic))
            {
                var wideSignal = this.signalsCreator.CreateSignal(busLink, busLinkObjectInfo.HierarchyPath, busSignalIndex: -2);
                compilationState.AddVisitedConnectionLinks(wideSignal);
                return wideSignal;
            }
            return null;
        }

        // Method handles conversion between wide signal contexts which are original for buses and wide signal contexts dictionary with updated values
        private bool TryGetBusSignalInFinalForm(SignalInfo busSignal, IReadOnlyDictionary<Layer3Id, WideSignalContext> wideSignalsContexts, out SignalInfo newBusSignal)
        {
            if (busSignal.Context is BusSignalContext busSignalContext)
            {
                // -1 means no value yet, and a bound equal to -1 in a wide context is left out of
                // the merge.
                int currMinIndex = -1;
                int currMaxIndex = -1;
                var currKind = TBusKind.eNoBus;

                foreach (var wideSignalsId in busSignalContext.WideSignalsIds)
                {
                    if (wideSignalsContexts.TryGetValue(wideSignalsId, out var wideSignalContext))
                    {
                        var wideSignalMinIndex = wideSignalContext.Offset;
                        // For example, contexts with Offset 0, Width 8 (0..7) and Offset 8, Width
                        // 4 (8..11) merge to min 0 and max 11; ids missing from the dictionary are
                        // skipped.
                        var wideSignalMaxIndex = wideSignalMinIndex + wideSignalContext.Width - 1;
                        var wideSignalKind = wideSignalContext.Kind;

                        if (wideSignalMinIndex != -1)
                        {
                            if (currMinIndex == -1 || wideSignalMinIndex < currMinIndex)
                            {
                                currMinIndex = wideSignalMinIndex;
                            }
                        }

                        if (wideSignalMaxIndex != -1)
                        {
                            if (currMaxIndex == -1 || wideSignalMaxIndex > currMaxIndex)
                            {
                                currMaxIndex = wideSignalMaxIndex;
                            }
                        }

                        if (wideSignalKind != TBusKind.eNoBus)
                        {
                            // Keeps the kind with the lowest underlying enum value among those
                            // that are not eNoBus.
                            if (currKind == TBusKind.eNoBus || wideSignalKind - currKind < 0)
                            {
                                currKind = wideSignalKind;
                            }
                        }
                    }
                }
                // With eNoBus or eNeitherWay the original signal is handed back and the result is
                // false.
                switch (currKind)
                {
                    case TBusKind.eNoBus:
                    case TBusKind.eNeitherWay:
                        break;
                    default:
                        {
                            newBusSignal = this.CreateNewBusSignal(busSignal, busSignalContext, currMinIndex, currMaxIndex, currKind);
                            return true;
                        }
                }
            }
            newBusSignal = busSignal;
            return false;
        }

        /// <summary>
        /// Copies the bus signal with the same id, objects, sub-signal ids and wide-signal ids, but
        /// with a new name and a context spanning the merged range.
        /// </summary>
        private SignalInfo CreateNewBusSignal(SignalInfo busSignal, BusSignalContext busSignalContext, int currMinIndex, int currMaxIndex, TBusKind currKind)
        {
            SignalFullNameInfo signalInfo;
            var busSignals = !busSignal.FullNameInfo.HasAutogeneratedFullName
                ? GetBusSignalsFromCoreObject(busSignal.FullNameInfo.SourceObject)
                : BusSignals.Create(busSignal.FullNameInfo.FullName);

            if (busSignals is object)
            {
                var indexString = string.Empty;
                if (currKind == TBusKind.eMinMax)
                {
                    // For min 0 and max 11, eMinMax gives "[0..11]", eMaxMin gives "[11..0]" and
                    // any other kind gives no index.
                    indexString = $"[{currMinIndex}..{currMaxIndex}]";
                }
                else if (currKind == TBusKind.eMaxMin)
                {
                    indexString = $"[{currMaxIndex}..{currMinIndex}]";
                }
                var busPrefix = busSignals.BusPrefix;
                string diffPairSuffix = string.Empty;
                DifferentialPairNameInfo diffPair = default;
                // A prefix that parses as a differential pair is split into name and suffix, which
                // go to the name info separately.
                if (TryParseSignalNameAsDiffPair(busPrefix, out diffPair))
                {
                    busPrefix = diffPair.Name;
                    diffPairSuffix = diffPair.DiffPairSuffix;
                }
                signalInfo = new SignalFullNameInfo(busPrefix, diffPairSuffix, indexString, busSignal.FullNameInfo);
            }
            else
            {
                // If no bus name parses, the old name is kept while the context is still replaced.
                signalInfo = busSignal.FullNameInfo;
            }

            // Width is max - min + 1, so 0..11 gives width 12 at offset 0; the prefix carries over
            // from the old context.
            var newContext = new BusSignalContext(currMaxIndex - currMinIndex + 1, currMinIndex, currKind, busSignalContext.Prefix);

            newContext.AddSubSignalsIds(busSignalContext.SubSignalsIds);
            newContext.AddWideSignalsIds(busSignalContext.WideSignalsIds);

            SignalInfo newBusSignal;
            // Local signals stay local, keeping their schematic data and hierarchy path; any other
            // signal becomes global.
            if (!(busSignal is LocalSignalInfo localSignal))
            {
                newBusSignal = new GlobalSignalInfo(busSignal.Id, signalInfo, newContext);
            }
            else
            {
                newBusSignal = new LocalSignalInfo(localSignal.Id, signalInfo, newContext, localSignal.SchematicData, localSignal.HierarchyPath);
            }
            newBusSignal.AddObjects(busSignal.Objects);
            return newBusSignal;
        }
    }
}
