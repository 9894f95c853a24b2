/*
 * Builds a CircuitTestCoverage for a circuit by walking every board that is neither emulation nor
 * external hardware. For each board it registers board stats, then stats for each component, then
 * stats for each net, and classifies each pin directly connected to the net. Each pin's coverage
 * flags increment counters on its component, net and board stats and on a per-pin stats object,
 * which is then registered for that pin. Components must be registered before the net pass,
 * because pin classification looks up their stats. The functional pass also copies the board's
 * functional test groups into pin, component and net stats and records which pins each test
 * covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage
{
    internal class TestCoverageStatsCalculator
    {
        private readonly NCCircuit m_circuit;
        private CircuitTestCoverage m_totalCircuitCoverage;
        private readonly NetAccessCollection m_access;

        public TestCoverageStatsCalculator(NCCircuit circuit, NetAccessCollection netAccessCache)
        {
            m_circuit = circuit;
            m_access = netAccessCache;
        }

        public CircuitTestCoverage CollectTestCoverageStats()
        {
            // A new total is created on each call, so repeated calls never accumulate counts from
            // earlier runs.
            m_totalCircuitCoverage = new CircuitTestCoverage();
            foreach (var board in m_circuit.Boards)
            {
                if (BoardIsNeverShown(board))
                {
                    continue;
                }

                CollectStatsForBoard(board);
            }

            return m_totalCircuitCoverage;

            bool BoardIsNeverShown(NCBoard board) =>
                board.Type == BoardType.Emulation || board.IsExternalHardware;
        }

        private void CollectStatsForBoard(NCBoard board)
        {
            var boardStats = InitBoardTestCoverage(board);
            m_totalCircuitCoverage.AddBoard(board, boardStats);

            // This runs before the net loop because AddPinCoverageToTotals fetches each pin's
            // component stats.
            foreach (var comp in board.Components)
            {
                var compStats = AddStatsForComponent(comp);
            }

            foreach (var net in board.Nets)
            {
                var netStats = AddStatsForNet(net, boardStats);
            }
        }

        private TestCoverageStats AddStatsForComponent(NCComponent comp)
        {
            // Emulation components count zero pins, and AddPinCoverageToTotals also skips their
            // pins, so board totals leave them out.
            var compStats = new TestCoverageStats
            {
                TotalPins = comp.ComponentType == NCCompType.Emulation ? 0 : comp.Pins.Count
            };
            m_totalCircuitCoverage.AddComponent(comp, compStats);
            
            return compStats;
        }

        private TestCoverageStats AddStatsForNet(NCNet net, TestCoverageStats boardStats)
        {
            // This starts at the full count and drops by one per emulation pin later; for example,
            // 5 pins with 1 on an emulation component leaves 4.
            var netStats = new TestCoverageStats {TotalPins = net.DirectlyConnectedPins.Count};
            m_totalCircuitCoverage.AddNet(net, netStats);

            // The access description is looked up once per net through its super-net and stored on
            // every pin's stats.
            var netAccess = m_access[net.SuperNet].GetDescription();

            foreach (var pin in net.DirectlyConnectedPins)
            {
                AddPinCoverageToTotals(pin, boardStats, netAccess);
            }

            return netStats;
        }

        private TestCoverageStats InitBoardTestCoverage(NCBoard board)
        {
            // The board holds fresh copies of its tests made by name, so the pins added later go
            // into these copies.
            return new TestCoverageStats
                {FunctionalTestGroups = board.FuncTests.Select(t => new NCFuncTest(t.Name)).ToList()};
        }

        private void AddPinCoverageToTotals(NCPin pin, TestCoverageStats boardStats, string access)
        {
            var pinOrCorePin = pin.GetPinOrMcdCorePin();
            var pinCoverage = pinOrCorePin.TestCoverage;
            var compStats = m_totalCircuitCoverage.GetComponentStats(pin.Component);
            var netStats = m_totalCircuitCoverage.GetNetStats(pin.Net);

            // The pin's list starts empty rather than null, so AddFunctionalTestToStats appends to
            // it instead of replacing it.
            var pinStats = new TestCoverageStats {FunctionalTestGroups = new List<NCFuncTest>(), NetAccess = access};

            var covers = new[] {compStats, netStats, boardStats, pinStats};

            // Emulation pins reach no counters and are never registered through AddPin.
            if (pin.Component.ComponentType == NCCompType.Emulation)
            {
                netStats.TotalPins--;
                return;
            }

            // The board total is counted per pin here, not taken from component counts.
            boardStats.TotalPins++;

            // A functional power pin is counted once and then treated as a plain power pin.
            if (pinCoverage.HasCover(NcTestCoverage.FunctionalPowerPin))
            {
                AddToCover(x => x.FunctionallyTestedPowerPins++);
                pinCoverage = NcTestCoverage.Power;
            }

            // Any flag set together with Power collapses to Power. For example, Power|Opens counts
            // only as Power, and every not-tested check below then sees Power and stays silent.
            if (pinCoverage.HasCover(NcTestCoverage.Power))
            {
                pinCoverage = NcTestCoverage.Power;
            }

            // Only exact values hit the named cases. Any other combination, such as Shorts|Opens,
            // falls to default, where each flag is counted separately.
            switch (pinCoverage)
            {
                case NcTestCoverage.Power:
                    AddToCover(x => x.Power++);
                    break;
                case NcTestCoverage.Jtag:
                    AddToCover(x => x.Jtag++);
                    break;
                case NcTestCoverage.Untested:
                    AddToCover(x => x.Untested++);
                    break;
                case NcTestCoverage.Untestable:
                    AddToCover(x => x.Untestable++);
                    break;
                default:
                    CheckShortOpenAndFunctionalCover();

                    break;
            }

            // Untestable pins are counted above but never reach the not-tested counters, and they
            // are not registered through AddPin.
            if (pinCoverage == NcTestCoverage.Untestable)
            {
                return;
            }

            if (CheckForNotTested(NcTestCoverage.Shorts))
            {
                AddToCover(x => x.NotTestedForShorts++);
            }

            if (CheckForNotTested(NcTestCoverage.Opens))
            {
                AddToCover(x => x.NotTestedForOpens++);
            }

            if (CheckForNotTested(NcTestCoverage.StuckHigh))
            {
                AddToCover(x => x.NotTestedForStuckH++);
            }

            if (CheckForNotTested(NcTestCoverage.StuckLow))
            {
                AddToCover(x => x.NotTestedForStuckL++);
            }

            if (CheckForNotTested(NcTestCoverage.Functional))
            {
                AddToCover(x => x.NotTestedFunctionally++);
            }

            m_totalCircuitCoverage.AddPin(pin, pinStats);

            void AddToCover(Action<TestCoverageStats> action) =>
                PerformOnStats(action, covers);

            // Power, Jtag or Functional cover clears every not-tested check. Example: coverage of
            // exactly Shorts counts as not tested for Opens, StuckHigh, StuckLow and Functional,
            // but not for Shorts.
            bool CheckForNotTested(NcTestCoverage coverage) =>
                (pinCoverage & (NcTestCoverage.Power | NcTestCoverage.Jtag | NcTestCoverage.Functional | coverage)) == 0;

            void CheckShortOpenAndFunctionalCover()
            {
                if (pinCoverage.HasCover(NcTestCoverage.Shorts))
                {
                    AddToCover(x => x.Shorts++);
                }

                if (pinCoverage.HasCover(NcTestCoverage.Opens))
                {
                    AddToCover(x => x.Opens++);

                    // A net with a single connected pin is tracked separately. SinglePinOnlyOpens
                    // additionally requires Opens to be the pin's only coverage.
                    if (pin.Net.ConnectedPinCount == 1)
                    {
                        AddToCover(x => x.SinglePinsWithOpensCover++);

                        if (pinCoverage == NcTestCoverage.Opens)
                        {
                            AddToCover(x => x.SinglePinOnlyOpens++);
                        }
                    }
                }

                if (pinCoverage.HasCover(NcTestCoverage.StuckHigh))
                {
                    AddToCover(x => x.StuckH++);
                }

                if (pinCoverage.HasCover(NcTestCoverage.StuckLow))
                {
                    AddToCover(x => x.StuckL++);
                }

                if (pinCoverage.HasCover(NcTestCoverage.Functional))
                {
                    AddToCover(x => x.Functional++);
                    AddPinToFunctionalTests(pin, pinStats, boardStats);
                }
            }
        }

        private void PerformOnStats(Action<TestCoverageStats> action, params TestCoverageStats[] stats)
        {
            foreach (var stat in stats)
            {
                action(stat);
            }
        }

        private void AddPinToFunctionalTests(NCPin pin, TestCoverageStats pinStats, TestCoverageStats boardStats)
        {
            var netStats = m_totalCircuitCoverage.GetNetStats(pin.Net);
            var componentStats = m_totalCircuitCoverage.GetComponentStats(pin.Component);
            var stats = new[] {boardStats, netStats, componentStats, pinStats};

            // This query is deferred, so it is re-evaluated each time it is enumerated below, and
            // it only keeps enabled providers.
            var providers = pin.GetProvidersWithCoverage(NcTestCoverage.Functional).Where(p => p.Enabled);

            // One increment per pin, however many bus providers cover it; the same holds for
            // dot-six providers below.
            if (providers.OfType<BusTestCoverProvider>().Any())
            {
                PerformOnStats(s => s.DeviceFuncTestPins++, stats);
            }

            var dot6Providers = providers.OfType<DotSixFunctionalCoverProvider>();
            if (dot6Providers.Any())
            {
                PerformOnStats(s => s.Dot6TestPins++, stats);
            }

            // Providers that are also dot-six providers are excluded, so only the remaining
            // functional tests are matched by name.
            var remaining = providers.OfType<FunctionalTestCoverProvider>().Except(dot6Providers).ToList();
            foreach (var provider in remaining)
            {
                // An exact, case-sensitive name match against the board's test groups copies that
                // group's name into the pin, component and net stats.
                foreach (var test in boardStats.FunctionalTestGroups)
                {
                    if (string.Equals(provider.Name, test.Name))
                    {
                        AddFunctionalTestToStats(pinStats, test);
                        AddFunctionalTestToStats(componentStats, test);
                        AddFunctionalTestToStats(netStats, test);
                    }
                }
            }

            // Adds the pin to the same-named test groups in the board, net, component and pin
            // stats.
            PerformOnStats(s => UpdatePinsForProviders(remaining, s), stats);

            void UpdatePinsForProviders(IEnumerable<FunctionalTestCoverProvider> coverProviders, TestCoverageStats targetStats)
            {
                foreach (var provider in coverProviders)
                {
                    // This returns from the whole local function, not just the current provider,
                    // when the target has no groups.
                    if (targetStats.FunctionalTestGroups == null)
                    {
                        return;
                    }

                    foreach (var test in targetStats.FunctionalTestGroups)
                    {
                        if (string.Equals(provider.Name, test.Name))
                        {
                            test.Pins.Add(pin);
                        }
                    }
                }
            }
        }

        private void AddFunctionalTestToStats(TestCoverageStats stats, NCFuncTest test)
        {
            if (stats.FunctionalTestGroups == null)
            {
                // A stats object without groups gets a new list holding a copy of this test.
                stats.FunctionalTestGroups = new List<NCFuncTest> {new NCFuncTest(test.Name)};
                return;
            }

            if (!stats.FunctionalTestGroups.Contains(test))
            {
                stats.FunctionalTestGroups.Add(new NCFuncTest(test.Name));
            }
        }
    }
}
