/*
 * Entry points for signal tracing. Each Collect method builds the predicate that limits the
 * project-wide lookup for one kind of object, or reads the mode needed, and then hands off to the
 * matching trace class. All of them append to a shared outLinks list. GetBusSignalIndexToUse maps
 * a bus signal index from one bus label to another; PortsTrace uses it when linking bus ports.
 */
namespace Melnotro.Sch.SignalCreator.SignalTrace
{
    using System;
    using System.Collections.Generic;

    using Melnotro.Sch.Core.Design;
    using Melnotro.Sch.Core.Interfaces;
    using Melnotro.Sch.Core.Model;
    using Melnotro.Sch.Core.ProjectUtils;
    using Melnotro.Sch.SignalCreator.Model;
    using Melnotro.Sch.SignalCreator.Signals;
    using Melnotro.Sch.SignalCreator.Utils;

    using RT_Workspace;

    public static class TraceHelper
    {
        #region Public Methods

        /// <summary>
        /// When checkLocalSchematic is false, the predicate is built from Layer2Id.Empty rather
        /// than the schematic's id. The raw-value flag is passed on to PortsTrace unchanged.
        /// </summary>
        public static void CollectPorts(
            SignalsCreator signalsCreator,
            SchematicData schematic,
            BusSignals signals,
            OutLinkInfo srcOutLink,
            List<OutLinkInfo> outLinks,
            bool checkLocalSchematic = false,
            bool matchByRawValueOnly = false)
        {
            Layer2Id schematicId = checkLocalSchematic
                ? schematic.Id
                : Layer2Id.Empty;
            var predicateToGetPorts = signalsCreator.GetPredicateToGetPorts(schematicId);
            PortsTrace.GetOutLinks(signals, signalsCreator, predicateToGetPorts, srcOutLink, schematic, outLinks, matchByRawValueOnly);
        }

        public static void CollectCrossSheets(
            SignalsCreator signalsCreator,
            SchematicData schematic,
            string name,
            OutLinkInfo srcOutLink,
            List<OutLinkInfo> outLinks)
        {
            var predicateToGetCrossSheetConnectors =
                signalsCreator.GetPredicateToGetCrossSheetConnectors(schematic.Id, srcOutLink.HierarchyPath);
            CrossSheetConnectorsTrace.GetOutLinks(name, signalsCreator, predicateToGetCrossSheetConnectors, srcOutLink, schematic, outLinks);
        }

        /// <summary>
        /// Power objects and hidden pins are gathered with one predicate built for the name and
        /// schematic, and power objects are appended first.
        /// </summary>
        public static void CollectPowerObjectsAndHiddenPins(
            SignalsCreator signalsCreator,
            SchematicData schematic,
            string name,
            OutLinkInfo srcOutLink,
            List<OutLinkInfo> outLinks)
        {
            var predicateToGetPowerObjects =
                signalsCreator.GetPredicateToGetPowerObjects(name, schematic.Id);
            PowerObjectsTrace.GetOutLinks(name, signalsCreator, predicateToGetPowerObjects, srcOutLink, schematic, outLinks);
            HiddenPinsTrace.GetOutLinks(name, signalsCreator, predicateToGetPowerObjects, srcOutLink, schematic, outLinks);
        }

        public static void CollectPowerObjectsAndHiddenPinsFromLabel(
            SignalsCreator signalsCreator,
            SchematicData schematic,
            string name,
            OutLinkInfo srcOutLink,
            TFlattenMode hierarchyMode,
            List<OutLinkInfo> outLinks)
        {
            // Returns early unless the mode is eByProject or eFull, or the mode is eByGroup or
            // eByChannel and the schematic has a power object with this name or a hidden pin whose
            // hidden net name matches it. Every other mode always returns without adding anything.
            if (hierarchyMode is not TFlattenMode.eByProject and not TFlattenMode.eFull &&
                ((hierarchyMode != TFlattenMode.eByGroup && hierarchyMode != TFlattenMode.eByChannel) ||
                 (!schematic.HasAnyPowerObjectWithGivenName(name) && !schematic.HasAnyHiddenPinWithGivenHiddenNetName(name))))
            {
                return;
            }

            var predicateToGetPowerObjects = signalsCreator.GetPredicateToGetPowerObjects(name, schematic.Id);
            PowerObjectsTrace.GetOutLinks(name, signalsCreator, predicateToGetPowerObjects, srcOutLink, schematic, outLinks);
            HiddenPinsTrace.GetOutLinks(name, signalsCreator, predicateToGetPowerObjects, srcOutLink, schematic, outLinks);
        }

