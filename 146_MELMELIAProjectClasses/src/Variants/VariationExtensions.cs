using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses.Variants
{
    public static class VariationExtensions
    {
        /// <summary>
        /// Gets the XML File which originated this Variation, if any
        /// </summary>
        /// <param name="variation">Variation to get origin of</param>
        public static MelmeliaFile GetFile(this Variation variation)
        {
            // Multicore devices take the file of their own description. Other JTAG devices take
            // the first BSDL file, and First throws if the device has none.
            MelmeliaFile GetJtagFile(JtagDeviceBase device)
            {
                if (device is MulticoreDevice multicoreDevice)
                {
                    return multicoreDevice.File.Filename;
                }

                return device.AllBsdlFiles.First();
            }

            // Type patterns on a closed generic match that exact closed type only. A
            // DeviceVariation of some other device type falls through every check here and returns
            // null.
            if (variation is DeviceVariation<TestDevice> testDeviceVariation)
            {
                return testDeviceVariation.Device.Filename;
            }

            if (variation is DeviceVariation<Logic.LogicDevice> logicDeviceVariation)
            {
                return logicDeviceVariation.Device.Filename;
            }

            if (variation is DeviceVariation<JtagDeviceBase> deviceVariation)
            {
                return GetJtagFile(deviceVariation.Device);
            }

            if (variation is ConnectionVariation connectionVariation)
            {
                // Only ConnectPDD connections carry a file. Any other connection gives null.
                return (connectionVariation.Connection as ConnectPDD)?.Filename;
            }

            return null;
        }

        /// <summary>
        /// Gets whether two variations should be prevented from both being enabled within the same project. This will for example prevent the
        /// same device from being marked as both tested removed and optional at the same time.
        /// </summary>
        /// <param name="a">First variation to check conflicts for. Must not be null.</param>
        /// <param name="b">Second variation to check conflicvts against.</param>
        /// <returns>False if the two variations are compatible, true otherwise.</returns>
        public static bool ConflictsWith(this Variation a, Variation b)
        {
            // Variations for different elements never conflict, whatever their kinds.
            if (a.ElementKey != b.ElementKey)
            {
                return false;
            }
            // A JTAG device variation may be combined with a tested-removed or test-device
            // variation on the same element. The rule is checked from both sides so that argument
            // order does not matter.
            if (a is FunctionallyTestedRemovedVariation || a is DeviceVariation<TestDevice>)
            {
                if (b is DeviceVariation<JtagDeviceBase>)
                {
                    return false;
                }
            }
            if (a is DeviceVariation<JtagDeviceBase>)
            {
                if (b is FunctionallyTestedRemovedVariation || b is DeviceVariation<TestDevice>)
                {
                    return false;
                }
            }
            // Any other pair on the same element conflicts, including two variations of the same
            // kind.
            return true;
        }
    }
}
