/*
 * Works out connection-test coverage for one logic block and attaches it both to pins and to a
 * shared cover group. AnalyseLogicBlock first skips any block that touches a read/write-capable
 * JTAG device outside the profile. It then takes the block's drive states and, for each relevant
 * pin and node, uses forced-value fault simulation and drivability and readability checks to
 * decide which of Shorts, StuckHigh, StuckLow and Opens are shown. Net-level cover is gathered in
 * a multi-value dictionary and applied to pins in one pass, while supernets earning opens cover
 * are collected in a set and handled after the node loop. Unused nets left without Shorts cover
 * are finally marked Untestable.
 */
using ConnectionTest;
using System.Collections.Generic;
using MELMELIA.TestCoverage.AccessLayer;
using MELMELIA.Common;
using MELMELIA.Models;
using MELMELIA.TestCoverage.Extensions;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.NetClasses;
using MELMELIA.Collections;
using MELMELIA.TestCoverage.Interfaces;
using System.Threading;
using System.Linq;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// Maps a logic block, node and forced value to a TestCoverLogicBlock; it is passed through to
    /// the base constructor, so analysers given the same instance see the same dictionary.
    /// </summary>
    internal class FaultyLogicCache
    {
        public Dictionary<(NCLogicBlock, ILogicBlockNode, TTPinVal), TestCoverLogicBlock> FaultyLogicWithForcedNodes { get; } = 
            new Dictionary<(NCLogicBlock, ILogicBlockNode, TTPinVal), TestCoverLogicBlock>();
    }

    internal class ConnTestLogicBlockTestCoverageAnalyser : LogicBlockTestCoverageAnalyser
    {
        /// <summary>
        /// Receives the providers created here, and its Source.ProfileName scopes the JTAG-device
        /// check and is passed to the base constructor.
        /// </summary>
        protected readonly IConnectionTestCoverGroup m_coverGroup;

        /// <summary>
        /// The profile name is read from coverGroup.Source before the body runs, so coverGroup and
        /// its Source must be non-null.
        /// </summary>
        public ConnTestLogicBlockTestCoverageAnalyser(NCLogicBlock lb, IQueryJtagProfile queryProfile, IConnectionTestCoverGroup coverGroup, FaultyLogicCache faultyLogicCache, NetOpensCoverageFinder opensCoverageFinder, DirectAccessFinder directAccessFinder, AlwaysDrivenJtagOrExternalCache alwaysDrivenByJtagOrExternalCache)
            : base(lb, queryProfile, coverGroup.Source.ProfileName, faultyLogicCache, opensCoverageFinder, directAccessFinder, alwaysDrivenByJtagOrExternalCache)
        {
            m_coverGroup = coverGroup;
        }

        public override void AnalyseLogicBlock()
        {
            AnalyseLogicBlock(CancellationToken.None);
        }

        public override void AnalyseLogicBlock(CancellationToken token)
        {
            // The block is left entirely untouched, MarkUntestablePins included, when any
            // non-power/ground node net reaches a read- or write-capable JTAG pin whose device is
            // not in this profile.
            if(m_logicBlock.Nodes.Any(n=>!n.LogicBlockRelevantNet.IsPowerGround 
                                            && n.LogicBlockRelevantNet.AllConnectedPins.Any(p=>p.IsReadOrWriteCapableJtagPin() && !m_queryProfile.IsJtagDeviceInProfile(p.Component, m_coverGroup.Source.ProfileName))))
            {
                return;
            }

            // Core analysis must run first because MarkUntestablePins tests whether pins have
            // already received Shorts cover.
            AnalyseLogicBlockCore(token);
            MarkUntestablePins();
        }

        private void AnalyseLogicBlockCore(CancellationToken token) 
        {
            // Drive states are materialised once because the helpers below enumerate them
            // repeatedly.
            var driveStates = m_logicBlock.GetConnectionTestDriveStatesWithMinimumDriverCounts().ToList();

            // With no drive states nothing is covered here, but MarkUntestablePins still runs
            // afterwards.
            if (driveStates.Count == 0)
            {
                return;
            }

            // Collects the supernets whose JTAG and external pins get opens cover later; the set
            // keeps a supernet from being handled twice when several checks select it.
            var opensAppliedSupernets = new HashSet<NCNetBase>();

            // May be null, in which case the non-logic shorts check answers false for every node.
            var driveStateForNonLogicPart = GetDriveStateForNonLogicPart(driveStates);

            foreach (var pin in m_logicBlock.AllBottomBlockPins)
            {
                // The opens fault check comes last in the condition, so its provider is only added
                // for pins on non-power/ground, predictable nets.
                if (!pin.LogicBlockRelevantNet.Category.IsPowerGround() 
                                            && !pin.LogicBlockRelevantNet.IsUnpredictableAndShouldNotBeDriven() 
                                                                                    && ApplyOpensCoverToLogicPinBasedOnDetectionOfFaultValues(m_logicBlock, pin, driveStates))
                {
                    // The pin's supernet is only recorded if some node of the block sits on that
                    // same supernet.
                    var n = m_logicBlock.Nodes.FirstOrDefault(node=>node.LogicBlockRelevantNet.SuperNet == pin.LogicBlockRelevantNet.SuperNet);
                    if(n != null)
                    {
                        opensAppliedSupernets.Add(n.LogicBlockRelevantNet.SuperNet);
                    }
                }
            }

            // Gathers one provider per covered node net; they are applied to pins together after
            // the loop.
            var ldPinSetter = new MultiValueDictionary<NCNetBase, ITestCoverProvider>();

            foreach (var node in m_logicBlock.Nodes)
            {
                token.ThrowIfCancellationRequested();
                if (!node.LogicBlockRelevantNet.Category.IsPowerGround() && !node.LogicBlockRelevantNet.IsUnpredictableAndShouldNotBeDriven())
                {
                    // Cover is built up in stages: each Shorts test is skipped once an earlier one
                    // has granted Shorts, while the fault-simulation step always runs because it
                    // can add StuckHigh and StuckLow.
                    var cover = NcTestCoverage.None;

                    if (HasShortsCoverBasedOnReadabilityInNonLogicPart(node, driveStateForNonLogicPart))
                    {
                        cover |= NcTestCoverage.Shorts;
                    }

                    if (!cover.HasCover(NcTestCoverage.Shorts) && HasShortsCoverBasedOnValuesToDrive(m_logicBlock, node, driveStates))
                    {
                        cover |= NcTestCoverage.Shorts;
                    }

                    // Example: if forcing the node to 1 is detected but forcing it to 0 is not,
                    // this step adds StuckHigh only.
                    cover |= GetShortsAndStucksCoverToNodeNetBasedOnFaultValues(m_logicBlock, node, driveStates);

                    // The drive-while-readable pass is only consulted while HasCover does not
                    // report StuckHigh | StuckLow on the cover so far; it returns that cover plus
                    // whatever it adds.
                    if (!cover.HasCover(NcTestCoverage.StuckHigh | NcTestCoverage.StuckLow))
                    {
                        cover |= GetCoverBasedOnValuesToDriveWhileReadable(m_logicBlock, node, driveStates, cover);
                    }

                    if (!cover.HasCover(NcTestCoverage.Shorts) && HasShortsCoverBasedOnReadabilityWhilstNotDriven(m_logicBlock, node, driveStates))
                    {
                        cover |= NcTestCoverage.Shorts;
                    }

                    if (ShouldAddOpensToJtagAndExternalPins(m_logicBlock, node, driveStates))
                    {
                        opensAppliedSupernets.Add(node.LogicBlockRelevantNet.SuperNet);
                    }

                    // Pull opens are only tried on nets that have a float value and whose supernet
                    // has exactly one pull.
                    if (node.LogicBlockRelevantNet.FloatValue != FloatValue.None
                                && node.LogicBlockRelevantNet.SuperNet.PullCount == 1)
                    {
                        // ToList forces the lazy iterator, and that is where pin coverage is
                        // attached.
                        var opensCover = ApplyOpensCoverToPullsBasedOnFaultDetection(m_logicBlock, node).ToList();
                        if (opensCover.Count > 0)
                        {
                            opensAppliedSupernets.Add(node.LogicBlockRelevantNet.SuperNet);
                        }
                        m_coverGroup.AddCoverProviders(opensCover);
                    }

                    if (cover != NcTestCoverage.None)
                    {
                        ldPinSetter.Add(node.LogicBlockRelevantNet, GetProvider(node.LogicBlockRelevantNet.Name, cover));
                    }
                }
            }

            // Every node in an exercised observable control relationship, whether controlling or
            // controlled, also earns opens on its supernet.
            foreach (var node in NodesFromExercisedObservableControlRelationships())
            {
                opensAppliedSupernets.Add(node.LogicBlockRelevantNet.SuperNet);
            }

            // Net cover is pushed to pins before the opens steps, and cancellation is checked
            // again before those steps run.
            m_logicBlock.UnderlyingBlock.ApplyNetCoverToPins(ldPinSetter, m_coverGroup);
            token.ThrowIfCancellationRequested();

            // Runs only after both loops so the supernet set is complete.
            ApplyOpensCoverToJtagAndExternalPinsOnNets(opensAppliedSupernets);
            PropagateOpensCoverToSupernetConnectors(token);
        }

        /// <summary>
        /// A pin on an Unused net without Shorts cover loses all its coverage and gets a single
        /// Untestable provider named after the pin.
        /// </summary>
        private void MarkUntestablePins()
        {
            foreach(var pin in m_logicBlock.AllBottomBlockPins)
            {
                if(pin.LogicBlockRelevantNet.Category==NetCategory.Unused && !pin.TestCoverage.HasCover(NcTestCoverage.Shorts))
                {
                    pin.ClearTestCoverage();
                    AddCoverProvider(pin, pin.DisplayName, NcTestCoverage.Untestable);
                }
            }
        }

        /// <summary>
        /// Among drive states in which every node has valid values and no node is both l-or-d and
        /// z, picks the one driving the fewest nodes, with ties going to the earliest. Example:
        /// states counting 2, 0, 0 yield the first state counting 0. Returns null when no state
        /// qualifies.
        /// </summary>
        private DriveState GetDriveStateForNonLogicPart(IEnumerable<DriveState> driveStates)
        {
            Dictionary<int, DriveState> validDriveStates = new Dictionary<int, DriveState>();

            foreach (var driveState in driveStates)
            {
                var driveInvalid = false;
                var drivenLogicCount = 0;

                foreach (var node in m_logicBlock.Nodes)
                {
                    var valid = m_logicBlock.GetPossibleNodeValues(driveState, node, out var l, out var d, out var z, false, null, false, false, null);
                    var l_or_d = l || d;
                    if (l_or_d && z || !valid)
                    {
                        driveInvalid = true;
                        break;
                    }

                    if (l_or_d)
                    {
                        drivenLogicCount++;
                    }
                }

                if (!driveInvalid && !validDriveStates.ContainsKey(drivenLogicCount))
                {
                    validDriveStates[drivenLogicCount] = driveState;
                }
            }

            // Keys are sorted ascending, so the first iteration returns the state with the
            // smallest count.
            foreach (var key in validDriveStates.Keys.OrderBy(k => k))
            {
                return validDriveStates[key];
            }

            return null;
        }

        private bool ApplyOpensCoverToLogicPinBasedOnDetectionOfFaultValues(TestCoverLogicBlock lb, NCPin pin, IEnumerable<DriveState> driveStates)
        {
            // Opens is granted only if forcing the pin to 1 and forcing it to 0 are both detected;
            // a missed 1 skips the 0 test entirely.
            var faultyLogic = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.TTV_1);
            if (!lb.FaultWillBeDetected(faultyLogic, driveStates))
            {
                return false;
            }

            faultyLogic = GenerateFaultyLogicWithForcedPin(pin, TTPinVal.TTV_0);
            if (!lb.FaultWillBeDetected(faultyLogic, driveStates))
            {
                return false;
            }

            // The provider is named after the pin's component, not the pin.
            AddCoverProvider(pin, pin.Component.DisplayName, NcTestCoverage.Opens);

            return true;
        }

        /// <summary>
        /// True only when the chosen state drives the net neither outside logic nor as l or d, yet
        /// the node can still be read through another active output node.
        /// </summary>
        private bool HasShortsCoverBasedOnReadabilityInNonLogicPart(ILogicBlockNode node, DriveState driveStateForNonLogicPart)
        {
            if (driveStateForNonLogicPart == null)
            {
                return false;
            }

            if (node.LogicBlockRelevantNet.IsPowerGround)
            {
                return false;
            }

            if (driveStateForNonLogicPart.NetIsDrivenButNotThroughLogic(node.LogicBlockRelevantNet))
            {
                return false;
            }

            if (node.LogicBlockRelevantNet.IsUnpredictableAndShouldNotBeDriven())
            {
                return false;
            }

            var valid = m_logicBlock.GetPossibleNodeValues(driveStateForNonLogicPart, node, out var l, out var d, out var z, true, null, false, false, null);
            if (!valid || l || d)
            {
                return false;
            }

            foreach (var otherNode in m_logicBlock.UnderlyingBlock.ActiveOutputNodes)
            {
                // The node itself is excluded from the candidate readers.
                if (node != otherNode && m_logicBlock.NodeCanBeReadThroughNode(driveStateForNonLogicPart, node, otherNode, out _, false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Shorts needs the drive states, taken together, to drive the node to both an expected 1
        /// and an expected 0.
        /// </summary>
        private bool HasShortsCoverBasedOnValuesToDrive(TestCoverLogicBlock lb, ILogicBlockNode node, IEnumerable<DriveState> driveStates)
        {
            if (!lb.NodeIsDrivenToValue(driveStates, node, TTPinVal.TTV_EXPECTVAL_1))
            {
                return false;
            }
            if (!lb.NodeIsDrivenToValue(driveStates, node, TTPinVal.TTV_EXPECTVAL_0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each forced value is simulated separately; StuckHigh and StuckLow follow from which
        /// fault is detected, and Shorts needs both.
        /// </summary>
        private NcTestCoverage GetShortsAndStucksCoverToNodeNetBasedOnFaultValues(TestCoverLogicBlock lb, ILogicBlockNode node, IEnumerable<DriveState> driveStates)
        {
            var faultyLogic = GenerateFaultyLogicWithForcedNode(node, TTPinVal.TTV_1);
            var faultsAreDetectedValidOne = lb.FaultWillBeDetected(faultyLogic, driveStates);

            faultyLogic = GenerateFaultyLogicWithForcedNode(node, TTPinVal.TTV_0);
            var faultsAreDetectedValidZero = lb.FaultWillBeDetected(faultyLogic, driveStates);

            var cover = NcTestCoverage.None;
            if (faultsAreDetectedValidOne)
            {
                cover |= NcTestCoverage.StuckHigh;
            }
            if (faultsAreDetectedValidZero)
            {
                cover |= NcTestCoverage.StuckLow;
            }
            if (faultsAreDetectedValidZero && faultsAreDetectedValidOne)
            {
                cover |= NcTestCoverage.Shorts;
            }

            return cover;
        }

        /// <summary>
        /// Returns currentCover unchanged for unreadable nets.
        /// </summary>
        private static NcTestCoverage GetCoverBasedOnValuesToDriveWhileReadable(TestCoverLogicBlock lb, ILogicBlockNode node, IEnumerable<DriveState> driveStates, NcTestCoverage currentCover)
        {
            var cover = currentCover;

            if (!lb.IsNetReadable(node.LogicBlockRelevantNet))
            {
                return currentCover;
            }

            foreach (var driveState in driveStates)
            {
                var valid = lb.GetPossibleNodeValues(driveState, node, out var l, out var d, out var z, false, null, false, false, null);
                // These checks run even when the values are not valid: a net driven to 1 while d
                // is false adds StuckLow, and a net driven to 0 while l is false adds StuckHigh.
                if (!d && driveState.NetIsDrivenToValue(node.LogicBlockRelevantNet, true))
                {
                    cover |= NcTestCoverage.StuckLow;
                }
                if (!l && driveState.NetIsDrivenToValue(node.LogicBlockRelevantNet, false))
                {
                    cover |= NcTestCoverage.StuckHigh;
                }
                // For valid values, z blocks a stuck cover only when the float value doesn't
                // match: with d false, StuckLow needs z false or a float value of One; with l
                // false, StuckHigh needs z false or Zero.
                if (valid)
                {
                    if (!d)
                    {
                        if (!z || node.LogicBlockRelevantNet.FloatValue == FloatValue.One)
                        {
                            cover |= NcTestCoverage.StuckLow;
                        }
                    }
                    if (!l)
                    {
                        if (!z || node.LogicBlockRelevantNet.FloatValue == FloatValue.Zero)
                        {
                            cover |= NcTestCoverage.StuckHigh;
                        }
                    }
                }

                // Stops scanning once HasCover reports the stuck pair.
                if (cover.HasCover(NcTestCoverage.StuckHigh | NcTestCoverage.StuckLow))
                {
                    break;
                }
            }

            return cover;
        }

        /// <summary>
        /// True when the net is readable and some drive state gives valid values with neither l nor
        /// d.
        /// </summary>
        private static bool HasShortsCoverBasedOnReadabilityWhilstNotDriven(TestCoverLogicBlock lb, ILogicBlockNode node, IEnumerable<DriveState> driveStates)
        {
            if (!lb.IsNetReadable(node.LogicBlockRelevantNet))
            {
                return false;
            }

            foreach (var driveState in driveStates)
            {
                var valid = lb.GetPossibleNodeValues(driveState, node, out var l, out var d, out var z, true, null, false, false, null);
                if (valid && !l && !d)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requires a net readable and writeable from different pins, plus some drive state whose
        /// definite output, reading the node through itself, is TTV_EXPECTVAL_Z.
        /// </summary>
        private bool ShouldAddOpensToJtagAndExternalPins(TestCoverLogicBlock lb, ILogicBlockNode node, IEnumerable<DriveState> driveStates)
        {
            var profile = m_coverGroup.Source.ProfileName;

            if (!node.LogicBlockRelevantNet.IsReadableAndWriteableFromDifferentPins())
            {
                return false;
            }

            foreach (var driveState in driveStates)
            {
                if (lb.GetDefiniteOutputValue(driveState, node, node, true, null, false) == TTPinVal.TTV_EXPECTVAL_Z)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Union removes a node that appears as both controlling and controlled.
        /// </summary>
        private IEnumerable<ILogicBlockNode> NodesFromExercisedObservableControlRelationships()
        {
            return m_logicBlock.ExcercisedObservableControlRelationships.Select(c => c.ControlledNode)
                .Union(m_logicBlock.ExcercisedObservableControlRelationships.Select(c => c.ControllingNode));
        }
        /// <summary>
        /// Links provider and pin in both directions and registers the provider with the cover
        /// group.
        /// </summary>
        private void AddCoverProvider(NCPin pin, string name, NcTestCoverage cover)
        {
            var b = GetProvider(name, cover);
            b.AddPin(pin);
            pin.AddTestCoverage(b);

            m_coverGroup.AddCoverProvider(b);
        }

        private static BusTestCoverProvider GetProvider(string name, NcTestCoverage cover)
        {
            return new BusTestCoverProvider(name, "", cover);
        }

        /// <summary>
        /// Nets for which the finder returns null produce no provider.
        /// </summary>
        private void ApplyOpensCoverToJtagAndExternalPinsOnNets(IEnumerable<NCNetBase> nets)
        {
            foreach (var net in nets)
            {
                var provider = m_netOpensCoverageFinder.ApplyOpensCoverToNetTestPins(net, m_profile);
                if (provider != null)
                {
                    m_coverGroup.AddCoverProvider(provider);
                }
            }
        }

        /// <summary>
        /// Each distinct supernet of the block's nodes goes to the connector finder only when its
        /// LogicBlockRelevantNet.SuperNet is an NCSuperNet and its category is NotPredefined.
        /// </summary>
        private void PropagateOpensCoverToSupernetConnectors(CancellationToken token)
        {
            foreach (var n in m_logicBlock.Nodes.Select(n => n.LogicBlockRelevantNet.SuperNet).Distinct())
            {
                if (n.LogicBlockRelevantNet.SuperNet is NCSuperNet supernet && n.LogicBlockRelevantNet.Category == NetCategory.NotPredefined)
                {
                    m_coverGroup.AddCoverProviders(m_netOpensCoverageFinder.CalculateConnTestOpensCoverageFromConnectors(supernet, m_coverGroup, token));
                }
            }
        }

        /// <summary>
        /// Lazy iterator that yields at most one Opens provider. It takes the first exercised
        /// relationship that IsExercisedControlObservable rejects for this node and attaches the
        /// provider to the first pin of the first pull connector lying on the node's supernet.
        /// First throws if there is no pull connector or no such pin.
        /// </summary>
        private static IEnumerable<ITestCoverProvider> ApplyOpensCoverToPullsBasedOnFaultDetection(TestCoverLogicBlock lb, ILogicBlockNode node)
        {
            foreach(var r in lb.ExcercisedObservableControlRelationships)
            {
                if(!lb.IsExercisedControlObservable(r.DriveStateA, r.DriveStateB, r.ControllingNode, r.ControlledNode, out _, node))
                {
                    var provider = new BusTestCoverProvider(node.LogicBlockRelevantNet.DisplayName, "", NcTestCoverage.Opens);
                    var pin = node.LogicBlockRelevantNet.SuperNet.PullConnectors.First().Pins.First(p => p.LogicBlockRelevantNet.SuperNet == node.LogicBlockRelevantNet.SuperNet);
                    pin.AddTestCoverage(provider);
                    provider.AddPin(pin);

                    yield return provider;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Immutable record of two drive states, a controlling node and a controlled node, with
    /// SameSense stored as given.
    /// </summary>
    internal class ControlRelationship
    {
        public readonly DriveState DriveStateA;
        public readonly DriveState DriveStateB;
        public readonly ILogicBlockNode ControllingNode;
        public readonly ILogicBlockNode ControlledNode;
        public readonly bool SameSense;

        public ControlRelationship(DriveState driveStateA, DriveState driveStateB, ILogicBlockNode controllingNode, ILogicBlockNode controlledNode, bool sameSense)
        {
            DriveStateA = driveStateA;
            DriveStateB = driveStateB;
            ControllingNode = controllingNode;
            ControlledNode = controlledNode;
            SameSense = sameSense;
        }

        public override string ToString()
        {
            // The controlling node shows its net's Name, while the controlled node shows its net's
            // DisplayName.
            return ControllingNode.DisplayName + " (" + ControllingNode.LogicBlockRelevantNet.Name + "), "
                + ControlledNode.DisplayName + " (" + ControlledNode.LogicBlockRelevantNet.DisplayName + "), "
                + $"SameSense: {SameSense}";
        }
    }
}
