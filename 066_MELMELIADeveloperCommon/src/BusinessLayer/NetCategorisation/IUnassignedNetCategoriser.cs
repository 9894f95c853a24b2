using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DeveloperCommon.BusinessLayer.NetCategorisation
{
    /// <summary>Scores the project's unassigned nets as power, ground or termination reference nets.</summary>
    public interface IUnassignedNetCategoriser
    {
        IEnumerable<NetDescriptor> LinkedPowerNets { get; }
        IEnumerable<NetDescriptor> LinkedGroundNets { get; }
        IEnumerable<NetDescriptor> LinkedTermRefNets { get; }
        bool IsNetLinked(NetDescriptor net, PowerNetType type);
        void ReCalculateAllLinkedNets();
        void ReCalculateLinkedNets(PowerNetType type);
        void ClearCache();
        bool IsSuggestedByCapacitorCount(NetDescriptor net);
        bool IsSuggestedByComponents(NetDescriptor net, PowerNetType type);
        NetNameRegexMatch MatchNetName(NetDescriptor net, PowerNetType type);
        bool IsNumBiasTermResistorsAboveThreashold(NetDescriptor net);
        bool IsPotentialPowerGroundNet(NetDescriptor net);
        int GetCapacitorCount(NetDescriptor net);
        NetScores CalculateScores(NetDescriptor net);
        IEnumerable<NetScores> CalculateAllScores();
    }
}
