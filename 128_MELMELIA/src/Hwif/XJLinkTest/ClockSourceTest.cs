using System;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Hwif.XJLink2;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// Test that XJLink/2 can measure the frequency of internal clocks, and that the clocks are
    /// reasonably accurate.
    /// </summary>
    [XJLinkTestName("Clock source test")]
    partial class ClockSourceTest : XJLinkTestItem
    {
        /// <summary>
        /// Steps run in a fixed order: wait for the pins to settle, start the I/O, wait out the
        /// FPGA start-up delay, then measure each clock. Cancellation is checked before each
        /// measurement.
        /// </summary>
        protected override void RunTestSpecific()
        {
            using (XJLink2Handle h = OpenHandle())
            {
                // Resetting the TAP will cause all of the TDO pins to tristate, so we'll wait
                // long enough for them to charge up before measuring.
                TimeSpan pinSettleTime = TimeSpan.FromSeconds(5);
                // WaitOne returns true only if cancellation is signalled before the 5 s elapse.
                // Otherwise the full settle time has passed.
                if (CancelToken.WaitHandle.WaitOne(pinSettleTime))
                {
                    // Operation cancelled
                    CheckCancel();
                }

                h.PioRead();
                // Frequency reads come after this call, which ensures FrequencyReadStartupDelay
                // has passed since the FPGA was first programmed.
                h.EnsureMinimumTimeSinceFpgaFirstProgrammed(XJLink2Handle.FrequencyReadStartupDelay);

                CheckCancel();
                MeasureInternal48MHzClock(h);

                CheckCancel();
                MeasurePllClock(h, ClockSource.Pll0ClockInput);

                CheckCancel();
                MeasurePllClock(h, ClockSource.Pll1ClockInput);
            }
        }

        /// <summary>
        /// This is a fraction, not a percent. The factory limit is 0.007 and the field limit is
        /// 0.0095.
        /// </summary>
        private double ClockPercentageError => IsFactoryTest ? 0.7 / 100.0 : 0.95 / 100.0;

        private void MeasureInternal48MHzClock(XJLink2Handle hh)
        {
            int freq = GetClockFrequency(hh,
                                         ClockSource.Internal48MHzClock,
                                         FrequencyReadTimePeriod.S_1);

            // The ppm figure is only printed. Pass or fail rests on the percentage check below.
            int ppmError = GetPPMError(freq, 48000000);
            OutputText($"48MHz clock error: {ppmError}ppm");

            // These are the same limits as ClockPercentageError.
            double permissibleError = IsFactoryTest ? 0.7 / 100.0 : 0.95 / 100.0;

            if (GetPercentageError(freq, 48000000) > permissibleError)
            {
                AppendError($"Expected clock frequency 48000000Hz, " +
                            $"but was read back at {freq}Hz " +
                            $"(more than {ClockPercentageError}% from expected)");
                throw new XJLinkTestFailedException();
            }
        }

        private void MeasurePllClock(XJLink2Handle hh, ClockSource source)
        {
            // The 10 MHz setting is expected to come back as 160 MHz. At the field limit of
            // 0.0095, that allows about ±1,520,000 Hz.
            Frequency pllClockSetting = Frequency.FromMHz(10); // PLL frequency = 160MHz

            SetFrequency(hh, pllClockSetting, source);
            int freq = GetClockFrequency(hh, source, FrequencyReadTimePeriod.S_1);

            if (GetPercentageError(freq, 160000000) > ClockPercentageError)
            {
                AppendError($"Expected PLL0 frequency 160000000Hz, but was read back at {freq}Hz " +
                            $"(more than {ClockPercentageError}% from expected)");
                throw new XJLinkTestFailedException();
            }
        }

        /// <summary>
        /// This is unsafe because the reply buffer is read through an int pointer. Its first int is
        /// the cycle count.
        /// </summary>
        private unsafe int GetClockFrequency(XJLink2Handle h,
                                  ClockSource clockSource,
                                  FrequencyReadTimePeriod timePeriod)
        {
            const int readBackFrequencyResult = 0;

            // Bits 6 and up hold the period, and bit 5 (0x20) is always set. The clock source must
            // stay below 0x40, or it overlaps the period field.
            int ioCommandData = (((int)timePeriod) << 6) | (int)clockSource | 0x20;
            IoCommandData[] ioCommandDataList = new[]
            {
                new IoCommandData
                {
                    Command = IoCommand.FrequencyRead,
                    Data = ioCommandData,
                    InWords = 2 //one word status + one word req index.
                }
            };

            DataSet ioDataSet = IoCommandData.CreateIoCommandRequest(h.Buffers, ioCommandDataList);
            var r = new AbortableEventAsyncRequest(h, ioDataSet);
            h.Io.SubmitRequest(r, false);
            int timeoutMs = 2000;
            // A 10 s read cannot finish inside 2 s, so S_10 is given 15 s.
            if (timePeriod == FrequencyReadTimePeriod.S_10)
                timeoutMs = 15000;
            r.Wait(timeoutMs);
            if ((int)r.Status < 0)
            {
                throw new HardwareException("Failed to access the hardware");
            }

            // The firmware returns the number of cycles of the clock in the specified
            // period. So if we're asked to read back a Pll1 clock at 24MHz over a 1ms
            // period, we're expecting it to return 24000, for example. We then need to
            // convert this result into Hz by multiplying it with an appropriate factor,
            // so that we have the number of cycles in one second.
            int result = ((int*)ioDataSet.InBuffer.Data)[readBackFrequencyResult];
            // This scales the cycle count to Hz. For example, 12,000,000 cycles over Ms_500 gives
            // 24,000,000 Hz, and over S_10 a count of 240,000,000 gives 24,000,000 Hz. The int
            // casts truncate. An unknown period returns 0, which fails any tolerance check.
            switch (timePeriod)
            {
                case FrequencyReadTimePeriod.Ms_1:
                    return (int)(result * 992.969696969697);
                case FrequencyReadTimePeriod.Ms_10:
                    return (int)(result * 99.2969696969697);
                case FrequencyReadTimePeriod.Ms_50:
                    return (int)(result * 19.85939393939394);
                case FrequencyReadTimePeriod.Ms_100:
                    return (int)(result * 9.92969696969697);
                case FrequencyReadTimePeriod.Ms_500:
                    return result * 2;
                case FrequencyReadTimePeriod.S_1:
                    return result;
                case FrequencyReadTimePeriod.S_5:
                    return result / 5; // Rounds down
                case FrequencyReadTimePeriod.S_10:
                    return result / 10; // Rounds down
                default:
                    return 0;
            }
        }
    }
}
