/*
 * Runs circuit-wide test-coverage passes: resetting coverage before recalculation, and attaching
 * functional-test coverage to pins. ClearTestCoverageFlags marks nets for reclassification and
 * then runs three passes over every component: it clears pin coverage, removes functional
 * providers, and re-adds coverage from groups, with the first and third passes limited by one
 * condition. AddFunctionalTests builds one provider per functional test and attaches it to every
 * pin of the test's suitable nets and of the nets its devices touch.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal static class NCCircuitExtensions
    {
        public static void ClearTestCoverageFlags(this NCCircuit circuit, bool totalLogicRecalculationNeeded)
        {
            foreach (var net in circuit.AllNets)
            {
                // With a full recalculation every net is reset. Otherwise only nets whose complete
                // logic blocks need recalculation are reset, plus nets without logic blocks.
                if (totalLogicRecalculationNeeded || net.NeedsTestCoverageClearingForPartialRecalculation())
                {
                    net.DftClassified = false;
                }
            }

            // The same pin filter is shared by the clearing pass and the re-adding pass, so pins
            // are rebuilt exactly where they were cleared.
            System.Func<NCPin, bool> condition = p => totalLogicRecalculationNeeded || p.LogicBlockRelevantNet.NeedsTestCoverageClearingForPartialRecalculation();
            void foreachComponent(System.Action<NCComponent> toDo)
            {
                foreach (var board in circuit.Boards)
                {
                    foreach (var component in board.Components)
                    {
                        toDo(component);
                    }
                }
            }

            // Each pass finishes over all components before the next starts, so group coverage is
            // re-added only after every pin has been cleared.
            foreachComponent(c => c.ClearPinTestCoverage(condition));
            // Not filtered by the condition: functional providers are always removed and must be
            // re-added by AddFunctionalTests.
            foreachComponent(c => c.ClearFunctionalTestCoverage());
            foreachComponent(c => c.AddPinTestCoverageFromGroups(condition));
        }

        public static void AddFunctionalTests(this NCCircuit circuit)
        {
            bool SuitableForFunctional(NCNetBase net) => net.Category != NetCategory.JTAG_Tap && net.Category != NetCategory.Power_Ground;

            foreach (var board in circuit.Boards)
            {
                foreach (var functionalTest in board.FuncTests)
                {
                    FunctionalTestCoverProvider provider = new FunctionalTestCoverProvider(functionalTest.Name, "Functional test", functionalTest.Pins);
                    // Cover is exactly Connection, which is how ClearFunctionalTestCoverage
                    // recognises these providers for removal.
                    provider.Cover = NcTestCoverage.Connection;

                    foreach (var net in functionalTest.Nets)
                    {
                        if (SuitableForFunctional(net))
                        {
                            ApplyFunctionalCoverageToNet(net, provider);
                        }
                    }

                    // The set keeps each net once, however many device pins reach it.
                    HashSet<NCNet> nets = new HashSet<NCNet>();
                    foreach (var device in functionalTest.Devices)
                    {
                        foreach (var pin in device.Pins)
                        {
                            nets.Add(pin.Net);
                        }
                    }
                    foreach (var net in nets)
                    {
                        if (SuitableForFunctional(net))
                        {
                            ApplyFunctionalCoverageToNet(net, provider);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Links both ways, pin to provider and provider to pin, through GetConnectedPins, which
        /// leaves out pins on FMUT boards.
        /// </summary>
        private static void ApplyFunctionalCoverageToNet(NCNetBase net, ITestCoverProvider provider)
        {
            foreach (var pinOnNet in net.GetConnectedPins())
            {
                pinOnNet.AddTestCoverage(provider);
                provider.AddPin(pinOnNet);
            }
        }
    }
}
