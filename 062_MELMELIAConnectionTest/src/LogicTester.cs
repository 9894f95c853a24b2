/*
 * Plans and runs the logic-block part of a connection test. All block lists, net records, test
 * counts and hardware calls go through one shared ConnTestCommon object. Construction sorts the
 * circuit's logic blocks into independent blocks, externally driven independent blocks and linked
 * groups, where a group is a connected set of blocks that share nets. Linked groups then get
 * gray-sequence data and a total test count. The Run methods disable pins, drive each test's
 * states onto nets and finish every test through RunLogicTestPattern, which records outputs, scans
 * hardware, reads inputs and advances a test number that is passed by reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using MELMELIA.Collections; // IEnumerable<T> extensions
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Algorithms.NS;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.ConnectionTest
{
    /// <summary>
    /// Keeps no state of its own apart from the shared common object. Every result is written into
    /// that object's lists and per-mode net records, so later calls depend on what earlier calls
    /// stored there.
    /// </summary>
    public class LogicTester
    {
        /// <summary>
        /// Upper limit on link nets in one linked grouping. GraySeqStore is indexed by the link-net
        /// count, and the limit is checked before that lookup: 17 nets reads GraySeqStore[17],
        /// while 18 nets throws ConnTestSetupException.
        /// </summary>
        private const int MaxLinkNetsInBlockGrouping = 17;
        /// <summary>
        /// Shared connection-test state, supplied through the constructor. Every list this class
        /// fills and every pin or net it drives is reached through this object.
        /// </summary>
        private ConnTestCommon m_core;
        public LogicTester( ConnTestCommon    connTestObject )
        {
            m_core = connTestObject;
        }

        /// <summary>
        /// Determine which logic blocks are tested together and which independently
        /// </summary>
        public void ConstructLinkedAndIndependentBlocksLists( CTMode mode )
        {
            // A block with a net that is uncontrollable in the dynamic chain and is not power or
            // ground is skipped here. Such a block ends up in none of the three lists.
            foreach (RTLogicBlock logicBlock in m_core.Chain.Circuit.LogicBlocks )
            {
                if ( !HasNetsWithNodesUncontrollableInDynChain( logicBlock ) )
                {
                    bool blockLinkedNets = false;
                    bool blockNeedsNonConcurrent = false; // Driving/reading linked net requires access to pins with limited concurrency - must be tested non-concurrently.
                    bool blockUsesJtag = false;
                    foreach (RTLogicBlockNode node in logicBlock.Nodes)
                    {
                        RTNet linkedNet = node.RelevantNet;
                        // A net links blocks only when it touches more than one block and is
                        // neither categorised nor constant. A constant or categorised net shared
                        // by two blocks does not make them linked.
                        if (linkedNet.LogicBlocks.Count > 1 && !linkedNet.IsCategorised && !linkedNet.IsConstantNet )
                        {
                            blockLinkedNets = true;
                            // Once any link is found the block goes to LinkedBlocks, and the other
                            // two flags are ignored, so stopping early loses nothing. With
                            // external pins enabled the scan continues over the remaining nodes
                            // anyway.
                            if(!m_core.UseExternalPins) break;
                        }
                        // One node whose net can only be reached through limited-concurrency
                        // external pins is enough to move the whole block to the externally driven
                        // list.
                        if (DoesNetNeedNonConcurrentPinAccess(linkedNet, mode))
                        {
                            blockNeedsNonConcurrent = true;
                        }
                        if( linkedNet.IsJtagNet )
                        {
                            blockUsesJtag = true;
                        }
                    }
                    // A block that is not linked is kept only if it touches a JTAG net, or if
                    // Config is null or has EnableIctAccessOnlyLogicTesting set. A block that
                    // meets neither condition is dropped from every list.
                    if ( !blockLinkedNets )
                    {
                        // The config must be checked for null as it's not set up for external SDK consumers
                        if ( blockUsesJtag || (m_core.Config == null || m_core.Config.EnableIctAccessOnlyLogicTesting ) )
                        {
                            if ( !blockNeedsNonConcurrent )
                            {
                                // Blocks in this list are later driven and walked through their
                                // truth tables in PerformIndependentLogicAlgorithm and
                                // TestMultiDriverInputNetsToLogicBlocks.
                                m_core.IndependentBlocks.Add( logicBlock );
                            }
                            else
                            {
                                // Blocks that need limited-concurrency external pins are kept
                                // apart from the independent list; this class adds them here but
                                // never reads this list back.
                                m_core.ExternalDrivenIndependentBlocks.Add( logicBlock );
                            }
                        }
                    }
                    else
                    {
                        // Linked blocks are collected without the JTAG/Config filter.
                        // GroupLinkedBlocksForIctOrNormalTest applies that filter later to whole
                        // groups, not to single blocks.
                        m_core.LinkedBlocks.Add( logicBlock );
                    }
                }
            }
            // Grouping needs LinkedBlocks to be complete, so it runs only after every block has
            // been classified.
            GroupLinkedBlocksForIctOrNormalTest(mode);
        }

        /// <summary>
        /// Returns true at the first node whose net is uncontrollable in the dynamic chain, because
        /// such a block cannot be set up. Power and ground nets are exempt, and a block with no
        /// nodes returns false.
        /// </summary>
        private static bool HasNetsWithNodesUncontrollableInDynChain( RTLogicBlock block )
        {
            foreach ( RTLogicBlockNode node in block.Nodes )
            {
                if ( node.RelevantNet.UncontrollableInDynamicChain && !node.RelevantNet.IsPowerGround )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Independent logic tests are built by the shared basic-test construction in DebugLogic
        /// mode. This class adds no logic of its own here.
        /// </summary>
        public void ConstructIndependentLogicBlockTests()
        {
            m_core.ConstructBasicTests(CTMode.DebugLogic);
        }

        /// <summary>
        /// Based on connnections between blocks via their directly linked nets, create a list of lists
        /// of directly linked blocks (based on graph connected components).
        /// </summary>
        private List<List<RTLogicBlock>> GetConglomerateBlocksFromLinkedBlocks( List<RTLogicBlock> linkedBlockList )
        {
            // Works on a copy so that removing grabbed blocks leaves m_core.LinkedBlocks
            // unchanged.
            List<RTLogicBlock> blockList = new List<RTLogicBlock>( linkedBlockList );
            var allTheLists = new List<List<RTLogicBlock>>();

            // Each pass takes the first remaining block and collects every remaining block found
            // in its GetLinkedCompleteBlocks result, then removes them. Connected blocks that are
            // not in the input list are never grabbed.
            while (blockList.Count > 0)
            {
                HashSet<RTLogicBlock> grabbedBlocks = new HashSet<RTLogicBlock>();

                RTLogicBlock firstBlock = blockList[0];
                var  connectedBlocks = firstBlock.GetLinkedCompleteBlocks();

                foreach( var block in blockList )
                {
                    if(connectedBlocks.Contains(block))
                        grabbedBlocks.Add(block);
                }

                foreach( var grabbed in grabbedBlocks )
                {
                    blockList.Remove(grabbed);
                }
                // Groups with fewer than two members are dropped after removal. For example, with
                // A and B linked and C alone, the first pass yields {A,B} and the second pass
                // drops {C}, leaving one list.
                if (grabbedBlocks.Count < 2)
                {
                    grabbedBlocks.Clear();
                    // We're not interested if it's just a single block - those are tested as independent
                    // logic blocks anyway even when linked.
                    continue;
                }
                // The group's order comes from enumerating a HashSet, so it does not follow the
                // order of the input list.
                allTheLists.Add(grabbedBlocks.ToList());
            }
            return allTheLists;
        }

        /// <summary>
        /// Construct the list of Logic Block Tests
        /// </summary>
        public void ConstructLinkedLogicBlockTests()
        {
            // One CTGraySequence is built per entry of LinkedBlockGroups, in the same order, and
            // the list is later stored as LinkedLogicTestConstructionData.
            List<CTGraySequence>  graySequences = new List<CTGraySequence>();

            int totalLinkedLogicTests = 0;
            bool linkedLogicWarning = false;
            // Only the first grouping that produces zero tests supplies the node and value shown
            // in the warning. Later failing groupings only set the flag.
            RTLogicBlockNode blockNodeForWarning = null;
            DriveValue driveValueForWarning = DriveValue.HighImpedance;
            foreach ( List<RTLogicBlock> blockList in m_core.LinkedBlockGroups )
            {
                foreach( var block in blockList )
                {
                    // Temporary constraints left from earlier setups are cleared so that they
                    // cannot limit this grouping's test count.
                    block.ClearTemporaryConstraints();
                }

                List<RTNet> linkNets = m_core.GetLogicLinkNets( blockList );
                // This check has to run before the GraySeqStore lookup below, which is indexed by
                // the net count.
                if ( linkNets.Count > MaxLinkNetsInBlockGrouping )
                {
                    LinkNetsTooComplicatedError("too many links between logic blocks.", linkNets);
                }
                // The stored sequence for this net count is wrapped together with the actual link
                // nets of this grouping.
                GraySequence normalGs = m_core.GraySeqStore[ linkNets.Count ];
                CTGraySequence graySeq = new CTGraySequence( normalGs, linkNets );
                graySequences.Add( graySeq );
                RTLogicBlockNode blockNodeForGraySequenceWarning = null;
                DriveValue driveValueForGraySequenceWarning = DriveValue.HighImpedance;
                int testsFromThisBlockGrouping = 0;
                try
                {
                    // The two ref arguments are filled with the node and value that could not be
                    // set when this grouping yields no tests.
                    testsFromThisBlockGrouping = graySeq.DetermineLinkedTestCount( ref blockNodeForGraySequenceWarning, ref driveValueForGraySequenceWarning );
                }
                catch(ConnTestSetupException ex)
                {
                    // A setup failure is rethrown with the link nets appended. The helper always
                    // throws, so a failing grouping stops the whole construction.
                    LinkNetsTooComplicatedError(ex.Message, linkNets);
                }
                totalLinkedLogicTests += testsFromThisBlockGrouping;
                // A result of 0 raises the warning, but the groupings after it are still processed
                // and summed.
                if ( testsFromThisBlockGrouping == 0 ) // The logic blocks cannot be setup to enable all commoned nets to all be 0 or 1 value at the same time
                {
                    linkedLogicWarning = true;
                    if ( blockNodeForWarning == null ) // no warning already given
                    {
                        blockNodeForWarning = blockNodeForGraySequenceWarning;
                        driveValueForWarning = driveValueForGraySequenceWarning;
                    }
                }
            }
            // RunLinkedLogicTests returns straight away when this total is 0, so a run without
            // linked tests does nothing.
            m_core.TotalLinkedLogicTests = totalLinkedLogicTests;
            m_core.LinkedLogicTestConstructionData = graySequences;

            // The warning is printed only when development warnings are on. Otherwise a grouping
            // with zero tests leaves no trace apart from the reduced total.
            if ( linkedLogicWarning && m_core.ShowDevelopmentWarnings )
                m_core.PrintText( "Warning: Unable to set up linked logic blocks when trying to set {0} to {1}.\n" +
                    "Logic connected to {0} cannot be fully tested.\n\n",
                    blockNodeForWarning, driveValueForWarning );
        }

        /// <summary>
        /// Always throws. The message is the given text on its own line, followed by two fixed
        /// explanation lines and then the link nets joined with ", ".
        /// </summary>
        private void LinkNetsTooComplicatedError(string msg, List<RTNet> linkNets)
        {
            var s = new StringBuilder(msg + "\n");
            s.AppendLine("This is probably due to a misconfiguration in the project.");
            s.AppendLine("The linked logic blocks causing the problem are linked by the following nets:");

            s.Append(linkNets.StringJoin(", "));
            throw new ConnTestSetupException(s.ToString());
        }

        /// <summary>
        /// Applies the same JTAG/Config filter that single blocks get, but to each whole connected
        /// group. A group passes if any node of any member uses a JTAG net, or if Config is null or
        /// allows access-only testing.
        /// </summary>
        private void GroupLinkedBlocksForIctOrNormalTest(CTMode mode)
        {
            var conglomoratedLinkedBlocks = GetConglomerateBlocksFromLinkedBlocks(m_core.LinkedBlocks);
            foreach( var linkedBlockList in conglomoratedLinkedBlocks )
            {
                bool blockNeedsNonConcurrent = false; // Linked logic requires over-riding concurrency limitations (when testing unmanaged pins)
                bool blockUsesJtag = false;
                foreach ( var block in linkedBlockList )
                {
                    foreach( var node in block.Nodes)
                    {
                        var linkedNet = node.RelevantNet;
                        if(DoesNetNeedNonConcurrentPinAccess(linkedNet, mode))
                            blockNeedsNonConcurrent = true;

                        if(linkedNet.IsJtagNet)
                            blockUsesJtag = true;
                    }
                }
                // A group that fails the filter is dropped, so its blocks are tested neither as
                // linked nor as independent blocks.
                if (blockUsesJtag || (m_core.Config == null || m_core.Config.EnableIctAccessOnlyLogicTesting))
                {
                    // One limited-concurrency net anywhere in the group sends the whole group to
                    // LinkedIctDrivenBlockGroups.
                    if (!blockNeedsNonConcurrent)
                        m_core.LinkedBlockGroups.Add(linkedBlockList);
                    else
                        m_core.LinkedIctDrivenBlockGroups.Add(linkedBlockList);
                }
            }
        }

        /// <summary>
        /// Returns true only when external pins are in use, the net has no JTAG pins in this mode,
        /// it has at least one external pin, and every one of those external pins has limited
        /// concurrency. For example, two external pins with one of them unlimited gives false.
        /// </summary>
        private bool DoesNetNeedNonConcurrentPinAccess(RTNet net, CTMode mode)
        {
            bool result = false;
            if( m_core.UseExternalPins && net.ConnTest[mode].JtagPins.Count == 0 && net.ConnTest[mode].ExternalPins.Count > 0 )
            {
                bool allLimitedConcurrency = true;
                foreach( var pin in net.ConnTest[mode].ExternalPins )
                {
                    if ( !pin.IsLimitedConcurrencyPin )
                        allLimitedConcurrency = false;
                }
                if ( allLimitedConcurrency )
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Collects logic nets: nets that touch at least one block and are either controllable or
        /// power/ground. MaxNoLogicDrivers becomes the largest driver count over all of them. The
        /// results replace the previous ones in the common object.
        /// </summary>
        public void GetLogicNets()
        {
            int maxNoLogicDrivers = 0;
            List<RTNetBase> logicNets = new List<RTNetBase>();
            List<RTNetBase> logicNetsUncontrolledByOtherNets = new List<RTNetBase>();
            HashSet<RTLogicBlock> logicBlocks = new HashSet<RTLogicBlock>();
            foreach ( RTNet net in m_core.Chain.Circuit.Nets )
            {
                // Nets that are uncontrollable and not power or ground are skipped, even when
                // logic blocks sit on them.
                if ( !net.UncontrollableInDynamicChain || net.IsPowerGround )
                {
                    if ( net.LogicBlocks.Count > 0 )
                    {
                        // The net is also marked uncontrolled when any block on it has another
                        // node whose net is uncontrollable and not power or ground.
                        bool uncontrolledByOtherNets = false;
                        foreach ( var block in net.LogicBlocks )
                        {
                            foreach ( RTLogicBlockNode node in block.Nodes )
                            {
                                if ( node.RelevantNet.UncontrollableInDynamicChain && !node.RelevantNet.IsPowerGround )
                                {
                                    uncontrolledByOtherNets = true;
                                    break;
                                }
                            }
                            if ( uncontrolledByOtherNets ) break;
                        }
                        if ( uncontrolledByOtherNets )
                        {
                            // Nets marked this way are still logic nets, and their driver count
                            // still counts toward the maximum. Their blocks are not added to
                            // LogicBlocks, and since any net of such a block takes this path,
                            // those blocks never reach LogicBlocks.
                            logicNets.Add( net );
                            logicNetsUncontrolledByOtherNets.Add( net );
                            int noDrivers = net.GetDriverCount();
                            if ( noDrivers > maxNoLogicDrivers ) maxNoLogicDrivers = noDrivers;
                            continue;
                        }
                        logicNets.Add(net);
                        int noDriversInLogicNet = net.GetDriverCount();
                        if ( noDriversInLogicNet > maxNoLogicDrivers )
                            maxNoLogicDrivers = noDriversInLogicNet;
                        foreach( var block in net.LogicBlocks )
                            logicBlocks.Add( block );
                    }
                }
            }
            m_core.LogicNets = logicNets;
            m_core.LogicUncontrolledByOtherNets = logicNetsUncontrolledByOtherNets;
            m_core.LogicBlocks = logicBlocks;
            m_core.MaxNoLogicDrivers = maxNoLogicDrivers;
        }

        /// <summary>
        /// For every block in the circuit: clear temporary constraints, then try to meet the
        /// connection-test constraints. On failure the block falls back to its default state, and
        /// this is fatal only when the block has block control.
        /// </summary>
        public void SetupLogicConnTestConstraints( bool doingNetTest )
        {
            foreach ( RTLogicBlock block in m_core.Chain.Circuit.LogicBlocks )
            {
                block.ClearTemporaryConstraints();
                if ( !block.DetermineConnTestConstraints() )
                {
                    block.PickDefaultState();
                    if ( block.HaveBlockControl )
                    {
                        String nodesListString = block.NodesListString;
                        String constraintsErrorText = block.GetConnTestConstraintsErrorText();

                        // The message prefix shows which caller failed, "Nets debug" or
                        // "CONNTEST", followed by the block's node list and its constraint error
                        // text.
                        throw new ConnTestSetupException(
                            "{0}: Unable to set up logic block with pins: {1}: No logic state matches all the requirements.\r\n{2}",
                            doingNetTest ? "Nets debug" : "CONNTEST", nodesListString, constraintsErrorText );
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the constraint setup for every block in the circuit and clears
        /// LinkLogicSetupDone, so a later linked setup runs again.
        /// </summary>
        public void ClearLogicConnTestConstraints()
        {
            foreach ( RTLogicBlock block in m_core.Chain.Circuit.LogicBlocks )
            {
                block.ClearConnTestConstraints();
                block.LinkLogicSetupDone = false;
            }
        }

        /// <summary>
        /// Returns true when at least one enable node's net meets any of the four conditions below.
        /// A block without enable nodes returns false.
        /// </summary>
        private bool AreEnablePinsEffectiveInConntest(RTLogicBlock block)
        {
            bool donePinEnable = false;
               foreach ( var node in block.EnableControlNodes )
               {
                   bool haveActingPins = false;
                   bool haveExternalPins = false;
                   // haveActingPins is set by any limited-concurrency pin on the net, and
                   // haveExternalPins by any pin whose board is external hardware.
                   foreach ( IActivePin pin in node.RelevantNet.Pins )
                   {
                       if ( pin.IsLimitedConcurrencyPin )
                           haveActingPins = true;
                       if ( pin.Component.Board.IsExternalHardware )
                           haveExternalPins = true;
                   }
                   if ( ( node.RelevantNet.IsJtagNet && node.RelevantNet.OutputPins.Count > 0 ) ||   // we can always pin enable JTAG...
                       ( haveExternalPins && !haveActingPins ) ||                                      // ...and when Boundary scan pins are all driving, ...
                       ( node.RelevantNet.Float == FloatValue.Low && node.DisableValue == TTPinVal.Low ) || // ...the net is always low or ...
                       ( node.RelevantNet.Float == FloatValue.High && node.DisableValue == TTPinVal.High ) ) // ...the net is always high - we can always pin enable
                   {
                       donePinEnable = true;
                   }
               }
               return donePinEnable;
        }

        /// <summary>
        /// For each block in m_core.LogicBlocks, either disables it through its enables and
        /// collects nets that only this block touches and does not drive, or picks its default
        /// state and checks simple one- or two-node blocks. Nets shared with other blocks are
        /// decided after the block loop. Every returned net gets ACDCJtagDriveOK, and when
        /// setNetIdle is true, nets that are not collected get their Continuity record marked idle.
        /// </summary>
        public List<RTNet> SetLogicBlocksDisabledWherePossible(bool setNetIdle)
        {
            List<RTNet> okToDriveNets = new List<RTNet>();
            // Nets where the disabled block does not drive but some other block shares the net.
            // They are only decided after all blocks have their default states.
            HashSet<RTNet> testedNetsButUnableToDisableEnables = new HashSet<RTNet>();
            foreach ( RTLogicBlock block in m_core.LogicBlocks )
            {
                bool blockProcessingDone = false;

                bool doConntestPinEnable = AreEnablePinsEffectiveInConntest(block);

                // Both operands are plain booleans. For a block without enable nodes
                // doConntestPinEnable is already false, so such blocks take the default-state
                // path.
                if ( block.EnableControlNodes.Count > 0 & doConntestPinEnable )
                {
                    // The disable constraint is temporary. PickDefaultState then chooses node
                    // states that respect it.
                    block.SetBlockDisabled(); // Set a temporary node-based constraint
                    block.PickDefaultState();

                    // Disabling helps only if it leaves no active output. Otherwise the block is
                    // marked done and only its inputs get idle marking.
                    if ( block.CurrentActiveOutputCount == 0 )
                    {
                        // Counts pins on the enable nets whose control scan cell is common
                        // control. Any such pin makes the block done without collecting its nets.
                        int foundExternalCommonControlledDisablePins = 0;
                        foreach ( var node in block.EnableControlNodes )
                        {
                            foreach ( var pin in node.RelevantNet.Pins )
                            {
                                if ( pin is RTPin )
                                {
                                    RTPin rtPin = (RTPin)pin;
                                    if ( rtPin.ScanCellC != null && rtPin.ScanCellC.IsCommonControl  ) // We can't control this pin's CTRL cell
                                        foundExternalCommonControlledDisablePins++;
                                }
                            }
                        }
                        if ( foundExternalCommonControlledDisablePins == 0 ) // no outputs are active on disabled block
                        {
                            foreach ( var node in block.Nodes )
                            {
                                TTPinVal state = block.CurrentNodeStates[node.NodeIndex];
                                if ( state == TTPinVal.Passive || state == TTPinVal.HighImpedance ) // block is not driving the net
                                {
                                    // A net that only this block touches can be collected here
                                    // directly. A shared net is deferred until every block on it
                                    // has its state.
                                    if ( node.RelevantNet != null && node.RelevantNet.LogicBlocks.Count == 1 ) // Net is driven only by this block
                                    {
                                        // Logic nets are not collected, so pin enables never drive
                                        // logic. When setNetIdle is true they are marked idle
                                        // instead.
                                        if ( !node.RelevantNet.IsLogicNet && !okToDriveNets.Contains( node.RelevantNet ) )  // Net is not connected to non-disabled logic (we don't want pin-enables driving logic)
                                        {
                                            okToDriveNets.Add( node.RelevantNet );
                                        }
                                        else if ( setNetIdle && node.RelevantNet.ConnTest[CTMode.Continuity] != null )
                                        {
                                            node.RelevantNet.ConnTest[CTMode.Continuity].NetIdle = true;
                                        }
                                    }
                                    else // Another Block drives this net - it might not be compatible with the block we're trying to pin enable
                                    {
                                        // Recorded in the deferred set. This block cannot decide
                                        // the net alone.
                                        testedNetsButUnableToDisableEnables.Add( node.RelevantNet );
                                    }
                                }
                            }
                        }
                        else
                        {
                            blockProcessingDone = true;
                        }
                    }
                    else
                    {
                        blockProcessingDone = true;
                    }
                }
                else // No enable pins, or we can't by-pass control pins as we enable/disable
                {
                    // Blocks without enables, or whose enables cannot be bypassed, keep their
                    // default state. Only their simple open nets are collected.
                    block.PickDefaultState();
                    CheckForOkToDriveNetsOnSimpleOCBlock(block, okToDriveNets);
                    blockProcessingDone = true;
                }

                // For finished blocks, every node that is not an active output gets its net's
                // Continuity record marked idle, as long as that record exists.
                if ( setNetIdle && blockProcessingDone )
                {
                    foreach ( RTLogicBlockNode node in block.Nodes )
                    {
                        TTPinVal state = block.CurrentNodeStates[node.NodeIndex];
                        if ( !state.IsActiveOutput() ) // net is an input (ACTIVE or PASSIVE)
                        {
                            if ( node.RelevantNet.ConnTest[CTMode.Continuity] != null )
                                node.RelevantNet.ConnTest[CTMode.Continuity].NetIdle = true;
                        }
                    }
                }
            }

            // Where enables can not be driven from a single secondary net, consider combinations of defaults from secondary blocks
            foreach ( var net in testedNetsButUnableToDisableEnables )
            {
                bool okToDrive = true;
                // A deferred net is drivable only if it is not categorised and every block on it
                // leaves its node Passive or HighImpedance. For example, one block Passive and
                // another High makes the net idle instead.
                if ( net.IsCategorised ) okToDrive = false;
                else
                {
                    foreach(var block in net.LogicBlocks )
                    {
                        var node = block.GetRTNode( net );
                        var state = block.CurrentNodeStates[node.NodeIndex];
                        if ( state != TTPinVal.Passive && state != TTPinVal.HighImpedance )
                        {
                            okToDrive = false;
                            break;
                        }
                    }
                }
                if ( okToDrive )
                {
                    // Contains keeps a net from being listed twice when it was already collected
                    // during the block loop.
                    if ( !okToDriveNets.Contains( net ) )
                        okToDriveNets.Add( net );
                }
                else if ( setNetIdle && net.ConnTest[CTMode.Continuity] != null )
                {
                    net.ConnTest[CTMode.Continuity].NetIdle = true;
                }
            }

            foreach ( RTNet net in okToDriveNets )
            {
                // Every collected net, from either pass, is flagged as OK for JTAG drive before
                // the list is returned.
                net.ACDCJtagDriveOK = true;
            }
            return okToDriveNets;
        }

        /// <summary>
        /// A single-node block whose node is Passive adds that node's net. For two nodes, a Passive
        /// node's net is added when the block has block control or when the other node's state
        /// matches its net's float (High with High, Low with Low). Node 1 is checked only if node 0
        /// is not Passive, and blocks with three or more nodes add nothing.
        /// </summary>
        private void CheckForOkToDriveNetsOnSimpleOCBlock( RTLogicBlock block, List<RTNet> okToDriveNets )
        {
            if ( block.Nodes.Count == 1 && block.CurrentNodeStates[0] == TTPinVal.Passive )
            {
                okToDriveNets.Add( block.Nodes[0].RelevantNet );  // OC block with one node
            }
            if ( block.Nodes.Count == 2 )
            {
                if ( block.CurrentNodeStates[0] == TTPinVal.Passive )
                {
                    if ( block.HaveBlockControl || ( block.Nodes[1].RelevantNet.Float == FloatValue.High && block.CurrentNodeStates[1] == TTPinVal.High ) || // OC gate, Low input is an external pull-down
                        ( block.Nodes[1].RelevantNet.Float == FloatValue.Low && block.CurrentNodeStates[1] == TTPinVal.Low ) ) // resistor gate, Low input is a low pull-down
                    {
                        okToDriveNets.Add( block.Nodes[0].RelevantNet );
                    }
                } else if ( block.CurrentNodeStates[1] == TTPinVal.Passive )
                {
                    if ( block.HaveBlockControl || ( block.Nodes[0].RelevantNet.Float == FloatValue.High && block.CurrentNodeStates[0] == TTPinVal.High ) || // OC gate, Low input is an external pull-down
                        ( block.Nodes[0].RelevantNet.Float == FloatValue.Low && block.CurrentNodeStates[0] == TTPinVal.Low ) ) // resistor gate, Low input is a low pull-down
                    {
                        okToDriveNets.Add( block.Nodes[1].RelevantNet );
                    }
                }
            }
        }

        /// <summary>
        /// Only Continuity and DontCare are accepted. The logic debug modes, NetsDebug and any
        /// other value throw ConnTestSetupException before any block is touched.
        /// </summary>
        public void SetupLogicBlocks( CTMode mode )
        {
            int oneFourthNumTests = 0;
            // get number of 1/4 tests for multidrive nets to know where to reset for logic tests with the net multiplexed
            switch ( mode )
            {
                case CTMode.Continuity:
                    oneFourthNumTests = m_core.TotalDot1Tests / 4;
                    break;
                case CTMode.DontCare:
                    oneFourthNumTests = m_core.TotalDot6Tests / 4;
                    break;
                case CTMode.DebugLogic:
                case CTMode.DebugLogicLinked:
                    throw new ConnTestSetupException("unexpected test mode - call logic method");
                case CTMode.NetsDebug:
                default:
                    throw new ConnTestSetupException("invalid connection test mode");
            }

            // Find preferred states for the logic blocks the user or logic algorithm has asked for
            List<RTLogicBlock> preferredBlocksFirstList = new List<RTLogicBlock>();
            // One shared list is passed to every block's compatibility search, so constraint
            // updates from earlier blocks build up across the loop.
            List<KeyValuePair<RTLogicBlock, RTLogicConstraint>> fullLogicConstraintsUpdateList = new List<KeyValuePair<RTLogicBlock, RTLogicConstraint>>();
            // Preferred-state blocks are inserted at the front, so they come first but in reverse
            // of their enumeration order. For example, A(pref), B, C(pref) becomes C, A, B.
            foreach ( var block in m_core.LogicBlocks )
            {
                if ( block.HasPreferredState )
                    preferredBlocksFirstList.Insert( 0, block );
                else
                    preferredBlocksFirstList.Add( block );
            }

            // All blocks choose compatible states before any value is written. Values are then
            // applied in the same order, starting from test 0.
            foreach ( var block in preferredBlocksFirstList )
            {
                block.FindCompatibleStateForBlockAndNeighbouringBlocks( fullLogicConstraintsUpdateList );
            }

            foreach ( var block in preferredBlocksFirstList )
            {
                SetupValuesOnBlock( block, 0, mode );
            }
        }

        /// <summary>
        /// For each node in an active input state, drives the net from its default driver and
        /// records the wanted level in the net's Driven array for every quarter-test index from
        /// startTestNo/4 up to the mode's total/4. For example, startTestNo 0 with TotalDot1Tests
        /// 40 fills indices 0 to 9. In NetsDebug the value goes into NettestState instead.
        /// </summary>
        public void SetupValuesOnBlock(RTLogicBlock block, int startTestNo, CTMode mode)
        {
            foreach ( RTLogicBlockNode node in block.Nodes )
            {
                TTPinVal state = block.CurrentNodeStates[node.NodeIndex];

                if ( state.IsActiveInput() ) // Net is an input (ACTIVE or PASSIVE)
                {
                    CTNetInfo netInfo = node.RelevantNet.ConnTest[mode];
                    if ( netInfo != null && netInfo.DefaultDriver != null )
                    {
                        // The net is driven only if it is not categorised and it has no float, is
                        // not idle, or floats to the opposite level. An idle net with Float Low
                        // and a Low state is left to its float.
                        if ( !node.RelevantNet.IsCategorised && ( node.RelevantNet.Float == FloatValue.NoFloat || !netInfo.NetIdle ||
                            ( node.RelevantNet.Float == FloatValue.Low && block.CurrentNodeStates[node.NodeIndex] == TTPinVal.High ) ||
                            ( node.RelevantNet.Float == FloatValue.High && block.CurrentNodeStates[node.NodeIndex] == TTPinVal.Low ) ) )
                            // ...and it doesn't have an OC pin driving it with Float protection
                        {
                            // Any state other than High maps to Digi0.
                            DriveValue value = block.CurrentNodeStates[node.NodeIndex] == TTPinVal.High ? DriveValue.Digi1 : DriveValue.Digi0;
                            // A net whose constant value is Input cannot be driven, so asking it
                            // to feed this input is a runtime error rather than a skip.
                            if ( node.RelevantNet.ConstantValue != DriveValue.Input ) // not fixed 0 or 1 such net cannot drive this logic block
                            {
                                m_core.SetPinEnable( netInfo.DefaultDriver, true, mode ); // Enable the default driver for this net
                                m_core.SetNetOutput( node.RelevantNet, value, mode );
                                if ( mode != CTMode.NetsDebug )
                                {
                                    int noTests = mode == CTMode.Continuity ? m_core.TotalDot1Tests : m_core.TotalDot6Tests;
                                    // Indices are test numbers divided by 4, so one Driven entry
                                    // covers four tests.
                                    for ( int testWalk = startTestNo / 4; testWalk < noTests / 4; testWalk++ )
                                        netInfo.Driven[testWalk] = value == DriveValue.Digi1 ? CTNetDrive.High : CTNetDrive.Low; // Store what we want the Logic Port to see
                                }
                                else
                                    node.RelevantNet.NettestState = value;
                            }
                            else
                            {
                                throw new ConnTestRuntimeException( "Unable to drive logic block input {0} {1} because net {2} has a constant value of Input",
                                    node.DisplayName, value == DriveValue.Digi1 ? "high" : "low", node.RelevantNet.DisplayName );
                            }
                        }
                    }
                }
                else if ( state.IsActiveOutput() && mode == CTMode.NetsDebug ) // Net is a logic output
                {
                    // Outputs are recorded only in NetsDebug. CurrentHigh maps to Digi1 and every
                    // other output state to Digi0.
                    node.RelevantNet.NettestState = state == TTPinVal.CurrentHigh ? DriveValue.Digi1 : DriveValue.Digi0;
                }
            }
        }

        /// <summary>
        /// First records what every linked block drives for each of the noTests independent tests,
        /// so the later independent setup does not fight it. Then, for each linked block node, it
        /// enables the net's default driver when the linked setup drives the net at index 0 and no
        /// logic output owns it.
        /// </summary>
        private void SetupLinkedLogicBlocksForIndependentLogicTests( CTMode mode, int noTests )
        {
            // To ensure linked blocks trying to drive the same net together don't contend, call the following to record what's to be set in any independent logic tests up later.
            foreach ( var cTGraySequence in m_core.LinkedLogicTestConstructionData )
            {
                foreach ( var link in cTGraySequence.Links )
                {
                    foreach ( RTLogicBlock linkBlock in link.LogicBlocks )
                    {
                        // SetDrivenOnNodesInBlock is called once per test number with 0 as the
                        // third argument, for every block of every link.
                        for ( int testNo = 0; testNo < noTests; testNo++ )
                            CTGraySequence.SetDrivenOnNodesInBlock( linkBlock, testNo, 0, mode );
                    }
                }
            }
            // Enable the default drivers of linked block nets that are driven by the linked logic setup
            foreach ( var block in m_core.LinkedBlocks )
            {
                foreach ( RTLogicBlockNode node in block.Nodes )
                {
                    RTNet inNet = node.RelevantNet;

                    // A constant set by limits takes priority over the linked drive, so such nets
                    // are skipped.
                    if ( inNet.IsConstantNet && inNet.ConstantValueSourcePriority == ConstProviderPriority.Limits )
                        continue; // Constant nets set by limits should override anything in the link test

                    if ( inNet.ConstantValue == DriveValue.Input ) continue; // net can't be driven

                    CTNetInfo netRec = inNet.ConnTest[mode];

                    // An empty Driven array is skipped, because indexing Driven[0] would throw.
                    if ( netRec.Driven.Length == 0 )
                        continue; // Net has been decommissioned due to having too many drivers

                    if ( ( netRec.Driven[0] == CTNetDrive.High || netRec.Driven[0] == CTNetDrive.Low ) && !netRec.LogicOutputting[0] ) // Net has been driven in linked logic
                    {
                        // As in SetupValuesOnBlock, an idle floating net whose float does not
                        // oppose the block's state needs no driver.
                        if(inNet.Float != FloatValue.NoFloat && netRec.NetIdle
                           && !( ( inNet.Float == FloatValue.Low && block.CurrentNodeStates[node.NodeIndex] == TTPinVal.High ) ||
                                 ( inNet.Float == FloatValue.High && block.CurrentNodeStates[node.NodeIndex] == TTPinVal.Low ) ))
                            continue; // The net's float level already matches the block's state - no action needed.
                        // Buffer-pin drivers are left alone here. This call enables the driver
                        // directly instead of going through m_core.SetPinEnable.
                        if ( netRec.DefaultDriver != null && !netRec.DefaultDriver.IsBufferPin )
                        {
                            netRec.DefaultDriver.SetEnable( true );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixes the independent blocks at default states sized for TotalLinkedLogicTests, then
        /// drives their nodes for the linked run. A High node is driven unless its net floats High
        /// and is idle, and a Low node unless its net floats Low and is idle. Other states are not
        /// driven.
        /// </summary>
        private void SetupIndependentLogicBlocksForLinkedLogicTests()
        {
            CTMode mode = CTMode.DebugLogicLinked;
            foreach ( var block in m_core.IndependentBlocks )
            {
                block.PickDefaultState( mode, m_core.TotalLinkedLogicTests );
                foreach ( RTLogicBlockNode node in block.Nodes )
                {
                    RTNet net = node.RelevantNet;

                    CTNetInfo netRec = net.ConnTest[mode];
                    // Only nets that are not categorised and have a default driver are considered.
                    // Nets without a driver are left to whatever else sets them.
                    if ( !net.IsCategorised && netRec.DefaultDriver != null )
                    {
                        DriveValue value = block.CurrentNodeStates[node.NodeIndex] == TTPinVal.High ? DriveValue.Digi1 : DriveValue.Digi0;
                        // This check does not look at the node's state, so an Input-constant net
                        // throws here even when the node is an output.
                        if ( node.RelevantNet.ConstantValue != DriveValue.Input ) // not fixed 0 or 1 such net cannot drive this logic block
                        {
                            if ( block.CurrentNodeStates[node.NodeIndex] == TTPinVal.High )
                            {
                                if ( node.RelevantNet.Float == FloatValue.NoFloat || !node.RelevantNet.ConnTest[mode].NetIdle || node.RelevantNet.Float == FloatValue.Low )
                                // ...and it doesn't have an OC pin driving it
                                {
                                    m_core.SetPinEnable( netRec.DefaultDriver, true, mode ); // Enable the default driver for this net
                                    m_core.SetNetOutput( net, value, mode );
                                }
                            }
                            else if ( block.CurrentNodeStates[node.NodeIndex] == TTPinVal.Low )
                            {
                                if ( node.RelevantNet.Float == FloatValue.NoFloat || !node.RelevantNet.ConnTest[mode].NetIdle || node.RelevantNet.Float == FloatValue.High )
                                {
                                    m_core.SetPinEnable( netRec.DefaultDriver, true, mode ); // Enable the default driver for this net
                                    m_core.SetNetOutput( net, value, mode );
                                }
                            }
                        }
                        else
                        {
                            throw new ConnTestRuntimeException( "Unable to drive logic block node {0} {1} because net {2} has a constant value of Input",
                                node.DisplayName, value == DriveValue.Digi1 ? "high" : "low", net.DisplayName );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linked setup order: disable all non-constant pins, set up buffer nets, fix the
        /// independent blocks, set AC selection cells, drive constant outputs, then push it all to
        /// hardware. After that the algorithm runs and the number of tests it actually ran is
        /// stored for DebugLogicLinked.
        /// </summary>
        public void RunLinkedLogicTests()
        {
            if ( m_core.TotalLinkedLogicTests == 0 )
            {
                return; // no linked logic to set up - probably no logic at all
            }

            m_core.SetAllPinsDisableNoConstant();
            m_core.SetupBufferNets( CTMode.DebugLogicLinked );
            SetupIndependentLogicBlocksForLinkedLogicTests();
            m_core.SetACSelectionCells( CTMode.DebugLogicLinked );
            m_core.SetConstOutputNetDrivers( CTMode.DebugLogicLinked );
            m_core.ScanForcedAndUpdateExternalHardware();

            int testNo = 0;
            PerformLinkedLogicAlgorithm(ref testNo);
            m_core.ActualNumTests[(int)CTMode.DebugLogicLinked] = testNo;
        }

        /// <summary>
        /// Same order as the linked run, with the roles swapped: linked blocks are set aside using
        /// TotalIndependentLogicTests. The basic tests are then followed by the multi-driver tests,
        /// which continue the same test numbering, and the final count is stored for DebugLogic.
        /// </summary>
        public void RunIndependentLogicTests()
        {
            m_core.SetAllPinsDisableNoConstant();
            m_core.SetupBufferNets( CTMode.DebugLogic );
            int noTests = m_core.TotalIndependentLogicTests;
            SetupLinkedLogicBlocksForIndependentLogicTests( CTMode.DebugLogic, noTests );
            m_core.SetACSelectionCells( CTMode.DebugLogic );
            m_core.SetConstOutputNetDrivers( CTMode.DebugLogic );
            m_core.ScanForcedAndUpdateExternalHardware();

            int testNo = 0;
            PerformIndependentLogicAlgorithm(ref testNo);
            TestMultiDriverInputNetsToLogicBlocks(ref testNo);
            m_core.ActualNumTests[(int)CTMode.DebugLogic] = testNo;
        }

        /// <summary>
        /// For each basic test, the loop count is the largest ConstrainedNumTTRows among the blocks
        /// that LogicTestValues selects for that test. A test that selects no block runs no
        /// pattern. Each loop sets every independent block, then runs one test pattern.
        /// </summary>
        private void PerformIndependentLogicAlgorithm(ref int testNo)
        {
            CTMode mode = CTMode.DebugLogic;
            int noOfExtPinsUsedLastTest = 0;
            foreach (var block in m_core.IndependentBlocks)
            {
                block.ClearTemporaryConstraints();
            }
            for ( uint tests = 0; tests < m_core.NumBasicLogicTests; tests++ )
            {
                int noLogicBlocks = m_core.IndependentBlocks.Count;
                int numberLoops = 0;
                for (int blockNo = 0; blockNo < noLogicBlocks; blockNo++)
                {
                    var block = m_core.IndependentBlocks[blockNo];
                    // Rows of LogicTestValues are block indices into IndependentBlocks, so that
                    // list's order must match the one the basic algorithm used.
                    if (m_core.LogicTestValues[blockNo, tests] && block.ConstrainedNumTTRows > numberLoops )
                        numberLoops = block.ConstrainedNumTTRows; // Set when the Basic Algorithm is run to ascertain test numbers
                }

                for( int loops = 0; loops < numberLoops; loops++ )
                {
                    for( int blockNo = 0; blockNo < noLogicBlocks; blockNo++ ) // NB Must work on this block-by-block basis: there are numerous rules configuring multiple blocks in a single test (such as enable pins and indirect constraints) that this works around.
                    {
                        RTLogicBlock block = m_core.IndependentBlocks[blockNo];
                        if ( m_core.LogicTestValues[blockNo, tests] ) // This test must determine the block's state
                        {
                            // On the first loop the block's truth-table row is set with its own
                            // index as the argument. Later loops walk on from the row currently
                            // selected.
                            if ( loops == 0 )
                                block.SetNthValidTTValue(blockNo);
                            else
                                block.WalkNextTTValue( block.CurrentlySelectedRowIndex );

                            m_core.SetBlockValuesOntoNets( block, true, mode, testNo );
                        }
                        else // pick our own state for the rest of the logic
                        {
                            block.PickDefaultState();
                            m_core.SetBlockValuesOntoNets( block, true, mode, testNo );
                        }

                        // Counts the nodes set since the last hardware update. With MaxSetNets at
                        // 10 and blocks of 4 nodes, the totals are 4, 8, then 12, which is at
                        // least 9, so a scan happens and the count resets.
                        noOfExtPinsUsedLastTest += block.Nodes.Count;
                        if ( m_core.MaxSetNets != 0 ) // We might need to limit simultaneously set nets
                        {
                            if ( noOfExtPinsUsedLastTest >= m_core.MaxSetNets - 1 )
                            {
                                noOfExtPinsUsedLastTest = 0;
                                m_core.ScanForcedAndUpdateExternalHardware();
                            }
                        }
                    }
                    // Pushes any partly filled batch so that every value set reaches hardware
                    // before the pattern runs.
                    if ( m_core.MaxSetNets != 0 && noOfExtPinsUsedLastTest > 0 ) // flush out any remaining test states
                    {
                        noOfExtPinsUsedLastTest = 0;
                        m_core.ScanForcedAndUpdateExternalHardware();
                    }
                    RunLogicTestPattern(ref testNo, true, mode);
                }
            }
        }

        /// <summary>
        /// For each linked test, first records what the independent blocks drive, then decides for
        /// each logic net whether to enable its default driver, drive buffer pins directly, or
        /// switch the driver off because logic owns the net. testNo starts at 0 and
        /// RunLogicTestPattern adds one per iteration, so it equals the loop index.
        /// </summary>
        private void PerformLinkedLogicAlgorithm(ref int testNo)
        {
            CTMode mode = CTMode.DebugLogicLinked;
            m_core.SetBufNets( DriveValue.Digi0, mode ); // Need to be very clear of all values set in the independent algorithm 0
            int noOfExtPinsUsedLastTest = 0;

            for (int tests = 0; tests < m_core.TotalLinkedLogicTests; tests++ )
            {
                SetDrivenOnIndependentBlocks( testNo, mode );

                foreach( var net in m_core.LogicNets )
                {
                    CTNetInfo netRec = net.ConnTest[mode];
                    // The net wants a drive, has a default driver and no logic output owns it, so
                    // the default driver is enabled.
                    if ( netRec.Driven[testNo] != CTNetDrive.Passive && netRec.DefaultDriver != null && !netRec.LogicOutputting[testNo] )
                    {
                        // Internal logic doesn't want this net - so we should drive it if it's free
                        m_core.SetPinEnable( netRec.DefaultDriver, true, mode );
                    }
                    else
                    {
                        if ( netRec.LinkLogicDriven[testNo] != CTNetDrive.Passive )
                        {
                            if ( netRec.DefaultDriver != null )
                            {
                                // Buffer-pin drivers are handled by setting the output of every
                                // buffer pin on the net to the linked level. Passive or other
                                // values set nothing.
                                if ( netRec.DefaultDriver.IsBufferPin ) // Buffer pin-enable APIO require a different approach
                                {
                                    foreach ( IActivePin pin in netRec.ActivePins )
                                    {
                                        if( !pin.IsBufferPin ) continue;

                                        if ( netRec.LinkLogicDriven[testNo] == CTNetDrive.High )
                                            pin.SetOutput( true );
                                        else if ( netRec.LinkLogicDriven[testNo] == CTNetDrive.Low )
                                            pin.SetOutput( false );
                                    }
                                }
                                else if( m_core.ComCtrlLogicCheck( netRec.DefaultDriver, mode, testNo ) )
                                {
                                    // ...but if the net is being controlled in the normal logic blocks then switch off the driver anyway
                                    m_core.SetPinEnable( netRec.DefaultDriver, false, mode );
                                    // When ComCtrlLogicCheck allows it, the driver is turned off
                                    // and the net is marked as logic-owned for this test.
                                    netRec.LogicOutputting[testNo] = true;
                                }
                            }
                            // Else: the net is driven in the linked logic algorithm but has no driver. It must be uncontrollable - so we can't set it at
                            //       all in this linked logic test.
                        }
                        else
                        {
                            if ( netRec.Driven[testNo] != CTNetDrive.Passive && netRec.DefaultDriver == null )
                            {
                                // A wanted drive without a driver cannot happen, so the record is
                                // reset to Passive.
                                netRec.Driven[testNo] = CTNetDrive.Passive; // the net can't be driven
                            }
                            if ( netRec.DefaultDriver != null )
                            {
                                if ( m_core.ComCtrlLogicCheck( netRec.DefaultDriver, mode, testNo ) )
                                    m_core.SetPinEnable( netRec.DefaultDriver, false, mode );
                            }
                        }
                    }
                    noOfExtPinsUsedLastTest += 1;
                    // The counter never resets and runs across tests. With MaxSetNets at 5, scans
                    // happen at counts 4, 9, 14 and so on.
                    if ( m_core.MaxSetNets != 0 && ( noOfExtPinsUsedLastTest % m_core.MaxSetNets ) == m_core.MaxSetNets - 1 )
                    {
                        m_core.ScanForcedAndUpdateExternalHardware();
                    }
                }
                RunLogicTestPattern(ref testNo, false, mode);
            }
        }

        /// <summary>
        /// Finishes one test: applies the logic outputs, optionally sets buffer nets low, records
        /// outputs, scans hardware twice in a row unless only generating, reads external and normal
        /// inputs for this test number, then advances testNo.
        /// </summary>
        private void RunLogicTestPattern(ref int testNo, bool setBufNetsLow, CTMode mode)
        {
            //////////////////////////////////////////////////
            // Set all the logic results on nets and drivers
            m_core.SetLogicTestOutput(testNo, mode);

            if (setBufNetsLow) // Independent logic algorithm requires all to be off (driven), but linked logic algorithm often will need them on so must be originally setup up to be low then new 1s added
                m_core.SetBufNets(DriveValue.Digi0, mode);

            m_core.RecordOutputs(testNo, mode); // Stores output to the internal array buffer

            if ( !m_core.GenerateOnly )
            {
                m_core.ScanForcedAndUpdateExternalHardware();
                m_core.ScanForcedAndUpdateExternalHardware();
            }
            m_core.ReadFullFuncExternalPinInputs(testNo, mode);
            m_core.ReadInputs(testNo, mode);

            testNo++; // increment to next test identification number
        }

        /// <summary>
        /// For the given test, marks each independent block's output-driven nets as logic-owned.
        /// For nets whose default driver is currently enabled, it records Driven High when the node
        /// state is high and Low otherwise. Nets without a record for this mode are skipped.
        /// </summary>
        private void SetDrivenOnIndependentBlocks( int testNo, CTMode mode )
        {
            foreach( var block in m_core.IndependentBlocks )
            {
                foreach( var node in block.Nodes )
                {
                    var net = node.RelevantNet;
                    CTNetInfo netRecord = net.ConnTest[mode];

                    if ( netRecord == null )
                        continue; // no action for other modules' stuff

                    if ( block.CurrentNodeStates[node.NodeIndex].IsActiveOutput() )
                    {
                        netRecord.LogicOutputting[testNo] = true; // logic is driving, do not PinEnable anything in the linked logic routine on this net
                    }
                    if ( netRecord.DefaultDriver != null && netRecord.DefaultDriver.IsEnabled ) // Independent Logic net has been driven
                    {
                        CTNetDrive val = CTNetDrive.Low;
                        if ( block.CurrentNodeStates[node.NodeIndex].IsHigh() )
                            val = CTNetDrive.High;
                        netRecord.Driven[testNo] = val;
                    }
                }
            }
        }

        /// <summary>
        /// Drives each disabled block's enable nets to their disable level and fills Driven from
        /// index 0 up to testNoOver4 - 1. The level is Digi0 when the disable value is Low on a net
        /// that is not PassivePullup, or when the net is PassivePulldown; otherwise it is Digi1.
        /// For example, a High disable value on a PassivePulldown net gives Digi0.
        /// </summary>
        public void SetDisableBlockValuesOntoNets(HashSet<RTLogicBlock> disabledBlocks, CTMode mode, int testNoOver4 )
        {
            foreach ( var block in disabledBlocks )
            {
                foreach ( var node in block.EnableControlNodes )
                {
                    TTPinVal value = node.DisableValue;
                    CTNetInfo blockInfo = node.RelevantNet.ConnTest[mode];

                    System.Diagnostics.Trace.Assert( value != TTPinVal.HighImpedance, "disable pin must use a value of high or low to disable block" );

                    DriveValue drivenValue = DriveValue.Digi1;
                    if ( ( value == TTPinVal.Low && node.RelevantNet.Category != NetCategory.PassivePullup ) || node.RelevantNet.Category == NetCategory.PassivePulldown )
                        drivenValue = DriveValue.Digi0;

                    // Without a default driver nothing is enabled, but the wanted level is still
                    // recorded in Driven below.
                    if ( blockInfo.DefaultDriver != null )
                    {
                        m_core.SetPinEnable( blockInfo.DefaultDriver, true, mode ); // Enable the default driver for this net
                        m_core.SetNetOutput( node.RelevantNet, drivenValue, mode );
                    }
                    for ( uint testNo = 0; testNo < testNoOver4; testNo++ )
                    {
                        if ( drivenValue == DriveValue.Digi1 )
                            blockInfo.Driven[testNo] = CTNetDrive.High;
                        else if ( drivenValue == DriveValue.Digi0 )
                            blockInfo.Driven[testNo] = CTNetDrive.Low;
                        else
                            System.Diagnostics.Trace.Fail("unexpected DriveValue value setting disable values on block");
                    }
                }
            }
        }

        /// <summary>
        /// Removes each listed constraint from the given block, in list order.
        /// </summary>
        private static void removeConstraints(RTLogicBlock b, List<RTLogicConstraint> list)
        {
            foreach ( RTLogicConstraint con in list )
            {
                b.RemoveConstraint( con );
            }
        }

        /// <summary>
        /// For each independent block, looks for the first node whose net is not a logic net, can
        /// accept input, is not Input-constant and is not categorised, and which has a tristate
        /// output pin not yet written to. Constant nets are driven at once from that pin. For other
        /// nets the block and net are recorded for later alternating drives. Returns true if any
        /// block got a pin.
        /// </summary>
        internal bool FindUndrivenPinsOnIndependentBlocks( Dictionary<RTLogicBlock, RTNet> netsToDriveList,
            Dictionary<RTNet, IActivePin> pinsToDriveFrom, List<RTNetBase> triedButCantDrive )
        {
            CTMode mode = CTMode.DebugLogic;
            bool foundAPin = false;
            foreach ( var block in m_core.IndependentBlocks )
            {
                bool foundAPinForBlock = false;
                foreach ( var node in block.Nodes )
                {
                    var net = node.RelevantNet;
                    if ( !net.IsLogicNet && node.IsInputCapable && net.ConstantValue != DriveValue.Input && !net.IsCategorised )
                    {
                        foreach ( IActivePin pin in net.ConnTest[mode].ActivePins )
                        {
                            CTPinInfo info = pin.ConnTest[mode];
                            if ( pin.IsTristateOutputPin && !info.WrittenTo )
                            {
                                RTPin rtpin = pin as RTPin;

                                if ( rtpin != null )
                                {
                                    RTCell pinCell = rtpin.ScanCellC;
                                    // RTPins are skipped when their control cell is common
                                    // control. They are also skipped when the control and output
                                    // cells are the same cell and the net is constant at the level
                                    // matching that cell's DisableValue (Digi1 with true, Digi0
                                    // with false).
                                    if( pinCell.IsCommonControl // we can't drive this pins enables - ignore it!
                                        || ( rtpin.ScanCellC == rtpin.ScanCellO && net.IsConstantNet
                                             && ( ( net.ConstantValue == DriveValue.Digi1 && rtpin.ScanCellO.DisableValue )
                                                 || ( net.ConstantValue == DriveValue.Digi0 && !rtpin.ScanCellO.DisableValue ) ) ) ) // this pin is always active
                                        continue;
                                }

                                // Nets that failed before and limited-concurrency pins are
                                // skipped, so each round can only pick pins not tried yet.
                                if ( !triedButCantDrive.Contains( net ) && !pin.IsLimitedConcurrencyPin ) // no point in banging our heads against the wall to drive a pin we know will fail...
                                {
                                    foundAPin = true;
                                    foundAPinForBlock = true;

                                    CTNetInfo netInfo = net.ConnTest[mode];

                                    if ( net.IsConstantNet )
                                    {
                                        if ( netInfo.DefaultDriver != null )
                                            m_core.SetPinEnable( netInfo.DefaultDriver, false, mode );
                                        // Any constant value other than Digi0 gives a high output.
                                        pin.SetOutput( net.ConstantValue != DriveValue.Digi0 );
                                        m_core.SetPinEnable( pin, true, mode );
                                        if ( !pinsToDriveFrom.ContainsKey( net ) )
                                        {
                                            pinsToDriveFrom.Add( net, pin );
                                        }
                                    }
                                    else
                                    {
                                        // Only the first net found per block and the first pin
                                        // found per net are kept. Later qualifying pins on the
                                        // same net still pass through but change nothing.
                                        if ( !netsToDriveList.ContainsKey( block ) )
                                        {
                                            netsToDriveList.Add( block, net );
                                        }

                                        if( pinsToDriveFrom.ContainsKey(net) )
                                            continue;

                                        pinsToDriveFrom.Add( net, pin );
                                        // Non-constant nets are driven later by
                                        // TestMultiDriverInputNetsToLogicBlocks, so the remaining
                                        // pins are only scanned.
                                        continue;
                                    }

                                    // Switch off any other drivers in this net so the pin we want is the only one driving it
                                    foreach ( IActivePin otherPin in netInfo.ActivePins )
                                    {
                                        if ( otherPin.IsTristateOutputPin )
                                        {
                                            RTPin otherRtPin = otherPin as RTPin;

                                            if ( otherRtPin != null && otherRtPin.ScanCellC.IsCommonControl )
                                                continue; // we can't drive this pins enables - ignore it!

                                            // The pin recorded for this net, which may come from
                                            // an earlier block, is the one spared when other
                                            // tristate pins are switched off.
                                            if ( pinsToDriveFrom[net] != otherPin )
                                                m_core.SetPinEnable( otherPin, false, mode );
                                        }
                                    }
                                    m_core.SetPinEnable( pin, true, mode );

                                    break; // bust out of the loop!
                                }
                            }
                        }
                        // Stops after the first node that yields a pin, so each block contributes
                        // at most one net per round.
                        if ( foundAPinForBlock ) break; // bust out of the other loop!
                    }
                }
            }
            return foundAPin;
        }

        /// <summary>
        /// Repeats rounds while FindUndrivenPinsOnIndependentBlocks still finds a pin. Each round
        /// runs four test patterns in which the chosen nets are driven with alternating values.
        /// Nets that could not be driven build up in triedButCantDrive across rounds, so later
        /// searches skip them.
        /// </summary>
        private void TestMultiDriverInputNetsToLogicBlocks(ref int testNo)
        {
            CTMode mode = CTMode.DebugLogic;
            bool foundAPin = true;
            List<RTNetBase> triedButCantDrive = new List<RTNetBase>();

            while( foundAPin ) // multi-driver loop...
            {
                Dictionary<RTLogicBlock, RTNet> netsToDriveList = new Dictionary<RTLogicBlock, RTNet>();
                Dictionary<RTNet, IActivePin> nonConstantpinsTodriveFrom = new Dictionary<RTNet, IActivePin>();

                foundAPin = FindUndrivenPinsOnIndependentBlocks( netsToDriveList, nonConstantpinsTodriveFrom, triedButCantDrive );

                if ( foundAPin )
                {
                    // loops starts at the current test number, and RunLogicTestPattern increments
                    // testNo each iteration, so loops and testNo stay equal. Starting at 10 drives
                    // Digi0, Digi1, Digi0, Digi1 for tests 10 to 13.
                    int testNoOver4 = testNo;
                    for ( int loops = testNoOver4; loops < testNoOver4 + 4; loops++ )
                    {
                        List<RTLogicConstraint> currConstraints = new List<RTLogicConstraint>();

                        foreach ( RTLogicBlock block in m_core.IndependentBlocks )
                        {
                            RTNet outNet = null;
                            CTNetInfo outNetInfo = null;
                            bool nonDriversAreCoincidental = true;
                            if ( netsToDriveList.ContainsKey( block ) )
                            {
                                outNet = netsToDriveList[block];
                                RTLogicBlockNode outNode = block.GetRTNode( outNet );

                                // The target node is constrained to the value for this loop's
                                // parity: odd gives Digi1, even gives Digi0.
                                RTLogicConstraint netToDriveConstraint = new RTLogicConstraint( outNode, ( loops % 2 > 0 ? DriveValue.Digi1 : DriveValue.Digi0 ) );
                                outNetInfo = outNet.ConnTest[mode];
                                // The result of AddConstraint decides below whether the target net
                                // is driven from its chosen pin. If it is false, the net is added
                                // to triedButCantDrive instead.
                                nonDriversAreCoincidental = block.AddConstraint( netToDriveConstraint, true ); // so the drive on this node isn't lost in the drive-algorithm completion loops
                                currConstraints.Add( netToDriveConstraint );
                            }

                            bool haveNoActiveInputs = true;

                            // PickDefaultState fills every node and takes the added constraint
                            // into account.
                            block.PickDefaultState(); // set values on all nodes
                            foreach ( var node in block.Nodes )
                            {
                                TTPinVal state = block.CurrentNodeStates[node.NodeIndex];
                                // An input node on a net that is neither writeable nor power or
                                // ground means this block's inputs cannot all be set, so its pin
                                // drives are abandoned.
                                if ( state.IsInput() && !node.RelevantNet.IsWriteable && !node.RelevantNet.IsPowerGround )
                                {
                                    haveNoActiveInputs = false; // we have failed to set these nets to a value, so we don't want to continue with this block's pin drives
                                }
                            }

                            if ( haveNoActiveInputs )
                            {
                                var negativeLegNets = new List<RTLogicBlockNode>(); // Some nets (such as those on an open-drain network) connected to Logic should be driven via a pin-enable on the logic side
                                foreach ( RTLogicBlockNode node in block.Nodes )
                                {
                                    TTPinVal state = block.CurrentNodeStates[node.NodeIndex];
                                    CTNetInfo netInfo = node.RelevantNet.ConnTest[mode];
                                    bool driveFlowRaisedNode = false;

                                    // For non-output nodes, Driven follows a High or Low state.
                                    // Any other state alternates with loop parity. Non-power nets
                                    // are then driven through a default driver without limited
                                    // concurrency, or queued for the negative-leg fixup when there
                                    // is none.
                                    if ( !state.IsOutput() )
                                    {
                                        if ( state == TTPinVal.High )
                                            netInfo.Driven[loops] = CTNetDrive.High;
                                        else if ( state == TTPinVal.Low )
                                            netInfo.Driven[loops] = CTNetDrive.Low;
                                        else
                                            netInfo.Driven[loops] = ( loops % 2 > 0 ? CTNetDrive.High : CTNetDrive.Low );

                                        if ( !node.RelevantNet.IsPowerGround ) // driving power/ground nets on logic side of a resistor network, etc... forget it
                                        {
                                            DriveValue value = netInfo.Driven[loops] == CTNetDrive.High
                                                ? DriveValue.Digi1
                                                : DriveValue.Digi0;
                                            if ( netInfo.DefaultDriver != null && !netInfo.DefaultDriver.IsLimitedConcurrencyPin )
                                            {
                                                m_core.SetPinEnable( netInfo.DefaultDriver, true, mode ); // Drive the pin, as the hardware can operate concurrency on it
                                                m_core.SetNetOutput( node.RelevantNet, value, mode );
                                            }
                                            else // No default driver on the net
                                            {
                                                negativeLegNets.Add( node );
                                                // The net is connected to logic and has (for instance) an OC network or similar - we'll address this later.
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // net is being driven by an output
                                        CTNetDrive drivenState = ( state == TTPinVal.CurrentHigh ? CTNetDrive.High : CTNetDrive.Low );

                                        if ( state == TTPinVal.Passive )
                                        {
                                            RTNet node_net = node.RelevantNet;
                                            // && binds tighter than ||, so a Passive output counts
                                            // as pulled when the net is constant Digi0 and does
                                            // not float Low, or constant Digi1 and does not float
                                            // High. For example, Float High with constant Digi0
                                            // sets the recorded state to Low.
                                            if ( node_net.Float != FloatValue.Low && node_net.ConstantValue == DriveValue.Digi0 || node_net.Float != FloatValue.High && node_net.ConstantValue == DriveValue.Digi1 )
                                            // The net sits at the buffered/pulledup/resisted logic level
                                            {
                                                driveFlowRaisedNode = true;
                                                drivenState = ( node.RelevantNet.ConstantValue == DriveValue.Digi1 ? CTNetDrive.High : CTNetDrive.Low );
                                            }
                                        }
                                        if ( netInfo.DefaultDriver != null )
                                        {
                                            // A normal output switches off the default driver when
                                            // ComCtrlLogicCheck allows it. A pulled Passive node
                                            // instead makes sure the driver is enabled.
                                            if ( !driveFlowRaisedNode && m_core.ComCtrlLogicCheck( netInfo.DefaultDriver, mode, testNo ) )
                                            {
                                                m_core.SetPinEnable( netInfo.DefaultDriver, false, mode ); // set the enable off, if a state is being driven by a pin
                                            }
                                            else if ( driveFlowRaisedNode ) // we have to make sure it's enabled because the driveflow asked us to
                                            {
                                                m_core.SetPinEnable( netInfo.DefaultDriver, true, mode );
                                            }
                                        }
                                        netInfo.Driven[loops] = drivenState;
                                        // Only non-passive outputs mark the net as logic-owned for
                                        // this test.
                                        if ( state != TTPinVal.Passive )
                                        {
                                            netInfo.LogicOutputting[testNo] = true;
                                        }
                                    }
                                }
                                // If the constraint held, every other tristate pin on the target
                                // net is switched off, apart from common-control ones. The net
                                // output is set by loop parity and the chosen pin enabled before
                                // the constraints are removed.
                                if ( nonDriversAreCoincidental && outNetInfo != null )
                                {
                                    foreach ( IActivePin pin in outNetInfo.ActivePins )
                                    {
                                        if ( pin.IsTristateOutputPin )
                                        {
                                            RTPin rtPin = pin as RTPin;

                                            if ( rtPin != null && rtPin.ScanCellC.IsCommonControl )
                                                continue; // we can't drive this pins enables - ignore it!

                                            if ( nonConstantpinsTodriveFrom[outNet] != pin )
                                                m_core.SetPinEnable( pin, false, mode );
                                        }
                                    }
                                    m_core.SetNetOutput( outNet, loops % 2 > 0 ? DriveValue.Digi1 : DriveValue.Digi0, mode );
                                    m_core.SetPinEnable( nonConstantpinsTodriveFrom[outNet], true, mode );
                                    removeConstraints( block, currConstraints );
                                }
                                else
                                {
                                    removeConstraints( block, currConstraints );
                                    if ( outNet != null && !triedButCantDrive.Contains( outNet ) )
                                        triedButCantDrive.Add( outNet );
                                }
                                // Queued nodes are handled only after the target net's pins have
                                // been set.
                                FixupLogicMultiDriveNegLegNets( negativeLegNets, block, mode );
                            }
                            else
                            {
                                removeConstraints( block, currConstraints );
                                if ( outNet != null && !triedButCantDrive.Contains( outNet ) )
                                    triedButCantDrive.Add( outNet );
                            }
                        }
                        // One pattern is run per loop, after every independent block has been set,
                        // with buffer nets set low.
                        RunLogicTestPattern(ref testNo, true, mode);
                    }
                }
            }
        }

        /// <summary>
        /// For each queued node, checks whether any active RTPin on the net has an enabled,
        /// output-capable grouped pin. If none does, the first active pin that is output-capable
        /// and output-ready drives the block's level: High gives Digi1, anything else Digi0. If no
        /// such pin exists the node is left undriven.
        /// </summary>
        private void FixupLogicMultiDriveNegLegNets(List<RTLogicBlockNode> awkwardNodes, RTLogicBlock bk, CTMode mode)
        {
            foreach ( var node in awkwardNodes )
            {
                CTNetInfo netInfo = node.RelevantNet.ConnTest[mode];

                bool noDrivers = true;
                foreach ( IActivePin pin in node.RelevantNet.ConnTest[mode].ActivePins )
                {
                    RTPin rtPin = pin as RTPin;
                    if ( rtPin != null && rtPin.GroupedPin != null && rtPin.GroupedPin.IsOutputCapable && rtPin.GroupedPin.IsEnabled )
                        noDrivers = false; // driven elsewhere in logic with a 0 drive
                }

                if ( noDrivers )
                {
                    IActivePin pinForDriving = null;
                    foreach ( IActivePin aPin in netInfo.ActivePins )
                    {
                        if ( aPin.IsOutputCapable && aPin.IsOutputReady )
                        {
                            pinForDriving = aPin;
                            break;
                        }
                    }
                    if ( pinForDriving != null )
                    {
                        DriveValue value = bk.CurrentNodeStates[node.NodeIndex] == TTPinVal.High ? DriveValue.Digi1 : DriveValue.Digi0;
                        m_core.SetNetOutput( node.RelevantNet, value, mode );
                        m_core.SetPinEnable( pinForDriving, true, mode );
                    }
                }
            }
        }
    }
}
