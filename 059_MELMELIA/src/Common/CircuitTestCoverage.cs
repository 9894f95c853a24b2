/*
 * Holds coverage statistics for boards, components, nets and pins, each kind in its own
 * dictionary. Callers store a result for each circuit element and look it up later. Looking up an
 * element that was never added returns the default TestCoverageStats value instead of throwing.
 * The circuit total is built only from the board entries, so component, net and pin entries never
 * feed into it.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
    public class CircuitTestCoverage
    {
        private readonly Dictionary<NCBoard, TestCoverageStats> m_boards = new Dictionary<NCBoard, TestCoverageStats>();
        private readonly Dictionary<NCComponent, TestCoverageStats> m_components = new Dictionary<NCComponent, TestCoverageStats>();
        private readonly Dictionary<NCNet, TestCoverageStats> m_nets = new Dictionary<NCNet, TestCoverageStats>();
        private readonly Dictionary<NCPin, TestCoverageStats> m_pins = new Dictionary<NCPin, TestCoverageStats>();

        /// <summary>
        /// Uses the indexer, so adding the same board again replaces its earlier stats instead of
        /// throwing.
        /// </summary>
        public void AddBoard(NCBoard board, TestCoverageStats boardStats)
        {
            m_boards[board] = boardStats;
        }

        public TestCoverageStats GetBoardStats(NCBoard board)
        {
            // When the board is absent, TryGetValue leaves the out value at its default, and that
            // default is what gets returned.
            m_boards.TryGetValue(board, out var testCoverageStats);
            return testCoverageStats;
        }

        public void AddComponent(NCComponent comp, TestCoverageStats compStats)
        {
            m_components[comp] = compStats;
        }

        public TestCoverageStats GetComponentStats(NCComponent comp)
        {
            m_components.TryGetValue(comp, out var testCoverageStats);
            return testCoverageStats;
        }

        public void AddNet(NCNet net, TestCoverageStats netStats)
        {
            m_nets[net] = netStats;
        }

        public TestCoverageStats GetNetStats(NCNet net)
        {
            m_nets.TryGetValue(net, out var testCoverageStats);
            return testCoverageStats;
        }

        public void AddPin(NCPin pin, TestCoverageStats pinStats)
        {
            m_pins[pin] = pinStats;
        }

        public TestCoverageStats GetPinStats(NCPin pin)
        {
            m_pins.TryGetValue(pin, out var testCoverageStats);
            return testCoverageStats;
        }

        /// <summary>
        /// Starts from a freshly constructed TestCoverageStats and adds in only the board stats;
        /// with no boards added, that new instance is returned unchanged.
        /// </summary>
        public TestCoverageStats GetTotalCircuitStats()
        {
            var result = new TestCoverageStats();

            foreach (var stats in m_boards.Values)
            {
                // The result of Combine is assigned back on each step, folding every board's stats
                // into the running total.
                result = result.Combine(stats);
            }

            return result;
        }
    }
}
