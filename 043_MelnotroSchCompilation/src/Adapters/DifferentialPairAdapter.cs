/*
 * Represents a differential pair as an object class with at most two member nets, each tagged with
 * its pair role. AddNet records a net's role in netTypes only after AddMember accepts the net.
 * DM_PositiveNet and DM_NegativeNet therefore use the position of a role in netTypes to fetch the
 * member at that same index. GetDifferentialPair picks the positive or negative signal from Info
 * to reach the core pair object, which also serves as the source data object.
 */
using System.Collections.Generic;
using Melnotro.Edp.Interfaces.WorkspaceManager;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using RT_SchDataModel;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class DifferentialPairAdapter : ObjectClassAdapter, IDifferentialPair
    {
        public DifferentialPairInfo Info { get; }

        public DifferentialPairAdapter(Layer3Id id, string name, DocumentBaseAdapter ownerDocument, DifferentialPairInfo info) :
            base(id, name, ownerDocument)
        {
            Info = info;
        }

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eDifferentialPair;
        }

        public void AddNet(NetAdapter net, string netName, TDiffPairNetType netType)
        {
            // Ignores a third net, and any net AddMember rejects, so netTypes never gets an entry
            // without a matching member.
            if (MemberCount() >= 2 || !AddMember(net, netName))
                return;
            
            netTypes.Add(netType);
        }

        public Core.Design.DifferentialPair GetDifferentialPair()
        {
            // Uses the positive signal when it is present and either is typed DiffP or has no
            // proper DiffN partner. For example, a positive signal of another type paired with a
            // DiffN negative falls through to the negative signal.
            if (Info.PositiveSignal != null
                && (Info.PositiveSignal.Type == TDiffPairNetType.eDPNT_DiffP
                    || Info.NegativeSignal == null
                    || Info.NegativeSignal.Type != TDiffPairNetType.eDPNT_DiffN))
            {
                return Info.PositiveSignal.DiffPair.Value as Core.Design.DifferentialPair;
            }
            
            return Info.NegativeSignal.DiffPair.Value as Core.Design.DifferentialPair;
        }
        #region DesignItem

        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eDifferentialPair;

        #endregion

        private readonly List<TDiffPairNetType> netTypes = new List<TDiffPairNetType>();

        public override ISchDataObject GetSourceObject()
        {
            return GetDifferentialPair().SchData;
        }

        public INet DM_PositiveNet()
        {
            // IndexOf returns the first net typed DiffP, or -1 when none was added, in which case
            // the result is null.
            var index = netTypes.IndexOf(TDiffPairNetType.eDPNT_DiffP);
            return index == -1 ? null : GetMemberObject(index) as NetAdapter;
        }

        public INet DM_NegativeNet()
        {
            var index = netTypes.IndexOf(TDiffPairNetType.eDPNT_DiffN);
            return index == -1 ? null : GetMemberObject(index) as NetAdapter;
        }

        
    }
}
