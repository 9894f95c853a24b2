using Melnotro.Sch.Compilation.Adapters;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    // This class matches physical nets with logical net
    // physical nets can be 
    // * more than 1: net in signal harness is 1 logical net will be multiple physical nets, one per each harness entry
    // * None, if a single net is chosen in a harness 
    // * one net - if a single net is in the sheet OR has the same connectivity as a signal in a wire harness OR is a bus index
    public static class LogicalPhysicalNetsMatcher
    {
        public static IEnumerable<GlobalSignalInfo> GetMatchingPhysicalSignals(
            NetAdapter net,
            ProjectAdapter project,
            SignalCreator.Project.HierarchyPath hierarchyPath = null)
        {
            // Only the first signal object whose type fits the net kind is matched; without one
            // the result is empty.
            ObjectInfo logicalConnLinkInfo = net.Signal.Objects.FirstOrDefault(objInfo => objInfo.Type == GetMatchingObjectId(net));

            if (logicalConnLinkInfo != null)
            {
                // A null path means occurrences from all hierarchy paths are returned.
                bool acceptAllHierarchies = hierarchyPath == null;
                HashSet<Layer3Id> returnedSignalsIds = new HashSet<Layer3Id>();

                foreach (ObjectInfo physicalConnLinkInfo in project.GetConnectionLinkOccurrences(logicalConnLinkInfo.Value.Id))
                {
                    if (AreMatchingConnectionLinkInfos(net, logicalConnLinkInfo, physicalConnLinkInfo))
                    {
                        if (acceptAllHierarchies || hierarchyPath.Equals(physicalConnLinkInfo.HierarchyPath))
                        {
                            // One global signal can show up through several occurrences; each is
                            // returned once.
                            if (returnedSignalsIds.Add(physicalConnLinkInfo.GlobalSignal.Id))
                                yield return physicalConnLinkInfo.GlobalSignal;
                        }
                    }
                }
            }
        }

        private static TObjectId GetMatchingObjectId(NetAdapter net)
        {
            switch (net)
            {
                case WideNetAdapter _:
                    return TObjectId.eBus;
                case HarnessNetAdapter _:
                    return TObjectId.eSignalHarness;
                default:
                    return TObjectId.eNetLabel;
            }
        }

        private static bool AreMatchingConnectionLinkInfos(NetAdapter net, ObjectInfo logicalConnLinkInfo, ObjectInfo physicalConnLinkInfo)
        {
            switch (net)
            {
                case WideNetAdapter _:
                    // A bus matches only occurrences whose bus signal index is exactly -2; a
                    // missing index never matches.
                    return physicalConnLinkInfo.BusSignalIndex.HasValue ? physicalConnLinkInfo.BusSignalIndex.Value == -2 : false;
                case HarnessNetAdapter _:
                    // A harness matches only occurrences with an empty, non-null entries path.
                    return physicalConnLinkInfo.HarnessEntriesPath != null && physicalConnLinkInfo.HarnessEntriesPath.Count == 0;
                default:
                    // Net labels match when both or neither carry a repeat value, and equal values
                    // when both do.
                    if (logicalConnLinkInfo.RepeatValue.HasValue == physicalConnLinkInfo.RepeatValue.HasValue)
                    {
                        if (logicalConnLinkInfo.RepeatValue.HasValue)
                            return logicalConnLinkInfo.RepeatValue.Value == physicalConnLinkInfo.RepeatValue.Value;
                        return true;
                    }
                    return false;
            }
        }

    }
}
