/*
 * Builds faulty copies of a logic block in which chosen nodes are held at fixed values, for
 * subclasses that implement the analysis itself. The constructor wraps the block in a
 * TestCoverLogicBlock that shares the profile, direct access finder and always-driven cache with
 * the analyser. GenerateFaultyLogicWithForcedNode first checks the shared FaultyLogicCache.
 * Otherwise GenerateFaultyLogicWithForcedNetCore collects the pins to force, optionally adds power
 * and ground pins, and hands the dictionary to GenerateLogicWithForcedPins.
 */
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage
{
    internal abstract class LogicBlockTestCoverageAnalyser
    {
        // Common data
        protected readonly NetOpensCoverageFinder m_netOpensCoverageFinder;
        protected readonly TestCoverLogicBlock m_logicBlock;
        protected readonly IQueryJtagProfile m_queryProfile;
        protected readonly string m_profile;
        protected readonly DirectAccessFinder m_directAccessFinder;
        private readonly FaultyLogicCache m_faultyLogicCache;
        protected readonly AlwaysDrivenJtagOrExternalCache m_alwaysDrivenByJtagOrExternalCache;

        public abstract void AnalyseLogicBlock(CancellationToken token);

        public abstract void AnalyseLogicBlock();

        protected LogicBlockTestCoverageAnalyser(NCLogicBlock lb, IQueryJtagProfile queryProfile, string profile, FaultyLogicCache faultyLogicCache,
            NetOpensCoverageFinder netOpensCoverageFinder, DirectAccessFinder directAccessFinder,
            AlwaysDrivenJtagOrExternalCache alwaysDrivenByJtagOrExternalCache)
        {
            m_profile = profile;
            m_directAccessFinder = directAccessFinder;
            // The fallback cache must exist before the TestCoverLogicBlock below is built, because
            // that block takes it as an argument.
            m_alwaysDrivenByJtagOrExternalCache = alwaysDrivenByJtagOrExternalCache ?? new AlwaysDrivenJtagOrExternalCache(queryProfile);
            m_netOpensCoverageFinder = netOpensCoverageFinder;
            m_logicBlock = new TestCoverLogicBlock(lb, queryProfile, profile, m_directAccessFinder, m_alwaysDrivenByJtagOrExternalCache);
            m_faultyLogicCache = faultyLogicCache;
            m_queryProfile = queryProfile;
        }

        public static TestCoverLogicBlock GenerateLogicBlockWithOutputsOnNetDisabled(TestCoverLogicBlock originalBlock, ILogicBlockNode nodeToDisableOutputsOn)
        {
            // Forcing to Unknown without power/ground pins leaves input columns as they are and
            // sets the node's output columns to Unknown, so its outputs no longer drive a value.
            // The result is not cached.
            return GenerateFaultyLogicWithForcedNetCore(originalBlock, nodeToDisableOutputsOn, TTPinVal.Unknown, false);
        }

        protected static void AddPowerGroundToForcedPinsList(Dictionary<NCPin, TTPinVal> forcedPins, IEnumerable<NCPin> pins)
        {
            foreach (NCPin pin in pins)
            {
                // The forced value comes from the pin's net category: power pins become Logic1 and
                // ground pins Logic0. Because the indexer overwrites, a forced pin that sits on a
                // power or ground net takes the rail value.
                if (pin.LogicBlockRelevantNet.Category == NetCategory.Power)
                {
                    forcedPins[pin] = TTPinVal.Logic1;
                }

                if (pin.LogicBlockRelevantNet.Category == NetCategory.Ground)
                {
                    forcedPins[pin] = TTPinVal.Logic0;
                }
            }
        }

        protected TestCoverLogicBlock GenerateFaultyLogicWithForcedPin(NCPin pin, TTPinVal forcedValue)
        {
            return GenerateFaultyLogicWithForcedNode(pin, forcedValue);
        }

        protected TestCoverLogicBlock GenerateFaultyLogicWithForcedNode(ILogicBlockNode forcedNode, TTPinVal forcedValue)
        {
            (NCLogicBlock, ILogicBlockNode, TTPinVal) tuple = (m_logicBlock.UnderlyingBlock, forcedNode, forcedValue);
            // The key holds the underlying NCLogicBlock, so analysers that share one
            // FaultyLogicCache reuse each other's faulty blocks. On this path power/ground forcing
            // is always on, so the key does not need to record it.
            if (m_faultyLogicCache.FaultyLogicWithForcedNodes.TryGetValue(tuple, out TestCoverLogicBlock lb))
            {
                return lb;
            }

            lb = GenerateFaultyLogicWithForcedNetCore(m_logicBlock, forcedNode, forcedValue, true);

            m_faultyLogicCache.FaultyLogicWithForcedNodes[tuple] = lb;

            return lb;
        }

        protected bool IsNetReadable(NCNetBase net)
        {
            return m_logicBlock.IsNetReadable(net);
        }

        private static TestCoverLogicBlock GenerateFaultyLogicWithForcedNetCore(TestCoverLogicBlock lb, ILogicBlockNode forcedNode, TTPinVal forcedValue, bool acknowledgePowerGround)
        {
            Dictionary<NCPin, TTPinVal> forcedPins = new Dictionary<NCPin, TTPinVal>();

            // A net forces every pin connected to it, and a pin forces only itself. Any other node
            // type forces nothing here and only power/ground pins are added.
            if (forcedNode is NCNetBase net)
            {
                foreach (NCPin pin in net.AllConnectedPins)
                {
                    forcedPins.Add(pin, forcedValue);
                }
            }
            else if (forcedNode is NCPin pin)
            {
                forcedPins.Add(pin, forcedValue);
            }

            if (acknowledgePowerGround)
            {
                AddPowerGroundToForcedPinsList(forcedPins, lb.AllBottomBlockPins);
            }

            return lb.GenerateLogicWithForcedPins(forcedPins);
        }
    }
}
