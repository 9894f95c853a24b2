using System;
using System.Configuration;
using MELMELIA.Common;
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// Test that the functional pins are toggling at TCK frequency.
    /// In order to do so,
    ///    1) All pins not part of a JTAG chain and not '_FIXED' pins are set to toggle with the TCK signal.
    ///    2) Each pin is sequentially measured against the TCK frequency value.
    ///    3) Repeat for half the TCK frequency value
    /// </summary>
    [XJLinkTestName("High frequency tests")]
    class HighFrequencyTest : XJLinkTestItem
    {
        /// <summary>
        /// Hardware with major version 4 is limited to 20 MHz. Everything else uses
        /// Frequency.MaxTck.
        /// </summary>
        private  static readonly Frequency m_defaultMaxTck = Frequency.MaxTck;
        private static readonly Frequency m_defaultMaxTck_i3070 = Frequency.FromMHz(20);

        /// <summary>
        /// Failures from both passes are summed, so every pin is reported before the test fails.
        /// </summary>
        protected override void RunTestSpecific()
        {
            int res = 0;

            using (XJLink2Handle h = OpenHandle())
            {
                Frequency tckFreq = GetMaxTckFrequency(h);

                //Test pin toggling at TCK frequency
                res = TestAllPins(h, tckFreq);

                //Test pin toggling at half TCK frequency
                var freq = Frequency.FromMHz((int)tckFreq.ToMHz() >> 1);
                // Half rate is worked out in whole MHz and rounded down. For example, 25 MHz gives
                // 12 MHz, and any fraction of a MHz in tckFreq is dropped first.
                res += TestAllPins(h, freq);

                if (res != 0)
                {
                    throw new XJLinkTestFailedException();
                }
            }
        }

        /// <summary>
        /// Test pins at the specified frequency.
        /// </summary>
        private int TestAllPins(XJLink2Handle h, Frequency tckFreq)
        {
            var res = 0;
            object[] arg = new object[1];
            arg[0] = tckFreq.Format();
            OutputText("All non-GND pins set to toggle at TCK frequency ({0})\r\n", arg);

            // Pins are numbered 1 to 20. IsFixedPin pins are skipped.
            for (int i = 1; i <= 20; i++)
            {
                // Only test non-GND pins
                if (IsFixedPin(i))
                    continue;

                if (!TestPin(h, i, tckFreq)) ++res;
            }

            return res;
        }

        /// <summary>
        /// Test that the pin is toggling within 1% accuracy of the TCK frequency.
        /// </summary>
        private bool TestPin(XJLink2Handle h, int pinNumber, Frequency tckFreq)
        {
            CheckCancel();

            h.TckFrequency = tckFreq;

            CheckCancel();

            // A new mapping is built for each pin, so only this pin and its TDI/TCK pair differ
            // from the PinMapping(true) defaults.
            PinMapping pm = new PinMapping(true);
            pm.Pins[pinNumber - 1].Usage = PinUsage.ToggleWithTck;
            pm.Pins[pinNumber - 1].Strength = DriveStrength.Ohm50;
            pm.Pins[pinNumber - 1].Slew = default(SlewRate);

            // Set corresponding pin that is powered by a different EH voltage bank
            int spacer = ((pinNumber % 10) > 5) ? 1 : 6;
            // If pin mod 10 is 6 to 9, TDI/TCK go on pins 1 and 2. Otherwise they go on pins 6 and
            // 7. For example, pin 8 uses 1 and 2, and pin 13 uses 6 and 7. Pins[tempNumber] is the
            // next pin, which carries TCK.
            int tempNumber = spacer;
            pm.Pins[tempNumber - 1].Usage = PinUsage.Tdi;
            pm.Pins[tempNumber - 1].TdiTmsDriver = default(TdiTmsDriver);
            pm.Pins[tempNumber - 1].TdiTckDriver = default(TdiTckDriver);
            pm.Pins[tempNumber].Usage = PinUsage.Tck;

            h.SetupPinMap(pm, false);

            // Only JTAG block 0 is configured.
            JtagBlockConfig config = h.JtagBlocks[0]; // [i7250]
            config.UngateTck = true;
            config.TckFineSkewEnable = true;
            config.WriteChanges(h.WriteJtagBlockConfig);

            // The mask has one bit for the pin under test. Pin 20 gives 0x80000.
            h.PioAccess(0, 0, 0, (uint)(1 << (pinNumber - 1)), false, false);

            CheckCancel();

            // Read the actual TCK frequency at a high resolution.
            uint frequencyHz = h.GetPinFrequency((uint)pinNumber, FrequencyReadTimePeriod.Ms_100);
            // A failing pin returns here, so its loopback partner is never measured.
            if (GetPercentageError((int)frequencyHz, (int)tckFreq.ToHz()) > 1.0)
            {
                AppendError("Pin {0} was read at {1} Hz ({2} MHz) (out of range)", pinNumber, frequencyHz,
                    Frequency.FromHz(frequencyHz).FormatMHz());
                return false;
            }

            CheckCancel();

            OutputText("Pin {0} was read at {1} Hz ({2} MHz) (within range)", pinNumber, frequencyHz,
                Frequency.FromHz(frequencyHz).FormatMHz());

            // The loopback partner is checked only when the loopback is declared present, and
            // against the same tolerance.
            if (Params.HaveLoopBack)
            {
                int loopbackPin = LoopBackConnectedPin(pinNumber);

                frequencyHz = h.GetPinFrequency((uint)loopbackPin, FrequencyReadTimePeriod.Ms_100);
                if (!(GetPercentageError((int)frequencyHz, (int)tckFreq.ToHz()) <= 1.0))
                {
                    AppendError("Pin {0} (looped to pin {1}) was read at {2} Hz ({3} MHz) (out of range)", loopbackPin,
                        pinNumber, frequencyHz, Frequency.FromHz(frequencyHz).FormatMHz());
                    return false;
                }

                CheckCancel();
            }

            return true;
        }

        /// <summary>
        /// Get the maximum frequency at which the hardware test should be run.
        /// </summary>
        /// <param name="h">The handle to the hardware under test.</param>
        /// <returns>The maximum TCK frequency, in Hertz, to be used when testing the pins.</returns>
        private Frequency GetMaxTckFrequency(XJLink2Handle h)
        {
            uint maxFrequency = 0;
            // The override is a whole number of MHz. An empty, unparsable, negative or zero value
            // falls back to the hardware default. Any override is capped at Frequency.MaxTck.
            string maxFrequencyOverride = ConfigurationManager.AppSettings.Get("OverrideHighFrequencyTest");
            if (!String.IsNullOrEmpty(maxFrequencyOverride))
            {
                if (!UInt32.TryParse(maxFrequencyOverride, out maxFrequency))
                    maxFrequency = 0; // Clear it out, as it wasn't usable/valid.
            }

            if (maxFrequency > 0)
            {
                Frequency overrideFreq = Frequency.FromMHz((int)maxFrequency);
                Frequency maxAllowedFreq = Frequency.MaxTck;
                return Frequency.Min(overrideFreq, maxAllowedFreq);
            }
            else
            {
                if (h.Device.HardwareVersion.Major == 4) // [i3070]
                {
                    return m_defaultMaxTck_i3070;
                }
                else
                {
                    return m_defaultMaxTck;
                }
            }
        }
    }
}
