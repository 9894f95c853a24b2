/*
 * Chooses the driver and input pins used for one pin covered by a provider. The net's preferred
 * driver and input for the profile are looked up once, at construction. On each call, bus access
 * overrides that match the provider's name and resolve to the given pin can replace them. An
 * override with a reader decides the input, and one with a writer decides the driver; if the
 * override's source is not a JTAG or external pin, the result is null rather than the preferred
 * default. The preferred pins apply only where no matching override exists.
 */
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses;

namespace MELMELIA.TestCoverage
{
    public class XJEaseProviderDriverPinFinder
    {
        private readonly NCPin m_defaultDriver;
        private readonly NCPin m_defaultInput;
        private readonly string m_profile;

        public XJEaseProviderDriverPinFinder(IQueryPreferredDriverAndInput queryPreferred, NCNetBase net,
            string profile)
        {
            queryPreferred.IsPinPreferredDriverForProfile(net, profile, out m_defaultDriver);
            queryPreferred.IsPinPreferredInputForProfile(net, profile, out m_defaultInput);
            m_profile = profile;
        }

        public (NCPin driver, NCPin input) GetDriverAndInput(ITestCoverProvider provider, NCPin pinOnNet)
        {
            NCPin validBus1Source = null, validBus2Source = null;
            // "Bus1" tracks the reader side, which gives the input; "Bus2" tracks the writer side,
            // which gives the driver.
            bool hasBus1Access = false, hasBus2Access = false;

            foreach (var busAccessOverride in provider.BusAccessOverrides)
            {
                // Overrides for other buses, or whose index maps to a different pin, are ignored.
                if (busAccessOverride.BusName != provider.Name ||
                    provider.PinsCovered[busAccessOverride.BusIndex] != pinOnNet)
                {
                    continue;
                }

                if (busAccessOverride.Reader != BusAccessSource.Null)
                {
                    hasBus1Access = true;
                    if (busAccessOverride.HasJtagOrExternalPinAsReader(out NCPin pin1))
                    {
                        validBus1Source = pin1;
                    }
                }

                if (busAccessOverride.Writer != BusAccessSource.Null)
                {
                    hasBus2Access = true;
                    if (busAccessOverride.HasJtagOrExternalPinAsDriver(out NCPin pin2))
                    {
                        validBus2Source = pin2;
                    }
                }
            }

            // Example: a matching override whose reader is not a JTAG or external pin sets
            // hasBus1Access but leaves the source null, so the input is null rather than the net's
            // preferred input.
            var input = hasBus1Access ? validBus1Source : m_defaultInput;
            var driver = hasBus2Access ? validBus2Source : m_defaultDriver;

            return (driver, input);
        }

        /// <summary>
        /// True when at least one of the two pins resolves, whether from an override or from the
        /// preferred defaults.
        /// </summary>
        public bool HasPinDriverOrInput(ITestCoverProvider provider, NCPin pin)
        {
            var (driver, input) = GetDriverAndInput(provider, pin);
            return driver != null || input != null;
        }
    }
}
