/*
 * Expands a signal trace from one out-link to the cross-sheet connector occurrences that share the
 * given name, appending a new out-link for each connector that is not masked for compile.
 * Candidates come from the project-scope collector, filtered by the caller's predicate, and are
 * resolved against the source link's hierarchy path by the creator's utilities. In local mode the
 * visited-objects manager's Visit result decides whether a connector is added.
 */
using TPrimitiveTypes = Rt_Schematic.TObjectId;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Rt_Schematic;
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.SignalCreator.SignalTrace

{
  public static class CrossSheetConnectorsTrace
  {
    public static void GetOutLinks(
      string srcCrossSheetName,
      SignalsCreator signalsCreator,
      Func<Layer2Id, bool> predicateToGetCrossSheets,
      OutLinkInfo srcOutLink,
      SchematicData schematicData,
      List<OutLinkInfo> dstOutLinks)
    {
      SignalsCreatorUtils utils = signalsCreator.GetUtils();
      VisitedObjectsManager objectsManager = signalsCreator.GetVisitedObjectsManager();
      // True when the compile hierarchy mode is one of the hierarchical scopes; it is passed as
      // the last argument of GetObjectsToProcess.
      bool onlyDefinitions = Core.ProjectUtils.ProjectUtils.IsOneOfHierarchicalScopes(signalsCreator.HierarchyModeForCompile);
      // Each yielded object comes paired with the schematic data and hierarchy path it belongs to,
      // which the mask check and the new link then use.
      foreach ((CoreObject key, SchematicData sourceSchematicData, HierarchyPath hierarchyPath) in utils.GetObjectsToProcess(srcCrossSheetName, TPrimitiveTypes.CrossSheetConnector, signalsCreator.ProjectScopeObjectsCollector.GetCrossSheetOccurrences(srcCrossSheetName, predicateToGetCrossSheets), schematicData, srcOutLink.HierarchyPath, false, onlyDefinitions))
      {
        if (key is CrossSheetConnector crossSheetConnector && !sourceSchematicData.GetCompileMasksCollector().IsMasked((SchematicObject) crossSheetConnector))
        {
          HierarchyPath path = hierarchyPath;
          // The new link gets a fresh Layer3Id and inherits the source link's bus signal index and
          // harness entries path, so bus and harness context carries across the connector.
          OutLinkInfo outLinkInfo = new OutLinkInfo(Layer3Id.Create(), TPrimitiveTypes.CrossSheetConnector, crossSheetConnector, path, srcOutLink.BusSignalIndex, srcOutLink.HarnessEntriesPath, new int?());
          // Outside local mode every unmasked connector is added; in local mode only those for
          // which Visit returns true.
          if (!signalsCreator.IsLocal() || objectsManager.Visit((ObjectInfo) outLinkInfo))
            dstOutLinks.Add(outLinkInfo);
        }
      }
    }
  }
}