        public static void CollectSheetEntries(
            LocalSignalsCreator signalsCreator,
            SchematicData schematic,
            SheetEntry sheetEntry,
            OutLinkInfo srcOutLink,
            List<OutLinkInfo> outLinks)
        {
            SheetEntriesTrace.GetOutLinks(sheetEntry, signalsCreator, srcOutLink, schematic, outLinks);
        }
        
        public static void CollectOutLinksFromSheetEntry(
            SignalsCreator signalsCreator,
            SchematicData schematic,
            SheetEntry sheetEntry,
            OutLinkInfo srcOutLink,
            List<OutLinkInfo> outLinks)
        {
            SheetEntriesTrace.GetOutLinksFromSheetEntry(sheetEntry, signalsCreator, srcOutLink, schematic, outLinks);
        }

        /// <summary>
        /// Despite its name, this goes up from a port name to the parent sheet entries, tracing
        /// each entry's children as well because onlySheetEntries keeps its default of false.
        /// </summary>
        public static void CollectSheetEntriesCheck(
            SignalsCreator signalsCreator,
            Layer2Id schematicId,
            string name,
            OutLinkInfo srcOutLink,
            List<OutLinkInfo> outLinks)
        {
            PortsTrace.GetOutLinksFromPort(name, signalsCreator, srcOutLink, schematicId, outLinks);
        }

        /// <summary>
        /// Adds, for each port link already in outLinks, the sheet entries it reaches in parent
        /// schematics. The count is read before the loop, so the sheet entries appended during the
        /// loop are not scanned again. Passing true for onlySheetEntries stops each entry from
        /// going back down into the port's own schematic.
        /// </summary>
        public static void CollectSheetEntriesFromCollectedPorts(
            SignalsCreator signalsCreator,
            List<OutLinkInfo> outLinks)
        {
            int portsCount = outLinks.Count;
            for (int portId = 0; portId < portsCount; portId++)
            {
                if (outLinks[portId] is not PortInfo portInfo)
                {
                    continue;
                }

                Port port = portInfo.Value;
                var portName = port.GetName();
                PortsTrace.GetOutLinksFromPort(portName, signalsCreator, portInfo, port.GetSchematicId(), outLinks, true);
            }
        }        

        public static void CollectNetLabels(SignalsCreator signalsCreator, SchematicData schematic, BusSignals signals, OutLinkInfo srcOutLink, List<OutLinkInfo> outLinks)
        {
            var predicateToGetNetLabels = signalsCreator.GetPredicateToGetNetLabels(signals.RawText, schematic.Id);
            NetLabelsTrace.GetOutLinks(signals, signalsCreator, predicateToGetNetLabels, srcOutLink, schematic, outLinks);
        }

        /// <summary>
        /// Maps a bus signal index from the source bus label to the destination label. Equal
        /// labels, or an index that IsWideOrBusSignalCreationIndex accepts, keep the index as it
        /// is. A non-bus destination or a different bus prefix (compared ignoring case) gives null.
        /// Otherwise the signal is looked up by name: if the source's signal at index 2 sits at
        /// position 0 in the destination, 0 is returned.
        /// </summary>
        public static int? GetBusSignalIndexToUse(
            BusSignals srcSignals,
            BusSignals dstSignals,
            int originalBusSignalIndex)
        {
            if (srcSignals.Equals(dstSignals) || ConnectionSignalUtils.IsWideOrBusSignalCreationIndex(originalBusSignalIndex))
            {
                return originalBusSignalIndex;
            }

            if (!dstSignals.IsBusSignalsLabel() || !srcSignals.BusPrefix.Equals(dstSignals.BusPrefix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string signalName = srcSignals.GetSignalName(originalBusSignalIndex);
            var idx = dstSignals.GetSignalIdx(signalName);
            // GetSignalIdx returning -1 means the destination has no signal with that name, so the
            // method returns null.
            if (idx != -1)
            {
                return idx;
            }

            return null;
        }

        #endregion      
    }
}
