/*
 * Checks that soft ground pulls a pin driven high to near 0 mV. Each of eight even connector pins
 * is set as a high output, and its soft ground is switched on through the pin configuration. The
 * measured voltage must then fall under a tolerance chosen from the hardware major version. Every
 * pin is tested before the run fails, with one error recorded per bad pin.
 */
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("Soft ground test")]
    class SoftGNDTest : XJLinkTestItem
    {
        const int VoltageAbsoluteError = 13;
        const int VoltageAbsoluteError_i3070 = 22;
        const int VoltageAbsoluteError_3030 = 22;
        const int VoltageAbsoluteError_PxiPlus = 16;

        protected override void RunTestSpecific()
        {
            using (var h = OpenHandle())
            {
                var absError = GetVoltageAbsoluteError(h.Device);
                // 1-based connector pin numbers.
                var toTest = new[] { 2, 4, 6, 8, 12, 14, 16, 18 };

                h.PioRead();
                var errors = 0;
                foreach (var pin in toTest)
                {
                    var success = TestPin(h, pin, absError);
                    if (!success)
                    {
                        ++errors;
                    }
                }

                if (errors > 0)
                {
                    throw new XJLinkTestFailedException();
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool TestPin(XJLink2Handle h, int pinNumber, int absError)
        {
            var pinMapping = new PinMapping(true);
            pinMapping.Pins[pinNumber - 1].Usage = PinUsage.OutputHigh;
            pinMapping.Pins[pinNumber - 1].InputVoltage = PinInputVoltage.Voltage2500;
            pinMapping.Pins[pinNumber - 1].Strength = DriveStrength.D34;
            pinMapping.Pins[pinNumber - 1].Slew = SlewRate.Slow;
            h.SetupPinMap(pinMapping);

            var pin = FpgaPin.FromConnectorPin(pinNumber);
            var softgnd = XJLink2Handle.FpgaSoftGrounds[pin.Index];
            var config = h.PinConfiguration;
            // A value of -1 marks a pin with no soft ground; the configuration is then written
            // without one, and the pin is still measured.
            if (softgnd != -1)
            {
                config.set_SoftGround(softgnd, true);
            }
            config.WriteChanges(h.WritePinConfig);

            // All voltages in mV
            var measuredVoltage = (int)h.GetPinVoltage((uint)pinNumber);
            // Example: with a 13 mV tolerance, 12 mV passes and 13 mV fails.
            if (Math.Abs(measuredVoltage) >= absError)
            {
                AppendError("Pin {0} was driven high, but set as a soft ground. Expected voltage read back to be within {1}mV of 0mV, but was read {2}mV.",
                    pinNumber, absError, measuredVoltage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Major versions 4 and 9 allow 22 mV, 7 allows 16 mV, and all others 13 mV.
        /// </summary>
        int GetVoltageAbsoluteError(XJLink device)
        {
            switch (device.HardwareVersion.Major)
            {
                case 4: return VoltageAbsoluteError_3030;
                case 7: return VoltageAbsoluteError_PxiPlus;
                case 9: return VoltageAbsoluteError_i3070;
                default: return VoltageAbsoluteError;
            }
        }
    }
}
