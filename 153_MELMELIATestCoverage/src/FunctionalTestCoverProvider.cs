/*
 * Gives a set of pins fixed Functional coverage under one test name, linking each pin to the
 * provider and the provider back to each pin.
 */
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal class FunctionalTestCoverProvider : TestCoverProviderBase
    {
        public FunctionalTestCoverProvider(string testName, string deviceName, IEnumerable<NCPin> pins) 
            : base(deviceName, testName, NcTestCoverage.Functional)
        {
            foreach (var pin in pins)
            {
                AddPin(pin);
                pin.AddTestCoverage(this);
            }
        }
    }

}
