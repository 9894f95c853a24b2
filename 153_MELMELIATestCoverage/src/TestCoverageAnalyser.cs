using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;
using MELMELIA.TestCoverage.Extensions;

namespace MELMELIA.TestCoverage
{
    [Lifetime(Lifetime.LifetimeScope)]
    public class TestCoverageAnalyser : ITestCoverageAnalyser
    {
        /// <summary>
        /// Factory delegate; it has no profile query parameter, so that argument comes from
        /// somewhere other than the caller.
        /// </summary>
        public delegate ITestCoverageAnalyser Factory(NCCircuit cct, List<IConnectionTestCoverGroup> coverGroups, TestCoverageAnalysisParams testCoverageAnalysisParams);

        private readonly NCCircuit m_circuit;
        private readonly List<IConnectionTestCoverGroup> m_connectionTestGroups;
        private readonly IQueryJtagProfile m_queryProfile;
        private readonly NonLogicXJEasePropagator m_propagateXJEase;
        private readonly TestCoverageAnalysisParams m_params;
        private readonly NetAndLogicAnalyserFactory m_factory;

        public TestCoverageAnalyser(NCCircuit cct, IQueryJtagProfile profileJtagDevices, List<IConnectionTestCoverGroup> coverGroups, TestCoverageAnalysisParams testCoverageAnalysisParams)
        {
            m_circuit = cct;
            m_connectionTestGroups = coverGroups;
            m_queryProfile = profileJtagDevices;
            m_params = testCoverageAnalysisParams;
            m_factory = new NetAndLogicAnalyserFactory(m_queryProfile, m_params);

            // A single propagator is shared by every net analysed during this analyser's lifetime.
            m_propagateXJEase = m_factory.GetNetXJEasePropagator();
        }
        public void AnalyseTestCoverage()
        {
            // A full run with no cancellation and no progress reporting.
            AnalyseTestCoverage(CancellationToken.None, null, true);
        }

        public void AnalyseTestCoverage(CancellationToken token, IProgress<string> progress, bool totalLogicRecalculationNeeded)
        {
            try
            {
                //If the total analysis is skipped make sure that all linked logic blocks flagged for recalc
                if (!totalLogicRecalculationNeeded)
                {
                    foreach(var logicBlock in m_circuit.LogicBlocks.Where(b=>b.BlockComplete))
                    {
                        logicBlock.NotifyOtherConnectedBlocksToRecalculate();
                    }
                }
                
                // Providers and flags are cleared before the factory reset and before any net is
                // analysed, so every pass starts from cleared coverage.
                InitialiseGroupsAndProvidersForAnalysis(totalLogicRecalculationNeeded);

                m_factory.Reset();
                AnalyseAllNonLogicNets(progress, token);
                PropagateXJEaseForLogic(progress, token, totalLogicRecalculationNeeded);
                AnalyseLogicConnectionTest(progress, token, totalLogicRecalculationNeeded);

                //reset our flag
                foreach (var logicBlock in m_circuit.LogicBlocks.Where(b=>b.BlockComplete))
                {
                    // Flags are cleared only when every pass has finished; a cancelled run leaves
                    // them set for the next call.
                    logicBlock.TestCoverageRecalculationNeeded = false;
                }
            }
            catch (OperationCanceledException)
            {
                // On cancellation the partly applied coverage is cleared again, and the Dot Six
                // enabled state is not touched.
                InitialiseGroupsAndProvidersForAnalysis(totalLogicRecalculationNeeded);
                return;
            }
            
            // This runs after all coverage has been applied so it can override the Dot Six
            // sub-group state.
            SetDotSixEnabledState();
        }

        private void AnalyseAllNonLogicNets(IProgress<string> progress, CancellationToken token)
        {
            var netProgress = 1;
            // AllNets is enumerated twice, once to count and once to loop; the progress numbers
            // start at 1.
            var totalNumberOfNets = m_circuit.AllNets.Count();
            foreach (NCNetBase net in m_circuit.AllNets)
            {
                token.ThrowIfCancellationRequested();
                progress?.Report(string.Format("Analysing net {0} ({1} of {2})", net.Name, netProgress, totalNumberOfNets));
                AnalyseNet(net, token);
                ++netProgress;
            }

            // Coupled nets are classified only after every ordinary net has been analysed.
            AnalyseCoupledNets();
        }

