using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.TestCoverage
{
    internal static class IBusAccessOverrideExtensions
    {
        /// <returns>True if the reader for the bus access violation is a PinSource, and the bus access type is either jtag or external. False otherwise.</returns>
        public static bool HasJtagOrExternalPinAsReader(this IBusAccessOverride accessOverride, out NCPin pin)
        {
            // Returns false, with pin set to null, when the reader is not a pin source; a pin
            // source of another type still returns the pin.
            return IsValidJtagOrExternalPinSource(accessOverride.Reader, out pin);
        }

        /// <returns>True if the driver for the bus access violation is a PinSource, and the bus access type is either jtag or external. False otherwise.</returns>
        public static bool HasJtagOrExternalPinAsDriver(this IBusAccessOverride accessOverride, out NCPin pin)
        {
            return IsValidJtagOrExternalPinSource(accessOverride.Writer, out pin);
        }

        private static bool IsValidJtagOrExternalPinSource(IBusAccessSource source, out NCPin pin)
        {
            pin = null;
            if (source is PinSource pinSource)
            {
                pin = pinSource.Pin.NCPin;
                // The pin is returned even when the type check fails.
                return pin != null && IsJtagOrExternal(pinSource.BusAccessSourceType);
            }
            return false;
        }

        private static bool IsJtagOrExternal(BusAccessSourceType type) => type == BusAccessSourceType.Jtag || type == BusAccessSourceType.External;
    }
}
