/*
 * Queries the nets in the circuit. It covers whether a net exists and its display name, coupled
 * and member nets, super-net membership, and the pins connected to a net, whether directly,
 * through any path or via JTAG pins. It also covers categories and assigned power nets, constant
 * values and pull descriptions, access, explorer warnings, terminated reference nets and
 * multi-core devices.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface IQueryNetController
    {
        IEnumerable<NetDescriptor> GetNetsInCircuit();
        bool NetExistsInCircuit(NetDescriptor net);
        string DisplayName(NetDescriptor net);
        NetRef ToNetRef(NetDescriptor net);
        bool IsCoupledNet(NetDescriptor net);
        IEnumerable<NetDescriptor> CoupledMemberNets(NetDescriptor net);
        IEnumerable<NetDescriptor> MemberNets(NetDescriptor net);
        IEnumerable<PinDescriptor> DirectlyConnectedPins(NetDescriptor net);
        IEnumerable<PinDescriptor> AllConnectedPins(NetDescriptor net);
        IEnumerable<PinDescriptor> ConnectedJtagPins(NetDescriptor net);
        bool SameSuperNet(NetDescriptor descriptorA, NetDescriptor descriptorB);
        string GetCategoryDescription(NetDescriptor descriptor);
        IEnumerable<NetDescriptor> GetAssignedPowerNets(PowerNetType type);
        bool IsNetCategory(NetDescriptor descriptor, NetCategory type);
        bool IsPartOfSuperNet(NetDescriptor descriptor);
        bool IsUnassigned(NetDescriptor descriptor);
        bool ConflictingConstantValues(NetDescriptor descriptor);
        /// <summary>
        /// Returns the short description as its result and passes a longer text back through the
        /// extendedText out parameter.
        /// </summary>
        string GetConstantValueDescription(NetDescriptor descriptor, out string extendedText);
        string GetPullDescription(NetDescriptor descriptor);
        NetAccess NetAccess(NetDescriptor descriptor);
        List<string> GetExplorerWarnings(NetDescriptor descriptor);
        string GetDot6Info(NetDescriptor desc);
        IEnumerable<string> TerminatedReferenceNets(NetDescriptor net);
        bool CategorySetExternally(NetDescriptor net);
        bool IsOnMulticoreDevice(NetDescriptor descriptor);
    }
}
