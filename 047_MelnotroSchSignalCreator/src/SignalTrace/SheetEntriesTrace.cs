/*
 * Traces signals through sheet entries, the points where a sheet symbol joins a parent schematic
 * to its child schematics. GetOutLinks records a sheet entry as a link and, unless told to stop
 * there, calls GetOutLinksFromSheetEntry to go down into each child schematic. Going down builds a
 * hierarchy path for each channel of the sheet symbol and fills that path's bottom indices from
 * the project hierarchies. It then collects the ports in the child schematic that carry the
 * entry's signals.
 */
namespace Melnotro.Sch.SignalCreator.SignalTrace
{
    using System;
    using System.Collections.Generic;

    using Melnotro.Sch.Core.ProjectUtils;
    using Melnotro.Sch.Core.Collectors;
    using Melnotro.Sch.Core.Design;
    using Melnotro.Sch.Core.Model;
    using Melnotro.Sch.SignalCreator.Model;
    using Melnotro.Sch.SignalCreator.Project;
    using Melnotro.Sch.SignalCreator.Signals;
    using Melnotro.Sch.SignalCreator.Utils;

    public static class SheetEntriesTrace
    {
        /// <summary>
        /// Masked entries are ignored. In local mode the entry is only marked as visited and
        /// nothing is added to outLinks or traced further. Otherwise the entry is added, and the
        /// trace goes down unless onlySheetEntries is set. PortsTrace.GetOutLinksFromPort sets
        /// onlySheetEntries so that going up from a port does not come straight back down.
        /// </summary>
        public static void GetOutLinks(
            SheetEntry sheetEntry,
            SignalsCreator signalsCreator,
            OutLinkInfo srcOutLink,
            SchematicData schematicData,
            List<OutLinkInfo> outLinks,
            bool onlySheetEntries = false)
        {
            if (schematicData.GetCompileMasksCollector().IsMasked(sheetEntry))
            {
                return;
            }

            // The repeat value comes from the source link, so a SheetEntryInfo passed in as
            // srcOutLink supplies the repeat value computed while going up.
            var sheetEntryInfo = new SheetEntryInfo(
                Layer3Id.Create(),
                sheetEntry,
                srcOutLink.HierarchyPath,
                srcOutLink.BusSignalIndex,
                srcOutLink.HarnessEntriesPath,
                srcOutLink.RepeatValue);

            if (signalsCreator.IsLocal())
            {
                signalsCreator.GetVisitedObjectsManager().Visit(sheetEntryInfo);
                return;
            }

            outLinks.Add(sheetEntryInfo);

            if (!onlySheetEntries)
            {
                GetOutLinksFromSheetEntry(sheetEntry, signalsCreator, srcOutLink, schematicData, outLinks);
            }
        }

        /// <summary>
        /// Does nothing unless the compile hierarchy mode is one of the hierarchical scopes. For
        /// each child schematic of the owning sheet symbol, and each channel that the channel
        /// filter allows, it moves the path down and collects the matching ports in the child. That
        /// port collection limits the lookup to the child schematic and matches by raw value.
        /// </summary>
        public static void GetOutLinksFromSheetEntry(
            SheetEntry sheetEntry,
            SignalsCreator signalsCreator,
            OutLinkInfo srcOutLink,
            SchematicData schematicData,
            List<OutLinkInfo> outLinks)
        {
            if (!ProjectUtils.IsOneOfHierarchicalScopes(signalsCreator.HierarchyModeForCompile))
            {
                return;
            }

            var parentSheetSymbol = sheetEntry.OwnerObject;
            var schematics = signalsCreator.Project.Schematics;
            ProjectStructure structure = signalsCreator.Structure;

            foreach (var schematicName in parentSheetSymbol.GetSymbolSchematicNames())
            {
                SchematicData childSchematic = schematics.Get(schematicName);

                if (childSchematic == null)
                {
                    continue;
                }

                // A child schematic with the same id as the current schematic is skipped, so an
                // entry is never traced back into the schematic it came from.
                if (childSchematic.Id.Equals(schematicData.Id))
                {
                    continue;
                }

                var schematicEntry = structure.GetSchematicEntry(childSchematic.Id);

                var channelNameToUse = ConnectionSignalUtils.GetChannelNameToUse(sheetEntry, parentSheetSymbol.GetDesignator(),
                    srcOutLink.RepeatValue, schematicEntry);

                var channelsValuesToUse = ChannelsNames.Create(
                    parentSheetSymbol.GetDesignator(),
                    parentSheetSymbol.Id,
                    schematicEntry);

                foreach (var channelValue in channelsValuesToUse.GetNames())
                {
                    // A non-empty channel name limits the trace to that one channel (compared
                    // ignoring case); when the name is empty, every channel of the sheet symbol is
                    // traced.
                    if (channelNameToUse.Length != 0 && !channelValue.Equals(channelNameToUse, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    
                    var currHierarchyPath = srcOutLink.HierarchyPath.MoveDown(
                        parentSheetSymbol.Id,
                        parentSheetSymbol.GetSchematicId(),
                        channelValue);

                    // This must run before the path is used below, because it changes the path in
                    // place to take the bottom indices from the matching project hierarchy.
                    SetCurrentPathIndices(signalsCreator.Hierarchies, childSchematic.Id, currHierarchyPath);

                    var sheetEntryInfo = new SheetEntryInfo(
                        Layer3Id.Empty,
                        sheetEntry,
                        currHierarchyPath,
                        srcOutLink.BusSignalIndex,
                        srcOutLink.HarnessEntriesPath,
                        null);

                    // A repeat entry is matched by its repeated name as a plain, non-bus label;
                    // other entries use their own signals.
                    BusSignals signals = sheetEntry.TryGetRepeatName(out var repeatedName)
                        ? BusSignals.CreateFromNonBusLabel(repeatedName)
                        : sheetEntry.Signals.Value;
                    TraceHelper.CollectPorts(signalsCreator, childSchematic, signals, sheetEntryInfo, outLinks, true, true);
                }
            }
        }

        /// <summary>
        /// Copies the bottom local index, global index, differentiate value and channel value from
        /// every project hierarchy path of the schematic that equals currHierarchyPath. If several
        /// paths are equal, the last one wins. If none is equal, the path stays unchanged.
        /// </summary>
        private static void SetCurrentPathIndices(
            ProjectHierarchies hierarchies,
            Layer2Id schematicId,
            HierarchyPath currHierarchyPath)
        {
            foreach (var path in hierarchies.GetAllHierarchy(schematicId))
            {
                if (!path.Equals(currHierarchyPath))
                {
                    continue;
                }

                currHierarchyPath.SetBottomLocalIndex(path.GetBottomLocalIndex());
                currHierarchyPath.SetBottomGlobalIndex(path.GetBottomGlobalIndex());
                currHierarchyPath.SetBottomDifferentiateValue(path.GetBottomDifferentiateValue());
                currHierarchyPath.SetBottomChannelValue(path.GetBottomChannelValue());
            }
        }
    }
}
