/*
 * Groups nets that are joined by coupling connectors into one aggregate net, answers the NCNetBase
 * queries by combining its member nets, and keeps that grouping correct as couplings and
 * connections are added or removed. Queries on pins, pulls, terminations, logic blocks and
 * constant providers flatten or sum the members' answers, while operations that would attach
 * things directly to the aggregate throw NotSupportedException. AddCoupling adopts the nets at a
 * connector's pins and merges any other coupled net it meets. RemoveCoupling and
 * EvaluateMemberNetConnectionRemoval flood-fill across the remaining connectors to decide which
 * nets leave, either into a new coupled net or into none. Each member's CoupledNet back-reference,
 * each net's CouplingConnectors list and the circuit's CoupledNets registry are updated together
 * with m_memberNets and m_connectors, and NCDriver wraps either a pin or a logic block with value
 * equality over whichever it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// Used to connect together A.C coupled nets.
    /// </summary>
    public class NCCoupledNet : NCNetBase
    {
        /// <summary>
        /// Member nets in insertion order. That order sets the DisplayName text, and so the Key,
        /// and decides which members are index 0 and 1 in the JTAG check. Each entry's CoupledNet
        /// is set to point back to this object when it is added.
        /// </summary>
        private readonly List<NCNet> m_memberNets = new List<NCNet>();
        protected override bool RebuildLogicOnCategoryChange => false;
        /// <summary>
        /// A read-only wrapper over the live connector list, so it reflects later additions and
        /// removals.
        /// </summary>
        public ReadOnlyCollection<NCCouplingConnector> Connectors => m_connectors.AsReadOnly();

        /// <summary>
        /// Coupling connectors held by this coupled net. RemoveCoupling reads the count: exactly
        /// one entry means the whole coupled net is dissolved, more than one means the group is
        /// split.
        /// </summary>
        private readonly List<NCCouplingConnector> m_connectors = new List<NCCouplingConnector>();

        /// <summary>
        /// Registers itself in Circuit.CoupledNets at once and acts as its own SuperNet. Every
        /// coupled net created here, including those made while splitting, is therefore visible to
        /// the circuit before any member is added.
        /// </summary>
        public NCCoupledNet(NCCircuit circuit) :
            base(string.Empty)
        {
            Circuit = circuit;
            Circuit.CoupledNets.Add(this);
            SuperNet = this;
            m_checks.Add(new CoupledNetCategoryCheck(this));
        }

        /// <summary>
        /// Reports whether the member at this index in MemberNets has an AC pin on a JTAG component
        /// with an input scan cell (input), or with an output scan cell on the pin or its grouped
        /// pin (output). An index past the end leaves both flags false, and a single qualifying pin
        /// is enough to set a flag.
        /// </summary>
        private void GetMemberNetJtagIO(int memberNet, out bool input, out bool output)
        {
            input = false;
            output = false;
            if (MemberNets.Count <= memberNet)
            {
                return;
            }
            foreach (NCPin pin in MemberNets[memberNet].AllConnectedPins)
            {
                if (pin.Component.IsJtagComponent && pin.IsACPin)
                {
                    if (pin.ScanCellI != null)
                    {
                        input = true;
                    }
                    if (pin.ScanCellO != null ||
                        (pin.GroupedPin != null && pin.GroupedPin.ScanCellO != null))
                    {
                        output = true;
                    }
                }
            }
        }

        #region NCNetBase functions
        public override NCCircuit Circuit { get; }

        /// <summary>
        /// Joins member names with hyphens in member order, so members "N1" and "N2" give "N1-N2".
        /// Key returns the same text, so the key changes whenever membership or its order changes.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                var names = MemberNets.Select(x => x.DisplayName);
                return string.Join("-", names.ToArray());
            }
        }

        public override string Key => DisplayName;

        /// <summary>
        /// A coupled net carries no float value of its own; it sets None and reports success.
        /// </summary>
        internal override bool SetFloatValue()
        {
            FloatValue = FloatValue.None;
            return true;
        }

        /// <summary>
        /// These pull, termination and count queries sum or flatten the members' answers in member
        /// order.
        /// </summary>
        public override int PullCount => m_memberNets.Sum(net => net.PullCount);

        public override IEnumerable<NCPullConnector> PullConnectors
        {
            get
            {
                return m_memberNets.SelectMany(net => net.PullConnectors, (net, c) => c);
            }
        }

        public override int InternalPullCount
        {
            get
            {
                return m_memberNets.Sum(net => net.InternalPullCount);
            }
        }

        public override IEnumerable<KeyValuePair<NCPin, FloatValue>> InternalPulls
        {
            get
            {
                return m_memberNets.SelectMany(net => net.InternalPulls, (net, kvp) => kvp);
            }
        }

        public override IEnumerable<NCDiffTermConnector> DiffTermConnectors
        {
            get
            {
                return m_memberNets.SelectMany(net => net.DiffTermConnectors, (net, tc) => tc);
            }
        }

        public override IEnumerable<NCBiasTermConnector> BiasTermConnectors
        {
            get
            {
                return m_memberNets.SelectMany(net => net.BiasTermConnectors, (net, tc) => tc);
            }
        }

        public override int BiasTermConnectorCount
        {
            get
            {
                return m_memberNets.Sum(net => net.BiasTermConnectorCount);
            }
        }

        /// <summary>
        /// Read through each member's SuperNet rather than the member itself, so blocks attached
        /// anywhere in a member's supernet are included.
        /// </summary>
        public override IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> LogicBlocks =>
            m_memberNets.SelectMany(net => net.SuperNet.LogicBlocks, (net, kvp) => kvp);

        public override IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> CompleteLogicBlocks =>
            m_memberNets.SelectMany(net => net.SuperNet.CompleteLogicBlocks, (net, kvp) => kvp);

        public override int LogicBlockCount => m_memberNets.Sum(net => net.LogicBlockCount);

        public override int CompleteLogicBlockCount => m_memberNets.Sum(net => net.CompleteLogicBlockCount);

        /// <summary>
        /// Logic blocks live on the member nets. Adding, removing or marking them dirty through the
        /// coupled net always throws NotSupportedException.
        /// </summary>
        internal override void AddLogicBlock(NCLogicBlock block, NCLogicBlockIOType IODirection)
        {
            throw new NotSupportedException("Logic blocks cannot be directly attached to coupled nets");
        }

        internal override void RemoveLogicBlock(NCLogicBlock block)
        {
            throw new NotSupportedException("Logic blocks are not attached directly to couple nets");
        }

        internal override void MarkLogicBlocksDirty()
        {
            throw new NotSupportedException("Logic blocks are not attached directly to couple nets");
        }

        /// <summary>
        /// Lists the members' direction-control blocks first, then the entries in the inherited
        /// m_dircontrolBlocks list; the enable-control view below follows the same pattern.
        /// </summary>
        internal override IEnumerable<NCLogicBlock> DirControlLogicBlocks
        {
            get
            {
                var nets = m_memberNets.SelectMany(net => net.DirControlLogicBlocks, (net, block) => block);
                return nets.Concat(m_dircontrolBlocks);
            }
        }

        internal override void AddDirControlLogicBlock(NCLogicBlock block)
        {
            throw new NotSupportedException("Logic blocks cannot be directly attached to coupled nets");
        }

        internal override bool RemoveDirControlLogicBlock(NCLogicBlock block)
        {
            throw new NotSupportedException("Logic blocks cannot be directly attached to coupled nets");
        }

        internal override IEnumerable<NCLogicBlock> EnableControlLogicBlocks
        {
            get
            {
                var nets = m_memberNets.SelectMany(net => net.EnableControlLogicBlocks, (net, block) => block);
                return nets.Concat(m_encontrolBlocks);
            }
        }

        internal override void AddEnableControlLogicBlock(NCLogicBlock block)
        {
            throw new NotSupportedException("Logic blocks cannot be directly attached to coupled nets");
        }

        internal override bool RemoveEnableControlLogicBlock(NCLogicBlock block)
        {
            throw new NotSupportedException("Logic blocks cannot be directly attached to coupled nets");
        }

        /// <summary>
        /// The coupled net counts as an Input constant as soon as any member is one; otherwise it
        /// reports Invalid and never another drive value.
        /// </summary>
        public override DriveValue ConstantValue
        {
            get
            {
                if (m_memberNets.Any(net => net.ConstantValue == DriveValue.Input))
                {
                    return DriveValue.Input;
                }
                return DriveValue.Invalid;
            }
        }

        /// <summary>
        /// Takes the highest source priority among members whose ConstantValue is Input, starting
        /// from None. Members with any other value are skipped even if their priority is higher,
        /// and with no Input member the result stays None.
        /// </summary>
        public override ConstProviderPriority ConstantValueSourcePriority
        {
            get
            {
                ConstProviderPriority priority = ConstProviderPriority.None;
                foreach (NCNet net in m_memberNets)
                {
                    if (net.ConstantValue == DriveValue.Input &&
                        net.ConstantValueSourcePriority > priority)
                    {
                        priority = net.ConstantValueSourcePriority;
                    }
                }
                return priority;
            }
        }

        /// <summary>
        /// Uses the same any-member-is-Input test as ConstantValue, so the two always agree.
        /// </summary>
        public override bool IsConstantNet => m_memberNets.Any(net => net.ConstantValue == DriveValue.Input);

        public override IEnumerable<ConstantProviderBase> ConstantProviders =>
            m_memberNets.SelectMany(net => net.ConstantProviders, (net, icp) => icp);

        /// <summary>
        /// Only the members' providers are reachable, through ConstantProviders; this accessor
        /// always throws.
        /// </summary>
        internal override IEnumerable<ConstantProviderBase> DirectlyAttachedConstantProviders =>
            throw new NotSupportedException("Can't access directly attached constant providers on a coupled net");

        /// <summary>
        /// Picks a category by precedence, not by member order: a power or ground member wins
        /// first, with the first such member's exact category copied, then TAP, then
        /// TerminationRef, else Unclassified. For example, a TAP member listed before a ground
        /// member still gives the ground category. The context argument is not read, which is why
        /// AddCoupling and RemoveCoupling can pass null.
        /// </summary>
        internal override void DetermineNetCategory(AccessibilityContext context)
        {

            foreach (NCNetBase net in MemberNets)
            {
                if (net.UnderlyingCategory.IsPowerGround())
                {
                    Category = net.UnderlyingCategory;
                    return;
                }
            }
            foreach (NCNetBase net in MemberNets)
            {
                if (net.UnderlyingCategory == NetCategory.TAP)
                {
                    Category = NetCategory.TAP;
                    return;
                }
            }
            foreach (NCNet net in MemberNets)
            {
                if (net.UnderlyingCategory == NetCategory.TerminationRef)
                {
                    Category = NetCategory.TerminationRef;
                    return;
                }
            }
            Category = NetCategory.Unclassified;
        }

        /// <summary>
        /// The SeenNets set in the shared context stops repeat visits, so an accessibility pass
        /// that comes back to this coupled net through its pins ends here instead of recursing.
        /// </summary>
        internal override void DetermineNetAccessibility(AccessibilityContext context)
        {
            if (context.SeenNets.Contains(this))
            {
                return;
            }
            context.SeenNets.Add(this);
            UpdateAccessibilityFromPins(context);
        }

        public override bool IsPinConnected(NCPin pin)
        {
            return m_memberNets.Any(net => net.IsPinConnected(pin));
        }

        public override int ConnectedPinCount => m_memberNets.Sum(net => net.ConnectedPinCount);

        public override IEnumerable<NCPin> AllConnectedPins =>
            m_memberNets.SelectMany(net => net.AllConnectedPins, (net, pin) => pin);

        /// <summary>
        /// The coupled net already spans every coupled member, so its coupled-pin views equal its
        /// plain connected and output pin views.
        /// </summary>
        public override IEnumerable<NCPin> AllCoupledPins => AllConnectedPins;

        public override IEnumerable<NCPin> ConnectedInputPins =>
            m_memberNets.SelectMany(net => net.ConnectedInputPins, (net, pin) => pin);

        public override IEnumerable<NCPin> ConnectedCoupledOutputPins => ConnectedOutputPins;

        public override IEnumerable<NCPin> ConnectedOutputPins =>
            m_memberNets.SelectMany(net => net.ConnectedOutputPins, (net, pin) => pin);

        /// <summary>
        /// Not supported on a coupled net; it always throws.
        /// </summary>
        public override IEnumerable<NCPin> ConnectedPinsWithName(string name)
        {
            throw new NotSupportedException("The method or operation is not implemented.");
        }

        public override bool IsConnected(List<NCNetBase> nets)
        {
            return m_memberNets.Any(net => net.IsConnected(nets));
        }

        /// <summary>
        /// Writes members in NumStringComparer order of their display names, each inside a
        /// StartCoupledNet/EndCoupledNet pair. The content inside each pair comes from the member's
        /// supernet rather than from the member alone.
        /// </summary>
        public override void OutputNetInformation(INetOutputVisitor visitor)
        {
            var sortedNets = MemberNets.OrderBy(n => n.DisplayName, NumStringComparer.Instance);
            foreach (NCNet net in sortedNets)
            {
                visitor.StartCoupledNet(net.DisplayName);
                net.SuperNet.OutputNetInformation(visitor);
                visitor.EndCoupledNet();
            }
        }

        /// <summary>
        /// Keeps only Grouped pins whose grouped pin has an output scan cell, reading GroupedPin on
        /// every Grouped pin.
        /// </summary>
        public override IEnumerable<NCPin> ConnectedCoupledGroupedOutputPins =>
            AllConnectedPins.Where((p) => p.Type == NCPinType.Grouped && p.GroupedPin.ScanCellO != null);

        /// <summary>
        /// Each member descriptor is cast to NetDescriptor, so a member that returns any other
        /// descriptor type makes this throw InvalidCastException.
        /// </summary>
        public override IDescriptor ToDescriptor()
        {
            var descriptors = MemberNets.Select(n => (NetDescriptor)n.ToDescriptor());
            return new LinkedNetDescriptor(Name, descriptors);
        }

        /// <summary>
        /// Has no effect for a coupled net.
        /// </summary>
        internal override void ClearPinTypeCache()
        {
        }
        #endregion

        #region coupling support
        /// <summary>
        /// For each pin, adds the connector once to that pin's net's CouplingConnectors. A net with
        /// no coupled net joins this one. A net in another coupled net triggers a merge in which
        /// the coupled net of the first pin's net absorbs the other. The connector is recorded here
        /// only once, even if added again.
        /// </summary>
        internal void AddCoupling(NCCouplingConnector connector)
        {
            // The first pin sets the reference net. A capacitor whose ends share that net is
            // ignored before anything is recorded.
            NCPin fromPin = connector.Pins.FirstOrDefault();
            if (fromPin != null && connector.Pins.Skip(1).Any(p => p.Net == fromPin.Net))
            {
                // circular coupling cap, just ignore
                return;
            }

            foreach (NCPin pin in connector.Pins)
            {
                if (!pin.Net.CouplingConnectors.Contains(connector))
                {
                    pin.Net.CouplingConnectors.Add(connector);
                }

                // A net that already belongs to this coupled net, for example from an earlier
                // connector, is left unchanged.
                NCCoupledNet oldCoupledNet = pin.Net.CoupledNet;
                if (oldCoupledNet == null)
                {
                    pin.Net.CoupledNet = this;
                    m_memberNets.Add(pin.Net);
                }
                else if (oldCoupledNet != this)
                {
                    MergeCoupledNets(fromPin.Net, pin.Net);
                }
            }

            if (!m_connectors.Contains(connector))
            {
                m_connectors.Add(connector);
            }

            // The category is recomputed after membership changes; null is passed because the
            // context is not read.
            DetermineNetCategory(null);
        }

        /// <summary>
        /// Removes one coupling connector and reshapes the group. With exactly one connector it
        /// dissolves the coupled net, but only if that connector matches, and otherwise does
        /// nothing. With more, it finds the nets reachable from the connector's From side without
        /// it and detaches the side that no longer shares a connector with the rest. With none
        /// recorded, it only takes the connector off its two nets' lists.
        /// </summary>
        internal void RemoveCoupling(NCCouplingConnector connector)
        {
            if (m_connectors.Count == 1)
            {
                // only one coupling cap, delete the coupled net entirely
                if (m_connectors[0] == connector)
                {
                    // Each member loses its back-reference and the connector, and the components
                    // on its pins are notified before the coupled net is unregistered from the
                    // circuit.
                    foreach (NCNet net in m_memberNets)
                    {
                        net.CoupledNet = null;
                        net.CouplingConnectors.Remove(connector);
                        foreach (NCPin pin in net.AllConnectedPins)
                        {
                            pin.Component.NetAccessibilityChanged(null);
                        }
                    }
                    m_connectors.Clear();
                    Circuit.CoupledNets.Remove(this);
                }
            }
            else if (m_connectors.Count > 1)
            {
                // more than one coupling cap, 1 or more coupled nets split off
                NCCouplingConnector foundConn = m_connectors.Find(c => c == connector);
                if (foundConn != null)
                {
                    // Flood-fills from the connector's From net over every other connector held
                    // here.
                    GetNetsCoupledOnFirstPin(foundConn, out List<NCNet> firstHalfNets, out List<NCCouplingConnector> firstHalfCoupleCaps);

                    NCNet otherNet = null;
                    // With connectors c1 (A to B) and c2 (B to C): removing c1 floods from A and
                    // finds no other connector, so the count is 0 and A leaves alone. Removing c2
                    // floods from B and reaches c1 and A, so the count 1 equals 2 - 1 and the nets
                    // outside {A, B}, here C, leave. A count between those moves the From side
                    // into a new coupled net, since both sides still hold connectors.
                    if (firstHalfCoupleCaps.Count < m_connectors.Count - 1)
                    {
                        if (firstHalfCoupleCaps.Count == 0)
                        {
                            otherNet = RemoveSingleNetBaseFromList(firstHalfNets);
                        }
                        else
                        {
                            ExtractNewCoupledNetFromThisOne(foundConn, firstHalfNets, firstHalfCoupleCaps);
                        }
                    }
                    else
                    {
                        otherNet = RemoveSingleNetBaseNotInList(firstHalfNets);
                    }
                    // The removed connector never appears in either half's connector list; it is
                    // dropped here and from its two end nets.
                    m_connectors.Remove(foundConn);

                    foundConn.From.Net.CouplingConnectors.Remove(foundConn);
                    foundConn.To.Net.CouplingConnectors.Remove(foundConn);

                    DetermineNetCategory(null);

                    // Notifications cover the members still in this coupled net and the net
                    // returned by the single-net cases.
                    foreach (NCNet net in m_memberNets)
                    {
                        foreach (NCPin pin in net.AllConnectedPins)
                        {
                            pin.Component.NetAccessibilityChanged(null);
                        }
                    }
                    if (otherNet != null)
                    {
                        foreach (NCPin pin in otherNet.AllConnectedPins)
                        {
                            pin.Component.NetAccessibilityChanged(null);
                        }
                    }
                }
            }
            else
            {
                connector.From.Net.CouplingConnectors.Remove(connector);
                connector.To.Net.CouplingConnectors.Remove(connector);
            }
        }

        /// <summary>
        /// Detaches every member that the flood-fill did not reach, clears its back-reference and
        /// returns the first of them for notification. Removal waits until after the loop because
        /// m_memberNets is being enumerated.
        /// </summary>
        private NCNet RemoveSingleNetBaseNotInList(List<NCNet> firstHalfNets)
        {
            NCNet otherNet = null;
            List<NCNet> removeNets = new List<NCNet>();
            foreach (NCNet member in m_memberNets)
            {
                if (!firstHalfNets.Contains(member))
                {
                    member.CoupledNet = null;
                    removeNets.Add(member);
                    if (otherNet == null)
                    {
                        otherNet = member;
                    }
                }
            }
            foreach (NCNet nc in removeNets)
            {
                m_memberNets.Remove(nc);
            }
            return otherNet;
        }

        /// <summary>
        /// Detaches the From net and every listed net sharing its SuperNet, then returns the From
        /// net. firstHalfNets is never empty here, because GetNetsCoupledOnFirstPin always starts
        /// it with the From net.
        /// </summary>
        private NCNet RemoveSingleNetBaseFromList(List<NCNet> firstHalfNets)
        {
            NCNet otherNet = firstHalfNets[0];
            foreach (NCNet member in firstHalfNets.Where(n => n.SuperNet == otherNet.SuperNet))
            {
                m_memberNets.Remove(member);
                member.CoupledNet = null;
            }

            return otherNet;
        }

        /// <summary>
        /// Creates a coupled net, which its constructor registers in the circuit, and moves the
        /// reached members into it. The reached connectors are removed from this coupled net and
        /// copied to the new one, except foundConn.
        /// </summary>
        private void ExtractNewCoupledNetFromThisOne(NCCouplingConnector foundConn, List<NCNet> firstHalfNets, List<NCCouplingConnector> firstHalfCoupleCaps)
        {
            NCCoupledNet newCoupledNet = new NCCoupledNet(Circuit);
            foreach (NCNet member in firstHalfNets)
            {
                newCoupledNet.m_memberNets.Add(member);
                member.CoupledNet = newCoupledNet;
                m_memberNets.Remove(member);
            }
            foreach (NCCouplingConnector coupleCap in firstHalfCoupleCaps)
            {
                if (coupleCap != foundConn)
                {
                    newCoupledNet.m_connectors.Add(coupleCap);
                }
                m_connectors.Remove(coupleCap);
            }
        }

        /// <summary>
        /// Starting from foundConn.From.Net, repeatedly looks for a connector other than foundConn
        /// that touches a pin of a collected net and has not yet been collected, then collects it
        /// and both its end nets. Each discovery restarts the scan, and the loop ends after a full
        /// pass finds nothing new.
        /// </summary>
        private void GetNetsCoupledOnFirstPin(NCCouplingConnector foundConn, out List<NCNet> firstHalfNets, out List<NCCouplingConnector> firstHalfCoupleCaps)
        {
            bool allFound = false;
            firstHalfNets = new List<NCNet>();
            firstHalfCoupleCaps = new List<NCCouplingConnector>();
            firstHalfNets.Add(foundConn.From.Net);
            // Breaking out of every loop right after firstHalfNets grows is required: the outer
            // foreach enumerates that same list, and continuing after an Add would throw
            // InvalidOperationException.
            while (!allFound)
            {
                allFound = true;
                foreach (NCNet net in firstHalfNets)
                {
                    foreach (NCPin pin in net.AllConnectedPins)
                    {
                        foreach (NCCouplingConnector coupleConn in m_connectors)
                        {
                            if (coupleConn.Contains(pin) &&
                                !firstHalfCoupleCaps.Contains(coupleConn) &&
                                coupleConn != foundConn)
                            {
                                firstHalfCoupleCaps.Add(coupleConn);
                                // The far net is added only once, even when two capacitors reach
                                // it.
                                if (!firstHalfNets.Contains(coupleConn.OtherPin(pin).Net))
                                {
                                    firstHalfNets.Add(coupleConn.OtherPin(pin).Net);
                                }
                                if (!firstHalfNets.Contains(pin.Net))
                                {
                                    firstHalfNets.Add(pin.Net);
                                }
                                allFound = false;
                                break;
                            }
                        }
                        if (!allFound)
                        {
                            break;
                        }
                    }
                    if (!allFound)
                    {
                        break;
                    }
                }
            }

            // Add unconnected members to the new coupled net
            foreach (NCNet member in m_memberNets)
            {
                // Members that share a SuperNet with a collected net join the first half even
                // without a connector of their own, so the members of one supernet stay on the
                // same side.
                if (!firstHalfNets.Contains(member) &&
                    firstHalfNets.Any(n => n.SuperNet == member.SuperNet))
                {
                    firstHalfNets.Add(member);
                }
            }
        }
        #endregion

        /// <summary>
        /// Merges the coupled nets of several members of one supernet into the first member's
        /// coupled net. It throws ArgumentException on an empty array, and
        /// InvalidOperationException when a net has no coupled net or a different supernet. Merges
        /// already done for earlier entries stay in place when a later entry throws.
        /// </summary>
        internal static void MergeCoupledNetsOnSuperNetMembers(params NCNetBase[] membersWithCoupledNets)
        {
            if (membersWithCoupledNets.Length == 0)
            {
                throw new ArgumentException("membersWithCoupledNets is empty!");
            }
            NCNetBase first = membersWithCoupledNets[0];

            NCNetBase supernet = first.SuperNet;
            NCCoupledNet otherCoupledNet = first.CoupledNet
                ?? throw new InvalidOperationException("Cannot merge coupled nets as net '" + first.Name + "' does not have a coupled net.");

            for (int i = 1; i < membersWithCoupledNets.Length; ++i)
            {
                NCNetBase net = membersWithCoupledNets[i];
                if (supernet != net.SuperNet)
                {
                    throw new InvalidOperationException("Cannot merge coupled nets; not all nets share a single supernet.");
                }
                NCCoupledNet newCoupledNet = net.CoupledNet
                    ?? throw new InvalidOperationException("Cannot merge coupled nets as net '" + net.Name + "' does not have a coupled net.");
                if (newCoupledNet != otherCoupledNet)
                {
                    otherCoupledNet.MergeCoupledNetsMembersAndConnectors(newCoupledNet);
                    newCoupledNet.Circuit.CoupledNets.Remove(newCoupledNet);

                    // After absorbing another coupled net, repoints each supernet member whose
                    // UnderlyingCoupledNet is still the absorbed object; members moved by the
                    // merge already point at the surviving one.
                    if (supernet is NCSuperNet superNet)
                    {
                        foreach (NCNet memberNet in superNet.MemberNets)
                        {
                            if (ReferenceEquals(memberNet.UnderlyingCoupledNet, newCoupledNet))
                            {
                                memberNet.CoupledNet = first.CoupledNet;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the other coupled net's members and connectors without a duplicate check and
        /// repoints each moved member to this one. The other coupled net keeps its own lists and
        /// stays registered, so callers remove it from Circuit.CoupledNets.
        /// </summary>
        internal void MergeCoupledNetsMembersAndConnectors(NCCoupledNet coupledNetToMerge)
        {
            foreach (NCNet net in coupledNetToMerge.m_memberNets)
            {
                m_memberNets.Add(net);
                net.CoupledNet = this;
            }

            foreach (NCCouplingConnector conn in coupledNetToMerge.m_connectors)
            {
                m_connectors.Add(conn);
            }
        }

        /// <summary>
        /// Merges net2's coupled net into net1's and unregisters net2's. Does nothing if either net
        /// has no coupled net or both already share one.
        /// </summary>
        internal static void MergeCoupledNets(NCNet net1, NCNet net2)
        {
            NCCoupledNet coupledNet1 = net1.CoupledNet;
            NCCoupledNet coupledNet2 = net2.CoupledNet;
            
            if (coupledNet1 == null || net2.CoupledNet == null)
            {
                return;
            }

            if (coupledNet1 != coupledNet2)
            {
                coupledNet1.MergeCoupledNetsMembersAndConnectors(coupledNet2);
                coupledNet2.Circuit.CoupledNets.Remove(coupledNet2);
            }
        }

        public bool IsCoupledNetFullyJtagTestable()
        {
            // For a coupled net to be fully jtag testable we need there to be two member's nets,
            // one member with jtag drivers to all pins and another member with jtag receivers
            // to all pins.
            if (MemberNets.Count != 2)
            {
                return false;
            }
            bool input0, output0;
            GetMemberNetJtagIO(0, out input0, out output0);
            bool input1, output1;
            GetMemberNetJtagIO(1, out input1, out output1);
            // Member 0 driving and member 1 receiving, or the reverse, passes. A member that both
            // drives and receives does not pass on its own: output0 and input0 true with member 1
            // having no JTAG pins gives false.
            return (output0 && input1) || (output1 && input0);
        }

        /// <summary>
        /// A read-only wrapper over the live member list, so it reflects later membership changes.
        /// </summary>
        public ReadOnlyCollection<NCNet> MemberNets => m_memberNets.AsReadOnly();

        /// <summary>
        /// Checks, after a plain connection between two pins is removed, whether the coupled net
        /// has split. If the To pin is still among the From net's pins, nothing changes. Otherwise
        /// it walks coupling connectors outward from the From net. Reaching a net that holds the To
        /// pin means the sides are still coupled and nothing moves; finishing without reaching it
        /// moves every visited net and connector into a new coupled net.
        /// </summary>
        internal void EvaluateMemberNetConnectionRemoval(NCConnector removedConn)
        {
            NCPin fromPin = removedConn.From;
            NCPin toPin = removedConn.To;
            List<NCCouplingConnector> moveCoupleConn = new List<NCCouplingConnector>();
            List<NCNet> moveNets = new List<NCNet>();

            bool found = true;
            bool allFound = false;
            moveNets.Add(fromPin.Net);
            foreach (NCPin pin in fromPin.Net.AllConnectedPins)
            {
                if (toPin == pin)
                {
                    found = false;
                    break;
                }
            }
            if (found)
            {
                while (!allFound)
                {
                    allFound = true;

                    // An indexed loop instead of foreach, because moveNets grows while it is
                    // walked and new nets are visited in the same pass. allFound is reset whenever
                    // a connector is newly collected, so the outer loop repeats until a pass
                    // collects nothing.
                    for (int i = 0; i < moveNets.Count; i++)
                    {
                        NCNet net = moveNets[i];
                        if (found == false)
                        {
                            break;
                        }
                        // Follows each net's own CouplingConnectors list rather than m_connectors.
                        foreach (NCCouplingConnector conn in net.CouplingConnectors)
                        {
                            if (!moveCoupleConn.Contains(conn))
                            {
                                moveCoupleConn.Add(conn);
                                // Takes the end of the connector away from the current net.
                                NCNet otherNet = conn.From.Net == net ? conn.To.Net : conn.From.Net;
                                if (!moveNets.Contains(otherNet))
                                {
                                    moveNets.Add(otherNet);
                                }
                                allFound = false;
                                foreach (NCPin otherNetPin in otherNet.AllConnectedPins)
                                {
                                    if (toPin == otherNetPin)
                                    {
                                        found = false;
                                        break;
                                    }
                                }
                            }
                            if (found == false)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (found == true)
            {
                // Only the From side moves; the To side and everything still reachable from it
                // stay in this coupled net.
                NCCoupledNet newCoupledNet = new NCCoupledNet(Circuit);
                foreach (NCNet member in moveNets)
                {
                    m_memberNets.Remove(member);
                    newCoupledNet.m_memberNets.Add(member);
                    member.CoupledNet = newCoupledNet;
                }
                foreach (NCCouplingConnector conn in moveCoupleConn)
                {
                    m_connectors.Remove(conn);
                    newCoupledNet.m_connectors.Add(conn);
                }
            }
        }

    }
    #region Drivers
    /// <summary>
    /// Contains the drivers (input pins and logic blocks) connected directly to a net.
    /// Note that a constant generator is considered a driver, but not an input
    /// pin that happens to be constant.
    /// </summary>
    public class NCDriver
    {
        /// <summary>
        /// Each constructor sets exactly one of Pin and LogicBlock; the other stays null.
        /// </summary>
        public readonly NCPin Pin;
        public readonly NCLogicBlock LogicBlock;

        public bool IsPin => Pin != null;

        public bool IsBlock => LogicBlock != null;

        public NCDriver(NCPin p)
        {
            Pin = p;
        }

        public NCDriver(NCLogicBlock b)
        {
            LogicBlock = b;
        }

        /// <summary>
        /// Two drivers are equal only when they hold the same kind of driver and that pin or block
        /// is equal; null or a non-driver object is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as NCDriver);
        }

        public bool Equals(NCDriver other)
        {
            if (other == null)
            {
                return false;
            }
            if ((other.IsPin != IsPin) || (other.IsBlock != IsBlock))
            {
                return false;
            }
            if (IsPin)
            {
                return Pin.Equals(other.Pin);
            }
            return LogicBlock.Equals(other.LogicBlock);
        }

        /// <summary>
        /// The hash follows the held pin or block, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (IsPin)
            {
                return Pin.GetHashCode();
            }
            return LogicBlock.GetHashCode();
        }
    }
    #endregion
}