        private void PropagateXJEaseForLogic(IProgress<string> progress, CancellationToken token, bool totalLogicRecalculationNeeded)
        {
            //! Profile will be null for the common link test
            //We analyse the common link test separately because the dot6 and Xjease query links should not be analysed together
            //This is because it is possible to have the pinned expected by the dot6 as writeable and readable
            //And then also have some other net in a jtag device as writeable and readable
            //which will result in the dot6 net being incorrectly marked as functional coverage
            //so we can analyse both net types without having to reset all of the groups calling logic analysis in both contexts
            foreach(var profile in m_queryProfile.AllProfiles.Append(null))
            {
                token.ThrowIfCancellationRequested();
                //This function could throw a TestCoverageAnalysisException
                var toReport = GetLogicProgressStringPattern(profile);
                TryCatchLogicAnalysis(
                    progress, 
                    token,
                    toReport,
                    block =>
                    {
                        //Only reanalyse blocks that were not previously complete or blocks that are flagged because they are touching a change
                        if (totalLogicRecalculationNeeded || block.TestCoverageRecalculationNeeded)
                        {
                            var xJEaseLogicAnalyser = m_factory.GetXJEaseLogicAnalyser(block, profile);
                            xJEaseLogicAnalyser.AnalyseLogicBlock();
                        }
                    }
                );
            }
        }

        private void AnalyseLogicConnectionTest(IProgress<string> progress, CancellationToken token, bool totalLogicRecalculationNeeded)
        {
            foreach (var group in m_connectionTestGroups)
            {
                // Max coverage groups use the default config values, not the user's settings.
                var isMaxCoverage = group.Source.Type == CoverageSourceType.CommonLinkMax;

                // As with Dot6, if the analyser cannot be enabled we can skip it
                if (!m_params.EnableLogicTesting(isMaxCoverage))
                {
                    continue;
                }

                var toReport = GetLogicProgressStringPattern(group.Source.ProfileName);
                //This function could throw a TestCoverageAnalysisException

                TryCatchLogicAnalysis(
                    progress,
                    token,
                    toReport,
                    block =>
                    {
                        // A block with no JTAG pins is analysed only when ICT-access-only logic
                        // testing is on.
                        if (!block.HasJtagPins() && ! m_params.EnableIctAccessOnlyLogicTesting(isMaxCoverage))
                        {
                            //No jtag pins can be in an access only context if there are no jtag
                            //pins or we are ict access only
                            return;
                        }

                        //Only reanalyse blocks that were not previously complete or blocks that are flagged because they are touching a change
                        if (totalLogicRecalculationNeeded || block.TestCoverageRecalculationNeeded)
                        {
                            var logicAnalyser = m_factory.GetConntestLogicAnalyser(block, group);
                            logicAnalyser.AnalyseLogicBlock();
                        }
                    }
                ); 
            }
        }

        /// <summary>
        /// The result is a format pattern with {0} for the position and {1} for the total; a null
        /// profile adds no suffix.
        /// </summary>
        private string GetLogicProgressStringPattern(string profile)
        {
            var profileString = GetProfileReportString(profile);
            return "Analysing logic block ({0} of {1})" + profileString;
        }

        private string GetProfileReportString(string profile)
        {
            if (profile == null)
            {
                return "";
            }

            return " in profile: " + profile;
        }
        /// <summary>
        /// Runs the action over every complete block and reports progress as "n of total".
        /// Cancellation throws an OperationCanceledException for the caller to clear coverage, and an
        /// ArgumentException is wrapped in a TestCoverageAnalysisException.
        /// </summary>
        private void TryCatchLogicAnalysis(IProgress<string> progress,
            CancellationToken token,
            string toReport,
            Action<NCLogicBlock> action)
        {
            try
            {
                //Only logic blocks that have complete drivers and readers get assigned to groups, 
                //so no equivalent functionality to XJEase to remove any incomplete blocks
                var completeBlocks = m_circuit.LogicBlocks.Where(b => b.BlockComplete).ToList();

                for (var index = 0; index < completeBlocks.Count; index++)
                {
                    var block = completeBlocks[index];
                    // The caller clears coverage using its own recalculation setting.
                    token.ThrowIfCancellationRequested();

                    progress?.Report(string.Format(toReport, index + 1, completeBlocks.Count));
                    action(block);
                }
            }
            catch (TestCoverageAnalysisException)
            {
                throw;
            }
            catch (ArgumentException e)
            {
                throw new TestCoverageAnalysisException(e.Message);
            }
        }

        private void SetDotSixEnabledState()
        {
            // The group with SourceID "MAX" is left out, and the rest use the non-max Dot Six
            // setting.
            foreach (var group in m_connectionTestGroups.Where(g=>g.Source.SourceID!="MAX"))
            {
                //a special sub-group in our connection test sources for dot6 result,
                //we should not do testing for functionality for this group
                group.SetSubGroupEnabledState(CoverageSourceType.DotSix, m_params.EnableDot6(false));
            }
        }

