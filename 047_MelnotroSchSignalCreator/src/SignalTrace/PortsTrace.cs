/*
 * Finds the schematic objects that a port connects to and appends them to a caller-owned output
 * list. GetOutLinks starts from a source port's signals and asks GetMatchingPorts for candidate
 * port occurrences across the project. It resolves those candidates through the creator's utils,
 * filters them, and lets GetOutLink decide for each destination port whether a link exists and
 * which bus signal index it carries. GetOutLinksFromPort goes up the hierarchy instead: it matches
 * a port name to sheet entries on parent sheet symbols and hands each match to SheetEntriesTrace.
 * Both methods only append to the list and never clear it.
 */
namespace Melnotro.Sch.SignalCreator.SignalTrace
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melnotro.Sch.Core.Collectors;
    using Melnotro.Sch.Core.Design;
    using Melnotro.Sch.Core.Interfaces;
    using Melnotro.Sch.Core.Model;
    using Melnotro.Sch.SignalCreator.Model;
    using Melnotro.Sch.SignalCreator.Project;
    using Melnotro.Sch.SignalCreator.Signals;

    using Rt_Schematic;

    public static class PortsTrace
    {
        /// <summary>
        /// Appends to dstOutLinks one link for each reachable port. The source link's bus signal
        /// index and harness path choose the connection type, and that type drives both the
        /// candidate search and the per-port link rules. In local mode a link is kept only when the
        /// visited-objects manager's Visit returns true; otherwise every accepted link is added.
        /// </summary>
        public static void GetOutLinks(
            BusSignals srcPortSignals,
            SignalsCreator signalsCreator,
            Func<Layer2Id, bool> predicateToGetPorts,
            OutLinkInfo srcOutLink,
            SchematicData schematicData,
            List<OutLinkInfo> dstOutLinks,
            bool matchByRawValueOnly)
        {
            SignalsCreatorUtils utils = signalsCreator.GetUtils();
            VisitedObjectsManager visitedObjectsManager = signalsCreator.GetVisitedObjectsManager();
            ConnectionType srcConnectionType = SignalsCreatorUtils.GetConnectionType(srcOutLink.BusSignalIndex, srcOutLink.HarnessEntriesPath);

            IEnumerable<(Layer2Id SchematicId, Layer2Id ObjectId)> portOccurrences = GetMatchingPorts(
                srcConnectionType,
                srcPortSignals,
                signalsCreator,
                predicateToGetPorts,
                srcOutLink.BusSignalIndex,
                matchByRawValueOnly);

            // GetObjectsToProcess turns the candidate occurrences into objects, each paired with
            // its schematic and hierarchy path, relative to the source schematic and path.
            foreach ((CoreObject obj, SchematicData sch, HierarchyPath hp) in utils.GetObjectsToProcess(
                         srcPortSignals.RawText,
                         TObjectId.ESchPort,
                         portOccurrences,
                         schematicData,
                         srcOutLink.HierarchyPath))
            {
                if (obj is not Port port)
                {
                    continue;
                }

                // With raw-value matching, a port whose signals differ from the source signals is
                // dropped, even if it was found under a matching name.
                if (matchByRawValueOnly && !port.Signals.Value.Equals(srcPortSignals))
                {
                    continue;
                }

                // Ports masked by the compile masks of their own schematic take no part in
                // tracing.
                if (sch.GetCompileMasksCollector().IsMasked(port))
                {
                    continue;
                }

                HierarchyPath dstHierarchyPath = hp;
                OutLinkInfo outLink = GetOutLink(srcConnectionType, srcPortSignals, port, dstHierarchyPath, srcOutLink.BusSignalIndex, srcOutLink.HarnessEntriesPath);

                // A null result means GetOutLink found no valid connection for this connection
                // type.
                if (outLink == null)
                {
                    continue;
                }

                if (!signalsCreator.IsLocal() || visitedObjectsManager.Visit(outLink))
                {
                    dstOutLinks.Add(outLink);
                }
            }
        }

        /// <summary>
        /// Goes up one hierarchy level. For each parent schematic that places schematicId under the
        /// same bottom channel value as the source path, it finds the sheet symbol's entries named
        /// after the port and traces each of them through SheetEntriesTrace.
        /// </summary>
        public static void GetOutLinksFromPort(
            string portName,
            SignalsCreator signalsCreator,
            OutLinkInfo srcOutLink,
            Layer2Id schematicId,
            List<OutLinkInfo> dstOutLinks,
            bool onlySheetEntries = false)
        {
            ProjectStructure structure = signalsCreator.Structure;
            SchematicEntry schematicEntry = structure.GetSchematicEntry(schematicId);

            ISchematicsCollection schematics = signalsCreator.Project.Schematics;

            var srcHierarchyPath = srcOutLink.HierarchyPath;
            var channelValue = srcHierarchyPath.GetBottomChannelValue();

            foreach (var parentSchematicInfo in structure.GetSchematicParentSchematicsInfos(schematicId, false)
                         .Where(x => x.ChannelValue == channelValue))
            {
                SchematicData parentSchematic = schematics.Get(parentSchematicInfo.ParentSchematicId);
                SheetSymbol sheetSymbol = parentSchematic.GetObject<SheetSymbol>(parentSchematicInfo.ParentSheetSymbolId);
                // The parent info can name a sheet symbol that GetObject does not return; such
                // parents are skipped.
                if (sheetSymbol == null)
                {
                    continue;
                }

                // Only the sheet symbol that sits at the bottom of the source path is followed, so
                // sibling instances of the same child schematic are not linked.
                if (!srcHierarchyPath.IsBottomOfPath(sheetSymbol, schematicEntry))
                {
                    continue;
                }

                // Operator precedence groups this as (plain name match and not a repeat entry) or
                // ("repeat(name)" match and a repeat entry). Both comparisons ignore case.
                foreach (SheetEntry sheetEntry1 in sheetSymbol.GetSheetEntries().Where(sheetEntry =>
                             sheetEntry.Designator.Equals(portName, StringComparison.OrdinalIgnoreCase) && !sheetEntry.IsRepeat() ||
                             sheetEntry.Designator.Equals($"repeat({portName})", StringComparison.OrdinalIgnoreCase) && sheetEntry.IsRepeat()))
                {
                    // Repeat entries are not followed when the source link already carries a bus
                    // signal index or a harness path.
                    if (sheetEntry1.IsRepeat() && (srcOutLink.BusSignalIndex.HasValue || srcOutLink.HarnessEntriesPath != null))
                    {
                        continue;
                    }

                    int? repeatValueToUse = Utils.ConnectionSignalUtils.GetRepeatValueToUse(
                        sheetEntry1,
                        sheetSymbol.GetDesignator(),
                        srcHierarchyPath.GetBottomDesignator(),
                        schematicEntry);
                    // This info only carries the path moved up one level, the index, the harness
                    // path and the repeat value into SheetEntriesTrace. That method builds the
                    // recorded entry with its own new id, so this one uses Layer3Id.Empty.
                    var newSheetEntryInfo = new SheetEntryInfo(
                        Layer3Id.Empty,
                        sheetEntry1,
                        srcHierarchyPath.MoveUp(),
                        srcOutLink.BusSignalIndex,
                        srcOutLink.HarnessEntriesPath,
                        repeatValueToUse);
                    SheetEntriesTrace.GetOutLinks(
                        sheetEntry1,
                        signalsCreator,
                        newSheetEntryInfo,
                        parentSchematic,
                        dstOutLinks,
                        onlySheetEntries);
                }
            }
        }

        /// <summary>
        /// Builds the candidate port occurrences for each connection type. Vector and
        /// BusSignal_Harness look up only the raw text. BusSignal_Vector starts with the raw-text
        /// occurrences and can add ports that share the bus prefix, then the port named after the
        /// single indexed signal. Concat only composes the sequences, and no duplicates are removed
        /// here.
        /// </summary>
        private static IEnumerable<(Layer2Id SchematicId, Layer2Id ObjectId)> GetMatchingPorts(
            ConnectionType srcConnectionType,
            BusSignals srcPortSignals,
            SignalsCreator signalsCreator,
            Func<Layer2Id, bool> predicateToGetPorts,
            int? busSignalIndex,
            bool matchByRawValueOnly)
        {
            ProjectScopeObjectsCollector projectScopeObjectsCollector = signalsCreator.ProjectScopeObjectsCollector;

            switch (srcConnectionType)
            {
                case ConnectionType.Vector:
                case ConnectionType.BusSignal_Harness:
                    return projectScopeObjectsCollector.GetPortOccurrences(srcPortSignals.RawText, predicateToGetPorts);

                case ConnectionType.BusSignal_Vector:
                    var occurrences = projectScopeObjectsCollector.GetPortOccurrences(srcPortSignals.RawText, predicateToGetPorts);
                    // With raw-value matching, no index, or an index of -2, only exact raw-text
                    // occurrences are used.
                    if (matchByRawValueOnly || !busSignalIndex.HasValue || busSignalIndex.Value == -2)
                    {
                        return occurrences;
                    }

                    IEnumerable<string> allSignalPortNames = projectScopeObjectsCollector.GetPortsNamesByBusPrefix(
                        srcPortSignals.BusPrefix,
                        predicateToGetPorts,
                        srcPortSignals.RawText);

                    foreach (string portName in allSignalPortNames)
                    {
                        occurrences = occurrences.Concat(projectScopeObjectsCollector.GetPortOccurrences(portName, predicateToGetPorts));
                    }

                    // An index of -1 stops after the bus-prefix ports and does not add a single
                    // named signal.
                    if (busSignalIndex.Value == -1)
                    {
                        return occurrences;
                    }

                    occurrences = occurrences.Concat(projectScopeObjectsCollector.GetPortOccurrences(
                        srcPortSignals.GetSignalName(busSignalIndex.Value),
                        predicateToGetPorts));
                    return occurrences;

                // Any other connection type yields no candidates, so GetOutLinks adds nothing.
                default:
                    return Enumerable.Empty<(Layer2Id, Layer2Id)>();
            }
        }

        /// <summary>
        /// Decides whether a destination port forms a link, and with what bus signal index and
        /// harness path; a null result means no link. Vector: a non-bus port links with no index,
        /// and a bus port links only if it contains the source raw text as a signal, using that
        /// signal's position. BusSignal_Harness: only non-bus ports link, and they carry the source
        /// index and harness path.
        /// </summary>
        private static OutLinkInfo GetOutLink(
            ConnectionType srcConnectionType,
            BusSignals srcPortSignals,
            Port dstPort,
            HierarchyPath dstHierarchyPath,
            int? busSignalIndex,
            HarnessEntriesPath harnessEntriesPath)
        {
            switch (srcConnectionType)
            {
                case ConnectionType.Vector:
                    if (!dstPort.Signals.Value.IsBusSignalsLabel())
                    {
                        return new PortInfo(Layer3Id.Create(), dstPort, dstHierarchyPath, null, null);
                    }

                    // GetSignalIdx returning -1 means the raw text is not among the destination's
                    // signals, so the code falls to break and returns null.
                    int signalIndex = dstPort.Signals.Value.GetSignalIdx(srcPortSignals.RawText);
                    if (signalIndex != -1)
                    {
                        return new PortInfo(Layer3Id.Create(), dstPort, dstHierarchyPath, signalIndex, null);
                    }

                    break;
                case ConnectionType.BusSignal_Vector:
                    if (dstPort.Signals.Value.IsBusSignalsLabel())
                    {
                        // With a usable index, the index is mapped from the source bus to the
                        // destination bus; a null mapping falls through to null.
                        if (busSignalIndex.HasValue && busSignalIndex.Value != -2)
                        {
                            if (TraceHelper.GetBusSignalIndexToUse(srcPortSignals, dstPort.Signals.Value, busSignalIndex.Value).HasValue)
                            {
                                return new PortInfo(
                                    Layer3Id.Create(),
                                    dstPort,
                                    dstHierarchyPath,
                                    TraceHelper.GetBusSignalIndexToUse(srcPortSignals, dstPort.Signals.Value, busSignalIndex.Value),
                                    null);
                            }
                        }
                        else if (dstPort.GetName().Equals(srcPortSignals.RawText, StringComparison.OrdinalIgnoreCase))
                        {
                            return new PortInfo(
                                Layer3Id.Create(),
                                dstPort,
                                dstHierarchyPath,
                                busSignalIndex,
                                null);
                        }
                    }
                    else if (busSignalIndex.HasValue && !Utils.ConnectionSignalUtils.IsWideOrBusSignalCreationIndex(busSignalIndex.Value))
                    {
                        return new PortInfo(Layer3Id.Create(), dstPort, dstHierarchyPath, null, null);
                    }

                    break;
                case ConnectionType.BusSignal_Harness:
                    if (!dstPort.Signals.Value.IsBusSignalsLabel())
                    {
                        return new PortInfo(Layer3Id.Create(), dstPort, dstHierarchyPath, busSignalIndex, harnessEntriesPath);
                    }

                    break;
            }

            return null;
        }
    }
}
