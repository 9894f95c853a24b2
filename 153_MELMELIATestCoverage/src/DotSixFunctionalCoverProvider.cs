using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage
{
    // Dot Six 'test' was never fully implemented in XJEase, it is equivalent to a wiring test, ie tests
    // only that the pins are connected up properly, it doesn't check for ANY functionality
    internal class DotSixFunctionalCoverProvider : FunctionalTestCoverProvider
    {
        /// <summary>
        /// Used as the device name passed to the base constructor, so Dot Six cover shows up as a
        /// connection test on the single member pin.
        /// </summary>
        const string ConnectionTest = "Connection Test";
        const string DotSixName = "1149.6 tests: {0}";
        public DotSixFunctionalCoverProvider(NCPin memberNetPin) 
            : base(ConnectionTest, string.Format(DotSixName, memberNetPin.DisplayName), new[]{memberNetPin})
        {
        }
    }
}