        private void AnalyseNet(NCNetBase net, CancellationToken token)
        {
            // DftClassified is set at the end, so any net already done is skipped until the flags
            // are cleared.
            if (net.DftClassified)
            {
                //Skip analysing if net already done
                return;
            }

            // Both providers are made for every net, but only the one matching the category is
            // attached to pins.
            var cover = new BusTestCoverProvider("Power/Ground net", "");

            var bus = new BusTestCoverProvider("TAP net", "");
            switch (net.Category)
            {
                case NetCategory.Power:
                case NetCategory.Ground:
                case NetCategory.Pull:
                    cover.Cover = NcTestCoverage.Net;
                    foreach(var pin in net.GetConnectedPins())
                    {
                        pin.AddTestCoverage(cover);
                    }
                    break;
                case NetCategory.Tap:
                    bus.Cover = NcTestCoverage.Btap;
                    foreach (var pin in net.GetConnectedPins())
                    {
                        pin.AddTestCoverage(bus);
                    }
                    break;
                default:
                    AnalyseEligibleNet(net, token);
                    break;
            }
            // Marked as classified even when AnalyseEligibleNet returns early because the net has
            // logic blocks.
            net.DftClassified = true;
        }

        private void AnalyseEligibleNet(NCNetBase net, CancellationToken token)
        {
            // Nets with logic blocks are left to the logic passes that follow.
            if (net.LogicBlockCount > 0)
            {
                return;
            }

            var connectedPins = 0;
            NCPin lastPin = null;
            if (net.IsExternallyAccessible || net.Accessibility!=NetAccessibility.NoAccess)
            {
                ClassifyEligibleNetForAllProfiles(net, token);
            }
            //From original comment: deal with the odd case of a single boundary scan cell pin, that isn't externally accessible and has no test device methods
            else if(net.Accessibility == NetAccessibility.NoAccess)
            {
                foreach (var pin in net.GetConnectedPins())
                {
                    connectedPins++;
                    lastPin = pin;
                    //Do not clear the AC test coverage as this will mask the case where an XJlink has been used
                    if (pin.GroupedPin == null && !net.IsExternallyAccessible)
                    {
                        // Pins that belong to a group keep their coverage.
                        pin.ClearAllButFunctionalCoverage(noCoverClear => true);
                    }
                }
                // this should always be true, but just in case
                if(connectedPins == 1)
                {
                    // we don't know what min/max coverages are going to be at this point, so just assume
                    var groupNCCoverProvider = new BusTestCoverProvider("untestable pins", "", NcTestCoverage.Unjtagable);
                    lastPin.AddTestCoverage(groupNCCoverProvider);
                }
                
            }
        }

        private void ClassifyEligibleNetForAllProfiles(NCNetBase net, CancellationToken token)
        {
            // note that net classification might be set up in an effectively random order for the different profiles
            foreach (var conntestGroup in m_connectionTestGroups)
            {
                var analyser = m_factory.GetNetConntestAnalyser(conntestGroup);
                analyser.ClassifyJtagNet(net);
            }

            // Propagation for the net happens only after every connection test group has
            // classified it.
            m_propagateXJEase.PropagateXJEaseCoverage(net, token);
        }

        private void AnalyseCoupledNets()
        {
            // the Perl generates individual NCCoverageProviders for pins, we don't.
            foreach (var coupledNet in m_circuit.CoupledNets)
            {
                // behaviour from the Perl seems to be: net.Category controls classification for common link
                switch (coupledNet.Category)
                {
                    case NetCategory.Power:
                    case NetCategory.Ground:
                    case NetCategory.Tap:
                    case NetCategory.Pull:
                        // Power, ground, TAP and pull coupled nets are never classified as Dot
                        // Six.
                        continue;
                }

                if (coupledNet.Accessibility != NetAccessibility.NoAccess)
                {
                    foreach (var conntestGroup in m_connectionTestGroups)
                    {
                        var analyser = m_factory.GetNetConntestAnalyser(conntestGroup);
                        analyser.ClassifyJtagDotSixNet(coupledNet);
                    }
                }
            }
        }

        private void InitialiseGroupsAndProvidersForAnalysis(bool totalLogicRecalculationNeeded)
        {
            // Only exclude logic related pins from being cleared if the circuit has not been setup from scratch
            //Relying on the coverage being retained for logic in normal use
            //Complete/Incomplete is no longer sufficient info to know if a logic block is already complete and has already had coverage applied
            //This is due to net deletion having to mark the anded out ios incomplete until join blocks are fixed
            foreach (var group in m_connectionTestGroups)
                group.ClearCoverProviders(p =>  totalLogicRecalculationNeeded || p.LogicBlockRelevantNet.NeedsTestCoverageClearingForPartialRecalculation());

            m_circuit.ClearTestCoverageFlags(totalLogicRecalculationNeeded);
            // Functional tests are added back after clearing, so functional cover is present again
            // before analysis starts.
            m_circuit.AddFunctionalTests();
        }
    }
}
