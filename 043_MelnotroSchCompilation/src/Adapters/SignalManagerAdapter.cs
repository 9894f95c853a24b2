/*
 * Builds the document's signal list from its nets and ports on first request, then exposes the
 * signals and a flattened list of their sub-nets. CollectSignals makes one SignalAdapter per net,
 * adds nodes for net items, ports and pins, and folds the member signals of bus-named signals into
 * the bus signal. It then drops every signal left with fewer than two nodes, as well as every
 * absorbed member. Only after that does it build each remaining signal's links. Both lists are
 * lazy, and the sub-net list forces the signal list first, so nothing is computed until a DM_
 * accessor asks.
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
    public class SignalManagerAdapter : BaseAdapter, ISignalManager
    {
        private readonly DocumentAdapter document;
        private readonly Lazy<IReadOnlyList<SignalSubNetAdapter>> subNets;
        /// <summary>
        /// Built once by CollectSignals; the sub-net list below reads it, so the two share one set
        /// of signal objects.
        /// </summary>
        private readonly Lazy<IReadOnlyList<SignalAdapter>> signals;

        public SignalManagerAdapter(Layer3Id id, DocumentAdapter document) : base(id)
        {
            this.document = document;
            this.subNets = new Lazy<IReadOnlyList<SignalSubNetAdapter>>(CollectSubNets);
            this.signals = new Lazy<IReadOnlyList<SignalAdapter>>(CollectSignals);
        }

        /// <summary>
        /// Flattens each surviving signal's sub-nets in signal order. Reading signals.Value here
        /// triggers the full signal build if it has not run yet.
        /// </summary>
        private IReadOnlyList<SignalSubNetAdapter> CollectSubNets()
        {
            var list = new List<SignalSubNetAdapter>();

            foreach (var signal in this.signals.Value)
            {
                list.AddRange(signal.SubNets.Value);
            }

            return list;
        }

        private IReadOnlyList<SignalAdapter> CollectSignals()
        {
            // Keyed by the net's Id, so nets and ports that lead to the same net share one
            // SignalAdapter.
            var signalsDict = new Dictionary<Layer3Id, SignalAdapter>();
            foreach (var net in UDMUtils.GetObjectAdapters<NetAdapter>(document.DM_NetCount(), document.DM_Nets))
            {
                var signalName = net.DM_FullNetName();
                // Nets with a null or empty full name get no signal from this loop, though a port
                // on that net can still create one below.
                if (!String.IsNullOrEmpty(signalName))
                {
                    // A leading "Net", in any case, is cut off only when the net's signal has a
                    // pin name. For example, "NetU1" becomes "U1", while "Net5" without a pin name
                    // stays as it is.
                    if (signalName.StartsWith("Net", StringComparison.OrdinalIgnoreCase) && net.Signal.FullNameInfo.PinName.Length > 0)
                    {
                        signalName = signalName.Substring(3);
                    }

                    if (!signalsDict.TryGetValue(net.Id, out var signalAdapter))
                    {
                        signalAdapter = new SignalAdapter(Layer3Id.Create(), signalName, document, net);
                        signalsDict.Add(net.Id, signalAdapter);
                    }

                    // Every item of the net becomes a node of this signal, each with a fresh Id.
                    var netItems = UDMUtils.GetObjectAdapters<NetItemAdapter>(net.DM_AllNetItemCount(), net.DM_AllNetItems);
                    foreach (var node in netItems)
                    {
                        var signalNode = new SignalNodeAdapter(Layer3Id.Create(), node, signalAdapter, document);
                        signalAdapter.AddNode(signalNode);
                    }
                }
            }

            foreach (var port in UDMUtils.GetObjectAdapters<NetItemPortAdapter>(document.DM_PortCount(), document.DM_Ports))
            {
                if (port.DM_OwnerNetPhysical() is NetAdapter net)
                {
                    // The port's short descriptor names the signal only when this net had no
                    // signal yet; an existing signal keeps its net-derived name.
                    var signalName = port.DM_ShortDescriptorString();
                    if (!signalsDict.TryGetValue(net.Id, out var signalAdapter))
                    {
                        signalAdapter = new SignalAdapter(Layer3Id.Create(), signalName, document, net);
                        signalsDict.Add(net.Id, signalAdapter);
                    }

                    signalAdapter.AddNode(new SignalNodeAdapter(Layer3Id.Create(), port, signalAdapter, document));
                    // Along with the port itself, every pin of its net is added again as a new
                    // node, even if the net loop above already added nodes for that net.
                    foreach (var pin in UDMUtils.GetObjectAdapters<NetItemPinAdapter>(net.DM_PinCount(), net.DM_Pins))
                    {
                        signalAdapter.AddNode(new SignalNodeAdapter(Layer3Id.Create(), pin, signalAdapter, document));
                    }
                }
            }

            var emptySignals = new List<Layer3Id>();

            foreach (var sig in signalsDict)
            {
                var signal = sig.Value;
                // A bus signal absorbs each member signal whose prefix matches a member name,
                // ignoring case. Only the first match in dictionary order is used, and names with
                // no match are skipped.
                if (signal.IsBusSignal())
                {
                    foreach (var currSignalName in signal.GetSignals())
                    {
                        var success = false;
                        SignalAdapter current = null;
                        foreach (var part in signalsDict.Values)
                        {
                            success = String.Equals(part.DM_Prefix(), currSignalName, StringComparison.OrdinalIgnoreCase);
                            if (success)
                            {
                                current = part;
                                break;
                            }
                        }

                        if (success)
                        {
                            // The matched member is marked for removal even when its nodes are not
                            // copied.
                            emptySignals.Add(current.Id);
                            // When the bus signal's first node is a harness driver pin, its
                            // members are dropped without giving it their nodes.
                            if (signal.Nodes.Count > 0 && signal.Nodes.First().DM_ObjectKind() == TWorkspaceObjectId.eHarnessDriverPinObj)
                            {
                                continue;
                            }

                            foreach (var node in current.Nodes)
                            {
                                signal.AddNode(node);
                            }
                        }
                    }
                }

                // This test runs after the merge, so a bus label with one node of its own survives
                // once it has absorbed at least one more.
                if (signal.Nodes.Count < 2)
                {
                    emptySignals.Add(sig.Key);
                }
            }

            // A signal can be listed more than once, for example as a member of two buses;
            // Dictionary.Remove just returns false for a key that is already gone.
            foreach (var empty in emptySignals)
            {
                signalsDict.Remove(empty);
            }

            // Links are built only after all merging and removal, so copied nodes take part in the
            // joins and removed signals get none.
            foreach (var sig in signalsDict.Values)
            {
                sig.CreateJoins();
            }

            return signalsDict.Values.ToList();
        }

        internal override IDMObjectType ObjectType() => IDMObjectType.eSignalManager;

        #region IDMObject
        public override string DM_LongDescriptorString() => DM_ObjectKindString();
        public override IDocument DM_OwnerDocument() => this.document;
        public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eSignalManager;
        #endregion IDMObject

        #region ISignalManager
        /// <summary>
        /// Index into the flattened sub-net list; the first call builds both the signals and the
        /// sub-nets.
        /// </summary>
        public ISubNet DM_SubNets(int argIndex) => this.subNets.Value[argIndex];
        public IInstance DM_Instances(int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_Instances), this);
        public IInstance DM_InstanceKinds(int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_InstanceKinds), this);
        public ISignal DM_Signals(int argIndex) => this.signals.Value[argIndex];
        public IEntityPort DM_EntityPorts(int argIndex) => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_EntityPorts), this);

        public int DM_SubNetCount() => this.subNets.Value.Count;
        public int DM_InstanceCount() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_InstanceCount), this);
        public int DM_InstanceKindCount() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_InstanceKindCount), this);
        public int DM_SignalCount() => this.signals.Value.Count;
        public int DM_EntityPortCount() => throw ExceptionUtils.CreateInvalidOperationException(nameof(DM_EntityPortCount), this);
        #endregion ISignalManager
    }
}
