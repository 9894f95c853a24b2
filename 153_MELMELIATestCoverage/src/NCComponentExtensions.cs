/*
 * Removes from each pin of a component every provider whose Cover is exactly Connection, the
 * marker that AddFunctionalTests puts on functional-test providers.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal static class NCComponentExtensions
    {
        public static void ClearFunctionalTestCoverage(this NCComponent ncc)
        {
            foreach (var pin in ncc.Pins)
            {
                // Matching providers are collected first so that none is removed while
                // TestCoverProviders is being enumerated.
                List<ITestCoverProvider> toRemove = new List<ITestCoverProvider>();
                foreach (var provider in pin.TestCoverProviders)
                {
                    // Exact equality, so a provider whose Cover combines Connection with other
                    // bits is kept.
                    if (provider.Cover == NcTestCoverage.Connection)
                    {
                        toRemove.Add(provider);
                    }
                }
                foreach (var provider in toRemove)
                {
                    pin.RemoveTestCoverProvider(provider);
                }
            }
        }
    }
}
