using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public partial class ComponentAdaptersCollector
    {
        /// <summary>
        /// Adds the pins of the parts of the component that no sheet places: they are built from the
        /// component data (pins of the shown display mode whose part is not among the placed ones)
        /// and belong to the last placed sub-part.
        /// </summary>
        private void AddUnusedPins(PartAdapter lastSubPart, HashSet<int> subPartsIds, List<NetItemPinAdapter> pins)
        {
            Part part = lastSubPart.PartInfo.Part;
            HierarchyPath hierarchyPath = lastSubPart.PartInfo.HierarchyPath;
            ISchDataComponent componentData = part.SchData;
            var compiledData = ProjectAdapter.CompiledData;
            string componentDesignator = ConnectionSignalUtils.GetComponentPhysicalDesignator(part, hierarchyPath, compiledData.Hierarchies, compiledData.Project);

            foreach (var pinData in SchematicUtils.GetObjects<ISchDataPin>(componentData.Count(), componentData.GetAt))
            {
                int ownerPartId = pinData.GetOwnerPartId();
                if (ownerPartId == 0 || subPartsIds.Contains(ownerPartId) || pinData.GetOwnerPartDisplayMode() != componentData.GetDisplayMode())
                    continue;

                var pin = new Pin(Layer2Id.Create());
                pin.SetSchData(pinData);
                pin.SetOwner(part);
                var pinInfo = new PinInfo(Layer3Id.Create(), pin, hierarchyPath, pin.Designator, part.GetUniqueId(), componentDesignator);
                var pinAdapter = new NetItemPinAdapter(pinInfo.Id, hierarchyPath, pinInfo, documentsProvider, NetItemsIdsProvider.GetIdWithMultiChannelPart,
                    lastSubPart, pinData.GetElectrical());
                lastSubPart.AddPin(pinAdapter);
                pins.Add(pinAdapter);
            }
        }
    }
}
