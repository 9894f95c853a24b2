/*
 * Gathers circuit coverage statistics and lists the top-level logic blocks that are still
 * incomplete, returning both together.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage
{
    public class TestCoverageCollator
    {
        private readonly NCCircuit m_circuit;
        /// <summary>
        /// Created once per collator and passed to each calculator that CollateCoverageInfo builds.
        /// </summary>
        readonly NetAccessCollection m_netAccessCollection = new NetAccessCollection(new AccessHelper());
        public TestCoverageCollator(NCCircuit circuit)
        {
            m_circuit = circuit;
        }

        /// <summary>
        /// A new stats calculator is made on each call. A block is reported only when it is
        /// incomplete and not nested in any super block, so incomplete inner blocks of a joined
        /// block are left out.
        /// </summary>
        public (CircuitTestCoverage Coverage, List<NCLogicBlock> IncompleteBlocks) CollateCoverageInfo()
        {
            var calculator = new TestCoverageStatsCalculator(m_circuit, m_netAccessCollection);
            var coverCounts = calculator.CollectTestCoverageStats();
            var incompleteBlocks = new List<NCLogicBlock>();
            foreach (var block in m_circuit.LogicBlocks)
            {
                //check for nested logic blocks that don't appear to have been joined and are not complete
                if (!block.BlockComplete && block.SuperBlocks.Count == 0)
                {
                    incompleteBlocks.Add(block);
                }
            }
            return (coverCounts, incompleteBlocks);
        }

    }
}
