/*
 * Declares queries that classify unassigned nets as power, ground or termination reference. A net
 * can match by name against filter regexes, or by its fitted components, such as capacitor counts
 * and resistors or connectors linking it to assigned power or ground nets.
 * ReCalculateLinkedToPowerGroundNets refreshes the linked-net results.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.AppsCommon.Categories;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces
{
    public interface IUnassignedNetController
    {
        Dictionary<NetDescriptor, int> GetNetsWithMinNoOfCapacitors(List<NetDescriptor> filteredNets,
            int capacitorNoThreshold);

        bool IsNetLinkedToPower(NetDescriptor net);

        bool IsNetLinkedToGround(NetDescriptor net);

        void ReCalculateLinkedToPowerGroundNets();

        bool IsSuggestedByCapacitorCount(NetDescriptor net);

        int GetCapacitorCount(NetDescriptor net);

        public string GetSuggestedByCapacitorDisplayName(NetDescriptor net);

        public bool IsPowerByComponents(NetDescriptor net);

        public bool IsGroundByComponents(NetDescriptor net);

        public bool IsTermRefByComponents(NetDescriptor net);

        public bool NameMatchesRegexFilter(NetDescriptor net, PowerNetType type);
    }
}
