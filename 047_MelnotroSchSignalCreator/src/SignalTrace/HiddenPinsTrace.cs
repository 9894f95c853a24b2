/*
 * Links the hidden pins that share a hidden net name across the project into the current trace.
 * Each occurrence is resolved against the source link's hierarchy path, and pins whose owner
 * object is masked for compile are skipped. In local mode a pin goes to the signals creator's
 * VisitPin and no out-link is made; otherwise a HiddenPin out-link is appended with no bus index
 * or harness path.
 */
using TPrimitiveTypes = Rt_Schematic.TObjectId;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Signals;
using Rt_Schematic;
using System;
using System.Collections.Generic;

namespace Melnotro.Sch.SignalCreator.SignalTrace
{
    public static class HiddenPinsTrace
    {
        public static void GetOutLinks(
          string srcHiddenNetName,
          SignalsCreator signalsCreator,
          Func<Layer2Id, bool> predicateToGetHiddenPins,
          OutLinkInfo srcOutLink,
          SchematicData schematicData,
          List<OutLinkInfo> dstOutLinks)
        {
            SignalsCreatorUtils utils = signalsCreator.GetUtils();
            // Both trailing flags are false here, so definitions-only filtering is never requested
            // for hidden pins.
            foreach ((CoreObject key, SchematicData sourceSchematicData, HierarchyPath hierarchyPath) in utils.GetObjectsToProcess(srcHiddenNetName, TPrimitiveTypes.HiddenPin, signalsCreator.ProjectScopeObjectsCollector.GetHiddenPinOccurrences(srcHiddenNetName, predicateToGetHiddenPins), schematicData, srcOutLink.HierarchyPath, false, false))
            {
                // The mask is checked on the pin's owner object, not on the pin itself.
                if (key is HiddenPin hiddenPin && !sourceSchematicData.GetCompileMasksCollector().IsMasked((SchematicObject) hiddenPin.OwnerObject))
                {
                    HierarchyPath path = hierarchyPath;
                    if (signalsCreator.IsLocal())
                        signalsCreator.VisitPin(new Tuple<Pin, HierarchyPath>(hiddenPin, path));
                    else
                        dstOutLinks.Add(new OutLinkInfo(Layer3Id.Create(), TPrimitiveTypes.HiddenPin, hiddenPin, path, new int?(), null, new int?()));
                }
            }
        }
    }
}
