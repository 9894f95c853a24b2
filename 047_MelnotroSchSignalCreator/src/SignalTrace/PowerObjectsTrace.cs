/*
 * Links a power object to every other power object of the same name that the given predicate
 * admits. Each candidate is resolved relative to the source schematic and hierarchy path. Masked
 * objects are dropped. Every new link copies the source link's bus signal index and harness path.
 */
namespace Melnotro.Sch.SignalCreator.SignalTrace
{
    using System;
    using System.Collections.Generic;

    using Melnotro.Sch.Core.Design;
    using Melnotro.Sch.SignalCreator.Model;
    using Melnotro.Sch.SignalCreator.Project;
    using Melnotro.Sch.SignalCreator.Signals;

    using Rt_Schematic;

    public static class PowerObjectsTrace
    {
        public static void GetOutLinks(
            string srcPowerObjectName,
            SignalsCreator signalsCreator,
            Func<Layer2Id, bool> predicateToGetPowerObjects,
            OutLinkInfo srcOutLink,
            SchematicData schematicData,
            List<OutLinkInfo> dstOutLinks)
        {
            SignalsCreatorUtils utils = signalsCreator.GetUtils();
            VisitedObjectsManager visitedObjectsManager = signalsCreator.GetVisitedObjectsManager();

            var powerObjectOccurrences =
                signalsCreator.ProjectScopeObjectsCollector.GetPowerObjectOccurrences(srcPowerObjectName, predicateToGetPowerObjects);
            // Candidates come from a project-wide lookup by name, narrowed by
            // predicateToGetPowerObjects, which the caller built for the name and schematic.
            foreach ((CoreObject obj, SchematicData sch, HierarchyPath hp) in utils.GetObjectsToProcess(
                         srcPowerObjectName,
                         TObjectId.ESchPowerObject,
                         powerObjectOccurrences,
                         schematicData,
                         srcOutLink.HierarchyPath))
            {
                if (obj is not PowerObject powerObject || sch.GetCompileMasksCollector().IsMasked(powerObject))
                {
                    continue;
                }

                HierarchyPath dstHierarchyPath = hp;
                var newLink = new OutLinkInfo(
                    Layer3Id.Create(),
                    TObjectId.ESchPowerObject,
                    powerObject,
                    dstHierarchyPath,
                    srcOutLink.BusSignalIndex,
                    srcOutLink.HarnessEntriesPath);
                // In local mode a link is added only when the visited-objects manager's Visit
                // returns true; otherwise every unmasked power object is added.
                if (!signalsCreator.IsLocal() || visitedObjectsManager.Visit(newLink))
                {
                    dstOutLinks.Add(newLink);
                }
            }
        }
    }
}
