/*
 * Models one named signal built from a single net, so a compiler that walks signals, nodes, links
 * and sub-nets can use it. The manager first feeds it nodes through AddNode, then calls
 * CreateJoins once to build the driver and target link lists from those nodes. The bus parse of
 * the name, done once in the constructor, supplies the range and width answers. Sub-nets are read
 * from the net only on first access. Interface members it does not support throw an
 * invalid-operation exception instead of returning a default.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Util;
using System;
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class SignalAdapter : BaseAdapter, ISignal
    {
        private readonly string name;
        private readonly DocumentAdapter document;
        private readonly List<SignalNodeAdapter> nodes;
        /// <summary>
        /// Holds the Ids of the entries in nodes, so AddNode can spot a repeated Id without
        /// scanning the list.
        /// </summary>
        private readonly HashSet<Layer3Id> nodesIds;
        private readonly List<SignalLinkAdapter> driverLinks;
        private readonly List<SignalLinkAdapter> targetLinks;
        /// <summary>
        /// Parsed from the signal name once; it decides IsBusSignal, the member names, the range
        /// indexes and the width.
        /// </summary>
        private readonly BusSignals busSignal;

        public NetAdapter Net { get; }

        /// <summary>
        /// Lazy, so the net's object list is scanned only when sub-nets are first asked for, and
        /// the same list is returned after that.
        /// </summary>
        public Lazy<IReadOnlyList<SignalSubNetAdapter>> SubNets { get; }

        public IReadOnlyList<SignalNodeAdapter> Nodes => nodes;

        public SignalAdapter(Layer3Id id, string name, DocumentAdapter document, NetAdapter net) : base(id)
        {
            this.name = name;
            this.document = document;
            this.nodes = new List<SignalNodeAdapter>();
            this.nodesIds = new HashSet<Layer3Id>();
            this.driverLinks = new List<SignalLinkAdapter>();
            this.targetLinks = new List<SignalLinkAdapter>();
            this.busSignal = BusSignals.Create(name);
            this.Net = net;
            this.SubNets = new Lazy<IReadOnlyList<SignalSubNetAdapter>>(CollectSubNets);
        }

        /// <summary>
        /// Makes one sub-net adapter, each with a fresh Id, for every ConnectionLink among the
        /// net's signal objects and skips all other objects. The result is empty if there are none.
        /// </summary>
        private IReadOnlyList<SignalSubNetAdapter> CollectSubNets()
        {
            var list = new List<SignalSubNetAdapter>();

            foreach (var item in this.Net.Signal.Objects)
            {
                if (item.Value is ConnectionLink connectionLink)
                {
                    list.Add(new SignalSubNetAdapter(Layer3Id.Create(), connectionLink, item.HierarchyPath, this));
                }
            }

            return list;
        }

        internal override IDMObjectType ObjectType() => IDMObjectType.eSignal;

        public void AddNode(SignalNodeAdapter node)
        {
            // A repeated Id replaces the earlier node: it is removed from its old position and the
            // new one is appended, so the replaced node moves to the end of the list.
            if (!this.nodesIds.Add(node.Id))
            {
                this.nodes.RemoveAt(this.nodes.FindIndex(n => n.Id.Equals(node.Id)));
            }

            this.nodes.Add(node);
        }

        public bool IsBusSignal()
        {
            return busSignal.IsBusSignalsLabel();
        }

        public IEnumerable<string> GetSignals()
        {
            return busSignal.GetSignals();
        }

        /// <summary>
        /// Only appends to the link lists, so each call adds a whole new set. The manager calls it
        /// once per signal, after every node has been added.
        /// </summary>
        public void CreateJoins()
        {
            foreach (var node in this.Nodes)
            {
                if (node.DM_IsDriver())
                {
                    // Each driver gets a link to itself, and that link goes only into the driver
                    // list.
                    driverLinks.Add(new SignalLinkAdapter(Layer3Id.Create(), node, node, this.document));
                    foreach (var otherNode in this.nodes)
                    {
                        if (!ReferenceEquals(otherNode, node))
                        {
                            var signalLink = new SignalLinkAdapter(Layer3Id.Create(), node, otherNode, this.document);
                            // A driver-to-other link also counts as a driver link when the other
                            // node is a harness driver pin, belongs to a different signal object,
                            // or covers a different range. For example, driver A with B and C on
                            // the same signal and ranges gives driverLinks [A->A] and targetLinks
                            // [A->B, A->C].
                            if (otherNode.DM_ObjectKind() == TWorkspaceObjectId.eHarnessDriverPinObj ||
                                !ReferenceEquals(node.DM_Signal(), otherNode.DM_Signal()) ||
                                node.DM_Range1() != otherNode.DM_Range1() ||
                                node.DM_Range2() != otherNode.DM_Range2())
                            {
                                driverLinks.Add(signalLink);
                            }

                            // Every driver-to-other link is a target link, whether or not it also
                            // went into driverLinks.
                            targetLinks.Add(signalLink);
                        }
                    }
                }
            }

            foreach (var node in Nodes.Where(n => n.DM_ObjectKind() == TWorkspaceObjectId.eAccelPortObj))
            {
                // Each accel port gets a target link from itself to the first node. First() cannot
                // meet an empty list here, because this body only runs when some node matched.
                targetLinks.Add(new SignalLinkAdapter(Layer3Id.Create(), node, Nodes.First(), this.document));
            }

            foreach (var node in Nodes.Where(n => n.DM_ObjectKind() == TWorkspaceObjectId.eHarnessDriverPinObj))
            {
                // Each harness driver pin gets a driver link from the first node to itself. The
                // direction is the reverse of the accel-port links above.
                driverLinks.Add(new SignalLinkAdapter(Layer3Id.Create(), Nodes.First(), node, this.document));
            }
        }

        #region IDMObject
        public override string DM_LongDescriptorString() => this.name;
        public override IDocument DM_OwnerDocument() => this.document;
        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eSignal;
        #endregion IDMObject

        #region ISignal
        /// <summary>
        /// Namers are the nodes in list order; an out-of-range index throws from the list indexer.
        /// </summary>
        public ISignalNode DM_Namers(int argIndex) => this.nodes[argIndex];
        public ISubNet DM_SubNets(int argIndex) => this.SubNets.Value[argIndex];
        public ISignalLink DM_DriverLinks(int argIndex) => this.driverLinks[argIndex];
        public ISignalLink DM_TargetLinks(int argIndex) => this.targetLinks[argIndex];

        public int DM_NamerCount() => this.nodes.Count;
        public int DM_SubNetCount() => this.SubNets.Value.Count;
        public int DM_DriverLinkCount() => this.driverLinks.Count;
        public int DM_TargetLinkCount() => this.targetLinks.Count;

        /// <summary>
        /// These bit-level, bus-kind, range-bound and primary or power accessors all throw instead
        /// of answering.
        /// </summary>
        public ISignalNode DM_DriverBits(int argBitNo, int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverBits), this);
        public ISignalNode DM_TargetBits(int argBitNo, int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetBits), this);
        public int DM_DriverBitCount(int argBitNo) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_DriverBitCount), this);
        public int DM_TargetBitCount(int argBitNo) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_TargetBitCount), this);
        public string DM_Prefix() => this.name;
        /// <summary>
        /// The range strings are the bus parse's first and last indexes as text, and the value
        /// variants below return the same numbers as ints.
        /// </summary>
        public string DM_Range1() => this.busSignal.FirstSignalIdx.ToString();
        public string DM_Range2() => this.busSignal.LastSignalIdx.ToString();
        public int DM_RangeValue1() => this.busSignal.FirstSignalIdx;
        public int DM_RangeValue2() => this.busSignal.LastSignalIdx;
        public TBusKind DM_BusKind() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_BusKind), this);
        /// <summary>
        /// A name whose parse yields no member signals still counts as one bit wide. Otherwise the
        /// width is the number of members.
        /// </summary>
        public int DM_Width() => this.busSignal.Count() > 0 ? this.busSignal.Count() : 1;
        public int DM_RangeMax() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_RangeMax), this);
        public int DM_RangeMin() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_RangeMin), this);
        public ISignalNode DM_PrimaryNode() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_PrimaryNode), this);
        public ISignalNode DM_PowerNode() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_PowerNode), this);
        public string DM_PowerName() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_PowerName), this);

        #endregion ISignal
    }
}
