using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    using System.Collections.ObjectModel;
    using MELMELIA.Common;

    // A supernet is a collection of nets that are connected together on a board.
    //
    // Supernets are created by the checking code as it discovers connections when it checks connectors.
    // Initially these nets contain solitary nets connected together. If a connector is removed then a
    // supernet can become several supernets.
    //
    // Net categories and floating classes are decided at the supernet level.
    // All supernets have a PowerGround rating, and carry that information down to the nets, when known.

    public class NCSuperNet : NCNetBase
    {
        private List<NCPin> m_inputPins;
        private List<NCPin> m_outputPins;
        private List<NCPin> m_localGroupedOutputPins;
        private List<NCPin> m_localGroupedInputPins;
        private bool? m_hasAcPins;
        private NCCircuit m_circuit;
        private readonly List<NCNet> m_memberNets = new List<NCNet>();

        private NCSuperNet()
            : base(string.Empty)
        {
            m_checks.Add(new ConflictingCategoriesCheck(this));
            m_checks.Add(new CompliancePinsCheck(this));

            // Until supernet is properly created through a constructor set to unclassified
            m_category = NetCategory.Unclassified;
            SuperNet = this;
            DisableChecks();
        }

        internal NCSuperNet(NCNetConnection conn)
            : this()
        {
            ConstructSuperNet(conn);
        }

        internal NCSuperNet(NCConnector conn)
            : this()
        {
            ConstructSuperNet(conn);
        }

        internal NCSuperNet(NCConnector[] connections)
            : this()
        {
            ConstructSuperNet(connections);
        }

        /// <summary>
        /// Build outward from nets on other side of each connector
        /// Adds already existing supernets wholesale
        /// Note: you can't determine supernet state including category (coupled nets issue when combining superdeluxnets) until all connections are made
        ///     - because under construction, supernets may not yet be aware of which member nets are coupled nets
        /// </summary>
        /// <param name="connections"></param>
        private void ConstructSuperNet(params NCConnectionBase[] connections)
        {
            // With no connections there are no nets to merge, so an empty supernet would be built.
            if (connections.Length == 0)
            {
                throw new ArgumentException("connections is empty");
            }

            // A set of each end's current supernet, so a supernet reached by several connectors is
            // merged only once; a standalone net is its own supernet.
            var conNets = connections.Aggregate(new HashSet<NCNetBase>(), (x, y) =>
            {
                x.Add(y.FromNet.SuperNet);
                x.Add(y.ToNet.SuperNet);
                return x;
            });

            var memberNets = new List<NCNet>();
            var coupledSuperNets = new List<NCNetBase>();
            var coupledNets = new HashSet<NCNetBase>();

            // Tally supernet categories and accessibility.
            var newCategory = NetCategory.Unclassified;
            var newAccessibility = NetAccessibility.Unclassified;

            foreach (NCNetBase n in conNets)
            {
                // Checks on the merged nets are cleared and disabled so they do not run on
                // part-built state.
                n.ClearAllChecks();
                n.DisableChecks();

                // Mark any connected logic blocks as dirty (used in Update on NCCircuit, through undocircuitlogic in definitionreader, to see if logic blocks need to update).
                n.MarkLogicBlocksDirty();

                // The circuit is taken from the first merged net; all merged nets are expected to
                // share it.
                if (m_circuit == null)
                {
                    m_circuit = n.Circuit;
                }

                var superNet = n as NCSuperNet;
                if (superNet != null)
                {
                    memberNets.AddRange(superNet.MemberNets);
                    if (superNet.CoupledNet != null)
                    {
                        // A merged supernet holds its coupled net on a member net, so the member
                        // is collected rather than the supernet.
                        coupledNets.Add(superNet.GetCoupledNetNCNet());
                    }
                }
                else
                {
                    memberNets.Add(n as NCNet);
                    if (n.CoupledNet != null)
                    {
                        coupledNets.Add(n);
                    }
                }

                // Power/ground nets are collected so nets pulled to them by pull connectors can
                // re-evaluate their pull level once the merge is done.
                if (n.IsPowerGround)
                {
                    coupledSuperNets.Add(n);
                }

                newCategory = MixNetCategories(newCategory, n.UnderlyingCategory);
                newAccessibility = MixNetAccessibility(newAccessibility, n.UnderlyingAccessibility);
            }

            Category = newCategory;

            // Accessibility is only mixed in when no category was found; a classified category
            // leaves it unset here.
            if (newCategory == NetCategory.Unclassified)
            {
                Accessibility = newAccessibility;
            }

            // Nets are added after Category is set, because AddNets strips TAP classification only
            // when the supernet is already power/ground.
            AddNets(memberNets);

            EvaluateFloatValue();

            MarkComponentNetAccessibilityChanged();

            // Add connectors from any supernets we have merged with
            // transfer logic blocks
            MergeConnectorsAndLogicFromOtherSuperNets(conNets);

            // Now add connectors
            m_connections.AddRange(connections);

            // Coupled nets are merged only when at least two distinct ones meet in this supernet.
            if (coupledNets.Count > 1)
            {
                NCCoupledNet.MergeCoupledNetsOnSuperNetMembers(coupledNets.ToArray());
            }

            if (coupledSuperNets.Count > 0)
            {
                foreach (NCNetBase powerSuperNet in coupledSuperNets)
                {
                    foreach (var pullConnector in powerSuperNet.PullConnectors)
                    {
                        // For each pull connector on the power/ground net, the far end is the side
                        // not on it; that side gets its pull level re-evaluated.
                        var notPowerSuperNetMember = powerSuperNet.IsPinConnected(pullConnector.From) ? pullConnector.ToNet : pullConnector.FromNet;
                        notPowerSuperNetMember.EvaluateFloatValue();
                    }
                }
            }

            // Setting the name needs categories (e.g. pwr) set first, for connection name.
            ReevaluateName();
            DoChecksOnAllPullConnectors();

            // update tap status on logic blocks
            foreach (var block in LogicBlocks.Select(b => b.Key))
            {
                block.ResetAndCheckTTForShortedNodes();
            }
        }

        /// <summary>
        /// Notifies every component that has a pin on this supernet that its net accessibility may
        /// have changed, each component once.
        /// </summary>
        private void MarkComponentNetAccessibilityChanged()
        {
            // build a list of the components attached to this supernet
            var components = new HashSet<NCComponent>();
            foreach (var pinAccSuperNet in AllConnectedPins)
            {
                // Cannot use NCComponent.HasChecked as it is to be used only for connector loop detection (see GetComponent())
                if (!components.Contains(pinAccSuperNet.Component))
                {
                    components.Add(pinAccSuperNet.Component);
                }
            }
            // Note that we don't need to reevaluate pin accessibility here as has already been done on checked connector

            foreach (var component in components)
            {
                component.NetAccessibilityChanged(null);
            }
        }

        /// <summary>
        /// Moves connectors and defaultlogicnode to this instance.
        /// </summary>
        /// <param name="nets">The nets being merged.</param>
        private void MergeConnectorsAndLogicFromOtherSuperNets(HashSet<NCNetBase> nets)
        {
            foreach (var net in nets)
            {
                var netIsSuperNet = net as NCSuperNet;
                if (netIsSuperNet != null)
                {
                    foreach (NCConnectionBase con in netIsSuperNet.Connectors)
                    {
                        AddConnection(con);
                    }
                    var addedBlocks = new List<NCLogicBlock>();
                    foreach (var block in netIsSuperNet.LocalLogicBlocks)
                    {
                        AddLogicBlock(block.Key, block.Value);
                        addedBlocks.Add(block.Key);
                        block.Key.UpdateNode(netIsSuperNet, this);
                    }
                    // Blocks are removed in a second pass because RemoveLogicBlock changes the
                    // list being enumerated above.
                    foreach (var block in addedBlocks)
                    {
                        netIsSuperNet.RemoveLogicBlock(block);
                    }
                    netIsSuperNet.Circuit.SuperNets.RipOut(netIsSuperNet);
                }
            }
        }

        private void DoChecksOnAllPullConnectors()
        {
            foreach (var net in m_memberNets)
            {
                foreach (var pullConnector in net.PullConnectors)
                {
                    pullConnector.ClearCheck();
                    pullConnector.Check();
                }
            }
        }

        /// <summary>
        /// Returns the first member net that carries a coupled net, or null if none does.
        /// </summary>
        private NCNet GetCoupledNetNCNet()
        {
            return m_memberNets.FirstOrDefault(n => n.UnderlyingCoupledNet != null);
        }

        public override NCCircuit Circuit
        {
            get
            {
                return m_circuit;
            }
        }

        public ReadOnlyCollection<NCNet> MemberNets
        {
            get
            {
                return m_memberNets.AsReadOnly();
            }
        }

        private readonly HashSet<NCConnectionBase> m_connections = new HashSet<NCConnectionBase>();

        public IEnumerable<NCConnectionBase> Connectors
        {
            get
            {
                return m_connections;
            }
        }

        internal void AddConnection(NCConnectionBase c)
        {
            m_connections.Add(c);
        }

        #region Pulls & Logicblocks

        public override int PullCount
        {
            get
            {
                return MemberNets.Sum(net => net.PullCount);
            }
        }

        public override int InternalPullCount
        {
            get
            {
                return MemberNets.Sum(net => net.InternalPullCount);
            }
        }

        public override IEnumerable<NCPullConnector> PullConnectors => MemberNets.SelectMany(net => net.PullConnectors, (net, cn) => cn);

        public override IEnumerable<KeyValuePair<NCPin, FloatValue>> InternalPulls => MemberNets.SelectMany(net => net.InternalPulls, (net, kvp) => kvp);

        /// <summary>
        /// Works out the pull level from the nets on the far pins of pull connectors: power gives
        /// pullup, ground gives pulldown. Returns false only when both are found, with the level
        /// left at None.
        /// </summary>
        internal override bool SetFloatValue()
        {
            // Power/ground supernets are never pulled.
            if (IsPowerGround)
            {
                FloatValue = FloatValue.None;
                return true;
            }

            var hasPullupConnectorsOnConnectedPins = false;
            var hasPulldownConnectorsOnConnectedPins = false;
            foreach (NCPullConnector pullConnector in PullConnectors)
            {
                foreach (NCPin connectedPin in pullConnector.Pins)
                {
                    if (connectedPin.Net.Category == NetCategory.Power)
                    {
                        hasPullupConnectorsOnConnectedPins = true;
                    }
                    else if (connectedPin.Net.Category == NetCategory.Ground)
                    {
                        hasPulldownConnectorsOnConnectedPins = true;
                    }
                }
            }

            if (hasPullupConnectorsOnConnectedPins & hasPulldownConnectorsOnConnectedPins)
            {
                FloatValue = FloatValue.None;
                return false;
            }
            else if (hasPullupConnectorsOnConnectedPins)
            {
                FloatValue = FloatValue.Pullup;
                return true;
            }
            else if (hasPulldownConnectorsOnConnectedPins)
            {
                FloatValue = FloatValue.Pulldown;
                return true;
            }

            FloatValue = FloatValue.None;
            return true;
        }

        public override IEnumerable<NCDiffTermConnector> DiffTermConnectors
        {
            get
            {
                return m_memberNets.SelectMany(net => net.LocalDiffTermConnectors, (net, tc) => tc);
            }
        }

        public override IEnumerable<NCBiasTermConnector> BiasTermConnectors
        {
            get
            {
                return m_memberNets.SelectMany(net => net.LocalBiasTermConnectors, (net, tc) => tc);
            }
        }

        public override int BiasTermConnectorCount
        {
            get
            {
                return BiasTermConnectors.Count();
            }
        }

        /// <summary>
        /// Note that on a super net with logic blocks that are also attached directly to member nets, the
        /// local blocks list will contain all the block on all member nets. This is fine when supernets
        /// are temporarily used for testcoverage generation, but not when they're actually part of the final supernets.
        /// </summary>
        public override IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> LogicBlocks
        {
            get
            {
                var memberBlocks = m_memberNets.SelectMany(net => net.LogicBlocks, (net, kvp) => kvp);
                return memberBlocks.Concat(m_logicBlocks);
            }
        }

        public override IEnumerable<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> CompleteLogicBlocks
        {
            get
            {
                var memberBlocks = m_memberNets.SelectMany(net => net.CompleteLogicBlocks, (net, kvp) => kvp);
                // Local blocks only count as complete when they are top-level (no super blocks)
                // and complete.
                var localBlocks = 
                    m_logicBlocks.Where(block => block.Key.SuperBlocks.Count == 0 && block.Key.BlockComplete);
                return memberBlocks.Concat(localBlocks);
            }
        }

        public override int LogicBlockCount
        {
            get                
            {
                return m_logicBlocks.Count + m_memberNets.Sum(net => net.LogicBlockCount);
            }
        }

        public override int CompleteLogicBlockCount
        {
            get
            {
                return CompleteLogicBlocks.Count();
            }
        }

        private readonly List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> m_logicBlocks = new List<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>>();

        internal ReadOnlyCollection<KeyValuePair<NCLogicBlock, NCLogicBlockIOType>> LocalLogicBlocks
        {
            get
            {
                return m_logicBlocks.AsReadOnly();
            }
        }

        internal override IEnumerable<NCLogicBlock> DirControlLogicBlocks
        {
            get
            {
                var memberDirControllers = m_memberNets.SelectMany(net => net.DirControlLogicBlocks, (net, block) => block);
                return memberDirControllers.Concat(m_dircontrolBlocks);
            }
        }

        internal override IEnumerable<NCLogicBlock> EnableControlLogicBlocks
        {
            get
            {
                var memberEnableControllers = m_memberNets.SelectMany(net => net.EnableControlLogicBlocks, (net, block) => block);
                return memberEnableControllers.Concat(m_encontrolBlocks);
            }
        }

        #endregion

        /// <summary>
        /// True when any given net, or any member of a given supernet, belongs to this supernet.
        /// </summary>
        public override bool IsConnected(List<NCNetBase> nets)
        {
            foreach (NCNetBase net in nets)
            {
                var superNet = net as NCSuperNet;
                if (superNet != null)
                {
                    foreach (NCNet memberNet in superNet.m_memberNets)
                    {
                        if (memberNet.SuperNet == SuperNet)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (net.SuperNet == SuperNet)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override IEnumerable<NCPin> AllConnectedPins
        {
            get
            {
                return m_memberNets.SelectMany(net => net.DirectlyConnectedPins, (net, pin) => pin);
            }
        }

        public override NCCoupledNet CoupledNet
        {
            get
            {
                return m_memberNets.Find(n => n.UnderlyingCoupledNet != null)?.UnderlyingCoupledNet;
            }

            internal set
            {
                throw new NotSupportedException("Can't set coupledNet property on supernet - needs to be set on member net");
            }
        }

        public override IEnumerable<NCPin> AllCoupledPins
        {
            get
            {
                if (CoupledNet != null)
                {
                    return CoupledNet.AllCoupledPins;
                }
                else
                {
                    return AllConnectedPins;
                }
            }
        }

        /// <summary>
        /// Computed on first read and cached; ClearPinTypeCache drops the cache when pins change.
        /// </summary>
        public override IEnumerable<NCPin> ConnectedInputPins
        {
            get
            {
                if (m_inputPins == null)
                {
                    var inputPins = AllConnectedPins.Where(p => p.ScanCellI != null || (p.Component.ComponentType & NCCompType.External) != 0
                                        || (p.ScanCellC != null && p.IsJtagSelfMonitoringOutput));
                    m_inputPins = new List<NCPin>(inputPins);
                }

                return m_inputPins;
            }
        }

        public override IEnumerable<NCPin> ConnectedOutputPins
        {
            get
            {
                if (m_outputPins == null)
                {
                    var outputPins = AllConnectedPins.Where(p => p.ScanCellO != null || (p.Component.ComponentType & NCCompType.External) != 0);
                    m_outputPins = new List<NCPin>(outputPins);
                }

                return m_outputPins;
            }
        }

        public override IEnumerable<NCPin> ConnectedCoupledOutputPins
        {
            get
            {
                if (CoupledNet != null)
                {
                    return CoupledNet.ConnectedCoupledOutputPins;
                }
                else
                {
                    return ConnectedOutputPins;
                }
            }
        }

        /// <summary>
        /// Without a coupled net, this shares the m_localGroupedOutputPins cache with
        /// ConnectedGroupedOutputPins, so whichever runs first fills it for both.
        /// </summary>
        public override IEnumerable<NCPin> ConnectedCoupledGroupedOutputPins
        {
            get
            {
                if (CoupledNet != null)
                {
                    return CoupledNet.ConnectedCoupledGroupedOutputPins;
                }
                else if (m_localGroupedOutputPins == null)
                {
                    var outputPins = AllConnectedPins.Where(p => p.Type == NCPinType.Grouped && p.GroupedPin.ScanCellO != null);
                    m_localGroupedOutputPins = new List<NCPin>(outputPins);
                }

                return m_localGroupedOutputPins;
            }
        }

        public override IEnumerable<NCPin> ConnectedGroupedOutputPins
        {
            get
            {
                return m_localGroupedOutputPins ?? (m_localGroupedOutputPins = base.ConnectedGroupedOutputPins.ToList());
            }
        }

        public override IEnumerable<NCPin> ConnectedGroupedInputPins
        {
            get
            {
                return m_localGroupedInputPins ?? (m_localGroupedInputPins = base.ConnectedGroupedInputPins.ToList());
            }
        }

        public override IEnumerable<NCPin> ConnectedPinsWithName(string name)
        {
            if (name == null)
            {
                return Enumerable.Empty<NCPin>();
            }
            else
            {
                return m_memberNets.SelectMany(net => net.DirectlyConnectedPins, (net, pin) => new { net, pin })
                                   .Where(a => a.pin.Name != null && string.Equals(name, a.pin.Name, StringComparison.OrdinalIgnoreCase))
                                   .Select(a => a.pin);
            }
        }

        public override bool HasACPins
        {
            get => m_hasAcPins ?? (m_hasAcPins = base.HasACPins).Value;
        }

        public override int ConnectedPinCount => m_memberNets.Sum(m => m.DirectlyConnectedPins.Count);

        /// <summary>
        /// Picks the category by fixed priority over member nets: first power/ground member, else
        /// TAP, else TerminationRef, else Unclassified. The context is not used here.
        /// </summary>
        internal override void DetermineNetCategory(AccessibilityContext context)
        {
            foreach (var net in m_memberNets)
            {
                var category = NetCategoryExtensions.IsPowerGround(net.UnderlyingCategory);
                if (category)
                {
                    Category = net.UnderlyingCategory;
                    return;
                }
            }

            foreach (var net in m_memberNets)
            {
                if (net.UnderlyingCategory == NetCategory.TAP)
                {
                    Category = NetCategory.TAP;
                    return;
                }
            }

            foreach (var net in m_memberNets)
            {
                if (net.UnderlyingCategory == NetCategory.TerminationRef)
                {
                    Category = NetCategory.TerminationRef;
                    return;
                }
            }

            //nets in supernets have no ground, power or tap category
            Category = NetCategory.Unclassified;
            return;
        }

        /// <summary>
        /// The pin must be on a member net and in that net's directly connected pins.
        /// </summary>
        public override bool IsPinConnected(NCPin pin)
        {
            return m_memberNets.Any(net => pin.Net == net && net.DirectlyConnectedPins.Contains(pin));
        }

        public override bool IsTrstNet
        {
            get { return m_memberNets.Any(net => net.DirectlySetTrst) || DirectlySetTrst; }
        }

        public override IEnumerable<ConstantProviderBase> ConstantProviders
        {
            get { return m_memberNets.SelectMany(net => net.DirectlyAttachedConstantProviders, (net, cp) => cp); }
        }

        internal override IEnumerable<ConstantProviderBase> DirectlyAttachedConstantProviders
        {
            get { throw new NotSupportedException("Can't access directly attached constant providers on a supernet"); }
        }

        public override string DisplayName
        {
            get { return Name; }
        }

        public override string Key
        {
            get { return DisplayName; }
        }

        #region Logic blocks

        /// <summary>
        /// Adding a block can change completeness of every block on the supernet, so all are marked
        /// dirty.
        /// </summary>
        internal override void AddLogicBlock(NCLogicBlock block, NCLogicBlockIOType IODirection)
        {
            KeyValuePair<NCLogicBlock, NCLogicBlockIOType> blockPair = new KeyValuePair<NCLogicBlock, NCLogicBlockIOType>(block, IODirection);
            m_logicBlocks.Add(blockPair);

            foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> logicBlock in LogicBlocks)
            {
                logicBlock.Key.MarkBlockCompleteDirty();
            }

            CheckDefaultDriverAndConstantNet(null);
        }

        internal override void RemoveLogicBlock(NCLogicBlock block)
        {
            // first mark all logic blocks as dirty
            foreach (KeyValuePair<NCLogicBlock, NCLogicBlockIOType> logicBlock in LogicBlocks)
            {
                logicBlock.Key.MarkBlockCompleteDirty();
            }

            // Now remove logic block (after marking dirty since we want to remove block from complete test in memberchanged check).
            foreach (var logicBlock in m_logicBlocks)
            {
                if (logicBlock.Key == block)
                {
                    m_logicBlocks.Remove(logicBlock);
                    break;
                }
            }

            // Also remove from directly attached logic blocks
            RemoveDirControlLogicBlock(block);
            RemoveEnableControlLogicBlock(block);

            CheckDefaultDriverAndConstantNet(null);
        }

        /// <summary>
        /// Marks local blocks dirty, then those on each member net.
        /// </summary>
        internal override void MarkLogicBlocksDirty()
        {
            // First on local ones, then on all nets.
            foreach (var logicBlock in m_logicBlocks)
            {
                logicBlock.Key.MarkBlockCompleteDirty();
            }

            foreach (NCNet memberNet in m_memberNets)
            {
                memberNet.MarkLogicBlocksDirty();
            }
        }

        #endregion

        public override IDescriptor ToDescriptor()
        {
            var memberNets = m_memberNets.Select(n => (NetDescriptor)n.ToDescriptor());
            return new LinkedNetDescriptor(Name, memberNets);
        }

        /// <summary>
        /// Removes a net connection. With exactly two members the supernet dissolves into two
        /// standalone nets; otherwise only the external hardware net on the connection is detached
        /// and this supernet is re-evaluated.
        /// </summary>
        public void RemoveConnector(NCNetConnection remConn)
        {
            bool enableChecks = ChecksEnabled;
            ClearAllChecks();

            // if there are only two member nets left, this is a simple supernet
            // so simply remove one of the members and make the original net superless
            if (MemberNets.Count == 2)
            {
                // Each pass reads MemberNets[0] and then removes index 0, so the loop ends once
                // both nets have been detached.
                while (MemberNets.Count > 0)
                {
                    var net = MemberNets[0];
                    net.SuperNet = net;
                    net.EvaluateFloatValue();
                    net.DetermineNetCategory((PendingChecksCollection<NCNetBase>)null);
                    net.DetermineNetAccessibility((PendingChecksCollection<NCNetBase>)null);

                    // Checks are re-enabled only when they were on before the removal, so removals
                    // during analysis keep checks off.
                    if (enableChecks)
                    {
                        net.EnableChecks();
                    }
                    net.RunAllChecks();

                    // notify the attached components that something may have changed
                    var components = net.DirectlyConnectedPins.Select(pin => pin.Component);
                    foreach (var component in components.Distinct())
                    {
                        component.NetAccessibilityChanged(null);
                    }

                    m_memberNets.RemoveAt(0);
                }
                // then remove the supernet itself
                Circuit.SuperNets.RipOut(this);
            }
            else
            {
                // find the external hardware net
                foreach (NCNet net in remConn.Nets)
                {
                    // Only the first net on an external hardware board is detached; if none is
                    // found, only the connector is removed.
                    if (net.Board.IsExternalHardware)
                    {
                        // susperless that net only
                        m_memberNets.Remove(net);
                        net.SuperNet = net;
                        net.EvaluateFloatValue();
                        net.DetermineNetCategory((PendingChecksCollection<NCNetBase>)null);
                        net.DetermineNetAccessibility((PendingChecksCollection<NCNetBase>)null);
                        break;
                    }
                }
                m_connections.Remove(remConn);
                EvaluateProperties();
                EvaluateFloatValue();
                DetermineNetCategory((PendingChecksCollection<NCNetBase>)null);
                DetermineNetAccessibility((PendingChecksCollection<NCNetBase>)null);
                if (enableChecks)
                {
                    EnableChecks();
                }
                RunAllChecks();
            }
        }

        /// <summary>
        /// Splits this supernet at a removed connector into up to two parts, each collapsing to a
        /// plain net if it holds a single net. If the ends are still joined by a loop, only the
        /// connector is dropped.
        /// </summary>
        public void RemoveConnector(NCConnector remConn)
        {
            bool enableChecks = ChecksEnabled;
            ClearAllChecks();

            // Before we split the supernet, note down the list of local/complete and shorted logic blocks
            List<NCLogicBlock> shortedLogicBlocks = new List<NCLogicBlock>();

            // Block state is captured before splitting, because after the split LogicBlocks no
            // longer lists blocks on the nets moved away.
            foreach (var block in LogicBlocks)
            {
                block.Key.ClearCachedValues();
                block.Key.MarkBlockCompleteDirty();
                block.Key.TestCoverageRecalculationNeeded = true;
                if (block.Key.ShortedNodes.Contains(this))
                {
                    shortedLogicBlocks.Add(block.Key);
                }
            }

            List<NCLogicBlock> directLogicBlocks = new List<NCLogicBlock>();
            foreach (var block in LocalLogicBlocks)
            {
                directLogicBlocks.Add(block.Key);
            }

            List<NCLogicBlock> directConnectedSubLogicBlocks = new List<NCLogicBlock>();
            foreach (var directLogicBlock in directLogicBlocks)
            {
                directConnectedSubLogicBlocks.AddRange(directLogicBlock.SubBlocks);
            }

            // we want to split the original net at the end of the connector we're removing
            NCPin[] ends = new NCPin[2] { remConn.From, remConn.To };
            NCCoupledNet coupledNet = this.CoupledNet;
            bool worthExploring = false;

            // find the connector in question
            foreach (NCConnectionBase con in m_connections)
            {
                if (con == remConn)
                {
                    // A non-PDD connector with both ends on one component is also held as an
                    // internal connection on that component, which must be dropped too.
                    if (!remConn.IsPddConnector && remConn.From.Component == remConn.To.Component)
                    {
                        remConn.From.Component.RemoveInternalCnxn(remConn);
                    }

                    // Both halves are built with the private constructor, so they start
                    // Unclassified with checks disabled until evaluated below.
                    NCSuperNet[] splitNets = new NCSuperNet[2] { new NCSuperNet(), new NCSuperNet() };

                    // The private constructor leaves m_circuit unset; the halves need it before
                    // Circuit is used on them.
                    splitNets[0].m_circuit = Circuit;
                    splitNets[1].m_circuit = Circuit;

                    HashSet<NCNet>[] nets = new HashSet<NCNet>[2] { new HashSet<NCNet>(), new HashSet<NCNet>() };
                    HashSet<NCConnectionBase> cons = new HashSet<NCConnectionBase>();
                    int netCount = 0;

                    worthExploring = true;
                    bool fromFound = false;
                    bool toFound = false;

                    var newSupernets = new List<NCNetBase>();

                    // for both ends...
                    foreach (NCPin end in ends)
                    {
                        // explore connections and nets starting from the pin,
                        // not crossing the removed link, collecting all nets and
                        // connectors found
                        ExploreNetSection(remConn, end, nets[netCount], cons);

                        foreach (NCConnectionBase newcon in cons)
                        {
                            if (!splitNets[netCount].m_connections.Contains(newcon))
                            {
                                splitNets[netCount].m_connections.Add(newcon);
                            }
                        }

                        // cons is shared across both ends and must be emptied, or the second side
                        // would inherit the first side's connectors.
                        cons.Clear();

                        // check for loop
                        foreach (var net in nets[netCount])
                        {
                            // A net that holds both ends sets both flags.
                            if ((ends[0].Net == net))
                            {
                                fromFound = true;
                            }
                            if (ends[1].Net == net)
                            {
                                toFound = true;
                            }
                        }

                        // Both ends reached from one side means the remaining connectors still
                        // join the two ends in a loop; the supernet stays whole and only the
                        // connector is dropped.
                        if (fromFound && toFound)
                        {
                            m_connections.Remove(remConn);
                            return;
                        }

                        netCount++;
                        // The flags are reset per end, so a loop is only detected when a single
                        // exploration reaches both end nets.
                        fromFound = toFound = false;
                    }

                    // populate new supernets
                    for (int i = 0; i < 2; i++)
                    {
                        foreach (var net in nets[i])
                        {
                            splitNets[i].Category = MixNetCategories(splitNets[i].UnderlyingCategory, net.UnderlyingCategory);
                            splitNets[i].AddNet(net);
                            if (splitNets[i].Category == NetCategory.Unclassified)
                            {
                                splitNets[i].Accessibility = MixNetAccessibility(splitNets[i].UnderlyingAccessibility, net.UnderlyingAccessibility);
                            }
                        }
                    }

                    // reevaluate both supernets...
                    foreach (var supernet in splitNets)
                    {
                        if (supernet.MemberNets.Count == 1)
                        {
                            // if only one net is left then the superlink has reverted to a net

                            var net = supernet.MemberNets[0];
                            net.SuperNet = net;
                            net.EvaluateFloatValue();
                            net.DetermineNetCategory((PendingChecksCollection<NCNetBase>)null);
                            net.DetermineNetAccessibility((PendingChecksCollection<NCNetBase>)null);
                            newSupernets.Add(net);

                            if (enableChecks)
                            {
                                net.EnableChecks();
                            }
                            net.RunAllChecks();
                            // notify the attached components that something may have changed, which it has
                            var components = net.DirectlyConnectedPins.Select(pin => pin.Component);
                            foreach (var component in components.Distinct())
                            {
                                component.NetAccessibilityChanged(null);
                            }

                            // The lone net has been handed back to itself as its own supernet, so
                            // the emptied split supernet is not registered below.
                            supernet.m_memberNets.RemoveAt(0);
                        }
                        else if (supernet.MemberNets.Count < 1)
                        {
                            // Each half holds at least the net of its starting pin, so an empty
                            // half means the exploration state is inconsistent.
                            throw new ApplicationException("Error splitting nets");
                        }
                        else
                        {
                            // else there are a few nets left on this supernet, finish evaluating
                            supernet.ReevaluateName();
                            supernet.EvaluateProperties();
                            supernet.EvaluateFloatValue();

                            if (enableChecks)
                            {
                                supernet.EnableChecks();
                            }
                            supernet.RunAllChecks();

                            foreach (NCNetBase net in supernet.MemberNets)
                            {
                                // Member nets must point at their new supernet; until this loop
                                // they may still point at the supernet being split.
                                net.SuperNet = supernet;
                            }

                            newSupernets.Add(supernet);
                        }
                    }

                    // The original supernet is removed only after both halves are populated and
                    // their nets repointed.
                    Circuit.SuperNets.RipOut(this);

                    // check for coupled nets
                    if (coupledNet != null)
                    {
                        int fromCoupledNets = 0;
                        int toCoupledNets = 0;

                        // Index 0 of newSupernets matches splitNets[0] only because both halves
                        // are added in order and none is skipped without throwing.
                        if (newSupernets[0] is NCSuperNet)
                        {
                            foreach (var n in (splitNets[0]).MemberNets)
                            {
                                if (n.UnderlyingCoupledNet == coupledNet)
                                {
                                    fromCoupledNets++;
                                }
                            }
                        }
                        else if (newSupernets[0] is NCNet)
                        {
                            if (((NCNet)newSupernets[0]).UnderlyingCoupledNet == coupledNet)
                            {
                                fromCoupledNets++;
                            }
                        }

                        if (newSupernets[1] is NCSuperNet)
                        {
                            foreach (var n in ((NCSuperNet)splitNets[1]).MemberNets)
                            {
                                if (n.UnderlyingCoupledNet == coupledNet)
                                {
                                    toCoupledNets++;
                                }
                            }
                        }
                        else if (newSupernets[1] is NCNet)
                        {
                            if (((NCNet)newSupernets[1]).UnderlyingCoupledNet == coupledNet)
                            {
                                toCoupledNets++;
                            }
                        }

                        // if there are nets from the removed coupled net to assign to each new supernet
                        if (fromCoupledNets > 0 && toCoupledNets > 0)
                        {
                            // then evaluate coupled net against the newly created supernets
                            coupledNet.EvaluateMemberNetConnectionRemoval(remConn);
                        }
                    }

                    // Register the new supernets that still hold more than one net.
                    foreach (var nameFindingSuperNet in splitNets)
                    {
                        if (nameFindingSuperNet.MemberNets.Count > 1)
                        {
                            nameFindingSuperNet.ReevaluateName();
                            // This loops over the members of the old supernet, which was emptied
                            // of nets only in the single-net case, so checks may run once per
                            // remaining member.
                            foreach (NCNet net in this.MemberNets)
                            {
                                if (net.ChecksEnabled)
                                {
                                    // checks not enabled if we're removing connector during analysis
                                    nameFindingSuperNet.EnableChecks();
                                }
                                nameFindingSuperNet.RunAllChecks();
                            }

                            Circuit.SuperNets.Add(nameFindingSuperNet);
                        }
                    }
                    break;
                }
            }

            // Reached false when remConn is not among this supernet's connectors, or early return
            // above on a loop; in both cases the block bookkeeping below is skipped.
            if (!worthExploring)
            {
                return;
            }

            // Now mark our block lists as needing attention

            // Any logic blocks that were directly attached we should recheck
            foreach (var block in directLogicBlocks)
            {
                block.NeedsDestroying = true;
            }
            // Same for shorted ones
            foreach (var block in shortedLogicBlocks)
            {
                block.NeedsRecheck = true;
            }
            // Need to generate logic for subblocks of directly attached blocks
            foreach (var block in directConnectedSubLogicBlocks)
            {
                block.NeedsUpdate = true;
            }
            // Need to update the list of directly attached blocks.
            Circuit.UpdateLogicBlocks();

            // After a split with no loop detected, the two ends must sit on different supernets.
            if (ends[0].Net.SuperNet == ends[1].Net.SuperNet)
            {
                throw new ApplicationException("Pins are still linked after removing connection, but no loop detected.");
            }
        }

        /// <summary>
        /// With a given pin and superNet, explore the nets in that section of
        /// the supernet, not traversing across the split connector.
        /// The connections and nets found are placed in the supplied containers
        /// </summary>
        public void ExploreNetSection(NCConnector splitConnector, NCPin startPin, HashSet<NCNet> netsFound, HashSet<NCConnectionBase> connectionsFound)
        {
            // Index of each net to every connector touching it, built from this supernet's
            // connectors only.
            MultiValueDictionary<NCNet, NCConnectionBase> netForLinks = new MultiValueDictionary<NCNet, NCConnectionBase>();

            foreach (var c in m_connections)
            {
                netForLinks.Add(c.FromNet, c);
                netForLinks.Add(c.ToNet, c);
            }

            Queue<NCNet> netsToExplore = new Queue<NCNet>();
            netsToExplore.Enqueue(startPin.Net);
            netsFound.Add(startPin.Net);

            while (netsToExplore.Count > 0)
            {
                NCNet exploringNet = netsToExplore.Dequeue();

                var exploringConnections = netForLinks[exploringNet];
                // Excluding the split connector keeps the walk to one side; skipping already found
                // connectors stops each link being walked twice.
                foreach (NCConnectionBase thisCon in exploringConnections.Where(c => !connectionsFound.Contains(c) && c != splitConnector))
                {
                    NCNet newNet;

                    if (thisCon.FromNet == exploringNet)
                    {
                        newNet = thisCon.ToNet;
                    }
                    else
                    {
                        newNet = thisCon.FromNet;
                    }

                    // Nets are marked found when queued, so each net is queued at most once even
                    // when several connectors reach it.
                    if (!netsFound.Contains(newNet))
                    {
                        netsToExplore.Enqueue(newNet);
                        netsFound.Add(newNet);
                    }

                    connectionsFound.Add(thisCon);
                }
            }
        }

        public override string ToString()
        {
            return "{NCSuperNet: " + DisplayName + "}";
        }


        public override void OutputNetInformation(INetOutputVisitor visitor)
        {
            var sortedMemberNets = MemberNets.OrderBy(n => n, NCNetComparer.Instance);
            foreach (var memberNet in sortedMemberNets)
            {
                // Store name of member net, as may have been automatically generated in super net.
                visitor.StartMemberNet(memberNet.DisplayName);
                memberNet.OutputPinInformation(visitor);
                visitor.EndMemberNet();
            }
        }

        /// <summary>
        /// Resets every lazy pin cache; each is rebuilt on next read.
        /// </summary>
        internal override void ClearPinTypeCache()
        {
            m_outputPins = null;
            m_inputPins = null;
            m_localGroupedOutputPins = null;
            m_localGroupedInputPins = null;
            m_hasAcPins = null;
        }

        // Called by constructor
        private void AddNets(List<NCNet> nets)
        {
            // Member nets of a power/ground supernet lose their TAP classification
            var supernetIsPowerGround = IsPowerGround;
            for (int i = 0; i < nets.Count; ++i)
            {
                NCNet net = nets[i];
                if (supernetIsPowerGround && net.UnderlyingCategory == NetCategory.TAP)
                {
                    net.RemoveNetTapClassification();
                }
                net.SuperNet = this;
            }
            m_memberNets.AddRange(nets);
        }

        // Single net addition
        private void AddNet(NCNet net)
        {
            if (IsPowerGround && net.UnderlyingCategory == NetCategory.TAP)
            {
                net.RemoveNetTapClassification();
            }
            m_memberNets.Add(net);
            net.SuperNet = this;
        }

        private void RemoveNet(NCNet net)
        {
            m_memberNets.Remove(net);
            net.SuperNet = net;
        }

        //super net categories
        private void EvaluateProperties()
        {
            foreach (NCNetBase net in m_memberNets)
            {
                this.Category = MixNetCategories(UnderlyingCategory, net.UnderlyingCategory);
                if (this.Category == NetCategory.Unclassified)
                {
                    this.Accessibility = MixNetAccessibility(UnderlyingAccessibility, net.UnderlyingAccessibility);
                }
                else
                {
                    this.Accessibility = NetAccessibility.Unclassified;
                }
            }

            RunAllChecks();
        }

        internal void CombineLogicBlocks(NCNetBase net1, NCNetBase net2, bool doingChecks)
        {
            // If either of the merging nets do not have any logic associated with it, then we don't need to do
            // anything here.
            if (net1.LogicBlockCount == 0 || net2.LogicBlockCount == 0)
            {
                return;
            }

            CombineAllMemberLogicBlocks(doingChecks);
        }

        /// <summary>
        /// Combines all logic blocks from member nets into a single logic block
        /// </summary>
        /// <param name="doingChecks"></param>
        internal void CombineAllMemberLogicBlocks(bool doingChecks)
        {
            // Remove any existing subblocks (even if superseded).
            // We have to clear all subblocks because we don't know whether we had multiple logic blocks connected to multiple sections of the same logic node of a single logic block prior
            // to merging two different nets with common supernet
            // In addition, remove entries from supernets. Will recreate when reprogramming supernets.
            var blocksToRemove = new List<NCLogicBlock>();
            foreach (var logicBlockKvp in LogicBlocks)
            {
                NCLogicBlock block = logicBlockKvp.Key;
                if (block.SubBlocks.Count > 0)
                {
                    blocksToRemove.Add(block);
                }
            }

            // Blocks with sub blocks are destroyed in a separate pass so LogicBlocks is not
            // changed while enumerated.
            foreach (var block in blocksToRemove)
            {
                block.Destroy();
            }

            // The block list is copied because updating blocks may change LogicBlocks.
            var blocks = LogicBlocks.Select(b => b.Key).ToList();
            foreach (var block in blocks)
            {
                if (doingChecks)
                {
                    // Update all logic blocks, to work out whether the combined logic block is different to the previous ones.
                    // If we're merging connected nets together and already doing checks, we should update logic blocks straight away, as they're innocuous.
                    // If doing connector removal, this will simply remove logic.
                    block.UpdateConnectedNodes();
                }
                else
                {
                    // Add block to pending logic updates to check later (all net removals other that net creation should follow this route).
                    // This is done to avoid any asynchronous issues where we don't know whether further net addition/removal will subsequently affect the block.
                    // Again, populate with all blocks, not just the ones that have been created, as we don't know whether we had multiple logic blocks connected to multiple sections of the same logic node of a single logic block prior
                    // to merging two different nets with common supernet.
                    Circuit.PendingLogicUpdates.Add(block);
                }
            }
        }

        private static string FindGoodName(IEnumerable<NCNet> nets)
        {
            return NCSuperNetNameGenerator.Generate(nets);
        }

        internal void ReevaluateName()
        {
            RenameNet(FindGoodName(m_memberNets));
        }

        /// <summary>
        /// Combines two categories by precedence: equal wins, then anything over Unclassified, then
        /// power/ground, then TAP, then TerminationRef. E.g. TAP + Unclassified -&gt; TAP, TAP +
        /// TerminationRef -&gt; TAP.
        /// </summary>
        private static NetCategory MixNetCategories(NetCategory cat1, NetCategory cat2)
        {
            if (cat1 == cat2)
            {
                return cat1;
            }
            // Otherwise we defer to the net with the higher category category.
            if (cat1 == NetCategory.Unclassified)
            {
                return cat2;
            }
            if (cat2 == NetCategory.Unclassified)
            {
                return cat1;
            }
            // When both are power/ground categories but differ, cat1 wins, so the result depends
            // on argument order.
            if (cat1.IsPowerGround())
            {
                return cat1;
            }
            if (cat2.IsPowerGround())
            {
                return cat2;
            }
            if (cat1 == NetCategory.TAP || cat2 == NetCategory.TAP)
            {
                return NetCategory.TAP;
            }
            if (cat1 == NetCategory.TerminationRef || cat2 == NetCategory.TerminationRef)
            {
                return NetCategory.TerminationRef;
            }
            // Reached only when both categories are distinct, neither is Unclassified,
            // power/ground or TAP or TerminationRef, so two different categories outside that set
            // cannot be merged.
            throw new ArgumentException("Impossible combination of net categories.");
        }

        /// <summary>
        /// Combines two accessibility levels by precedence: equal wins, then anything over
        /// Unclassified, then Partial (also for any NoAccess mix), then Controllable, then
        /// OnlyJTAG.
        /// </summary>
        private static NetAccessibility MixNetAccessibility(NetAccessibility acc1, NetAccessibility acc2)
        {
            if (acc1 == acc2)
            {
                return acc1;
            }
            // Otherwise we defer to the net with the most qualified accessibility
            if (acc1 == NetAccessibility.Unclassified)
            {
                return acc2;
            }
            if (acc2 == NetAccessibility.Unclassified)
            {
                return acc1;
            }
            // NoAccess mixed with any other classified level gives Partial, not NoAccess: e.g.
            // NoAccess + Controllable -> Partial, NoAccess + OnlyJTAG -> Partial.
            if (acc1 == NetAccessibility.NoAccess || acc2 == NetAccessibility.NoAccess)
            {
                return NetAccessibility.Partial;
            }
            if (acc1 == NetAccessibility.Partial || acc2 == NetAccessibility.Partial)
            {
                return NetAccessibility.Partial;
            }
            if (acc1 == NetAccessibility.Controllable || acc2 == NetAccessibility.Controllable)
            {
                return NetAccessibility.Controllable;
            }
            if (acc1 == NetAccessibility.OnlyJTAG || acc2 == NetAccessibility.OnlyJTAG)
            {
                return NetAccessibility.OnlyJTAG;
            }
            throw new ArgumentException("Impossible combination of net accessibility.");
        }

        internal void ClearTAPCategoryOnMemberNets()
        {
            foreach (var n in m_memberNets.Where(n => n.UnderlyingCategory == NetCategory.TAP))
            {
                n.RemoveNetTapClassification();
            }
        }

        /// <summary>
        /// Hands every member net back to itself as its own supernet and leaves this supernet
        /// empty.
        /// </summary>
        public void Dismantle()
        {
            while (MemberNets.Count > 0)
            {
                RemoveNet(MemberNets[0]);
            }
            m_memberNets.Clear();
        }
    }
}
