/*
 * Represents one directed link from a driver node to a target node inside a signal;
 * SignalAdapter.CreateJoins creates these and adds them to its driver and target lists. Signal and
 * numeric range queries are passed on to the two nodes, so the link stores nothing beyond them and
 * its document. The string range and range-bound queries are not supported and throw. The driver
 * and target may be the same node, as in the self-link each driver receives.
 */
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Util;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class SignalLinkAdapter : BaseAdapter, ISignalLink
    {
        private readonly SignalNodeAdapter driverNode;
        private readonly SignalNodeAdapter targetNode;
        private readonly DocumentAdapter document;

        public SignalLinkAdapter(Layer3Id id, SignalNodeAdapter driverNode, SignalNodeAdapter targetNode, DocumentAdapter document) : base(id)
        {
            this.driverNode = driverNode;
            this.targetNode = targetNode;
            this.document = document;
        }

        internal override IDMObjectType ObjectType() => IDMObjectType.eSignalLink;

        #region IDMObject
        /// <summary>
        /// The link has no name of its own, so its long descriptor is just the object-kind text.
        /// </summary>
        public override string DM_LongDescriptorString() => DM_ObjectKindString();
        public override IDocument DM_OwnerDocument() => this.document;
        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eSignalLink;
        #endregion IDMObject

        #region ISignalLink
        public ISignalNode DM_DriverNode() => this.driverNode;
        public ISignalNode DM_TargetNode() => this.targetNode;
        /// <summary>
        /// The link does not store the signals: they come from the nodes, so a node that reports a
        /// different signal than the one holding this link shows that here.
        /// </summary>
        public ISignal DM_DriverSignal() => this.driverNode.DM_Signal();
        public string DM_DriverNodeRange1() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverNodeRange1), this);
        public string DM_DriverNodeRange2() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverNodeRange2), this);
        /// <summary>
        /// Numeric ranges are answered by the node objects. The string forms above throw rather
        /// than format these values.
        /// </summary>
        public int DM_DriverNodeRangeValue1() => driverNode.DM_RangeValue1();
        public int DM_DriverNodeRangeValue2() => driverNode.DM_RangeValue2();
        public ISignal DM_TargetSignal() => this.targetNode.DM_Signal();
        public string DM_TargetNodeRange1() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetNodeRange1), this);
        public string DM_TargetNodeRange2() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetNodeRange2), this);
        public int DM_TargetNodeRangeValue1() => targetNode.DM_RangeValue1();
        public int DM_TargetNodeRangeValue2() => targetNode.DM_RangeValue2();
        public int DM_DriverRangeMax() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverRangeMax), this);
        public int DM_DriverRangeMin() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverRangeMin), this);
        public int DM_TargetRangeMax() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetRangeMax), this);
        public int DM_TargetRangeMin() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetRangeMin), this);
        #endregion ISignalLink
    }
}
