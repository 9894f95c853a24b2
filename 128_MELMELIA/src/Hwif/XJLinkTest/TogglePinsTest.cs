/*
 * Checks each non-fixed pin among pins 1 to 20. Each pin is driven low and then high at every
 * preset bank voltage, using each drive strength available at that voltage, and both the digital
 * readback bit and the measured voltage are checked. A short test then drives the pin opposite to
 * all other pins to find shorts and stuck pins. Failures are recorded with AppendError and
 * signalled by XJLinkTestFailedException. The per-pin wrapper catches that exception, so every pin
 * is tried before RunTestSpecific throws once. faultyPinMask carries results between pins within a
 * run, so pins that already failed get the short timeout on later reads.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.CommonCS;
using MELMELIA.Hwif.BitFile;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("Toggle pins test")]
    internal class TogglePinsTest : XJLinkTestItem
    {
        /// <summary>
        /// Bank voltages in millivolts, tried in this order for every pin. The drive strengths
        /// tried at each voltage come from PinMapping.GetAvailableDrives.
        /// </summary>
        private static readonly int[] PresetBankVoltages = { 3300, 2500, 1800, 1500, 1200 };

        /// <summary>
        /// Bit n is set once pin n has failed a voltage check in the short test. The bit index is
        /// the pin number itself, so pin 3 is 1 &lt;&lt; 3 = 8, whereas PioRead bits are at pin
        /// number minus one. A set bit selects ShortTimeout for later reads of that pin in the same
        /// run.
        /// </summary>
        private int faultyPinMask;

        /// <summary>
        /// A pin counts as driven to 0 V only if it reads strictly below this many millivolts. A
        /// reading of exactly 10 mV fails.
        /// </summary>
        private const int VoltageAbsoluteError = 10;

        private const int MaxPins = 20;

        /// <summary>
        /// Pins 1 to 10 take their output voltage from bank 1, and pins 11 to 20 from bank 2.
        /// </summary>
        private const int LastBank1Pin = 10;

        /// <summary>
        /// Tolerance in percent passed to GetPercentageError for pins expected to be high.
        /// </summary>
        private const double PinVoltageMaxPercentageError = 3.0;

        /// <summary>
        /// The fault mask is cleared before any pin is tested, so results from a previous run
        /// cannot shorten timeouts in this one. A failing pin only sets a flag, so the remaining
        /// pins are still tested and their errors collected. The single exception at the end marks
        /// the whole test as failed.
        /// </summary>
        protected override void RunTestSpecific()
        {
            using (HardwareHandle h = OpenHandle())
            {
                faultyPinMask = 0;
                bool anyTestFailed = false;
                for (int pinNumber = 1; pinNumber <= MaxPins; ++pinNumber)
                {
                    if (!IsFixedPin(pinNumber))
                    {
                        if (!TestPin(h, pinNumber))
                        {
                            anyTestFailed = true;
                        }
                    }
                }
                if (anyTestFailed)
                {
                    throw new XJLinkTestFailedException();
                }
            }
        }

        /// <summary>
        /// Configures only the pin under test, taking the bank chosen by pin number, at the given
        /// strength and bank voltage. It checks the low state, then the high state. Each state
        /// checks the digital bit before the voltage. The first failure appends the pin and drive
        /// details and throws, so later checks for this combination are skipped.
        /// </summary>
        private void TestPin(HardwareHandle h, int pinNumber, PinMap.DriveStrength strength, int bankVoltage)
        {
            PinMap.PinMapping pins = new PinMap.PinMapping(true);
            pins.Pins[pinNumber - 1].Usage = PinMap.PinUsage.OutputPullLow;
            pins.Pins[pinNumber - 1].Strength = strength;
            pins.Pins[pinNumber - 1].Slew = PinMap.SlewRate.Normal;
            pins.Pins[pinNumber - 1].InputVoltage = PinMap.PinInputVoltage.ThreePointThreeVolts;
            if (pinNumber <= LastBank1Pin)
            {
                pins.OutputVoltageBank1 = bankVoltage;
            }
            else
            {
                pins.OutputVoltageBank2 = bankVoltage;
            }
            h.SetupPinMap(pins, false);
            EnsureLedFlashingManual();
            uint pio = h.PioRead();
            // PioRead packs pin 1 into bit 0. For example, pin 5 is tested with (pio >> 4) & 1.
            if (((pio >> (pinNumber - 1)) & 0x1) != 0)
            {
                AppendError("Pin {0} was set low but was read back high.", pinNumber);
                AppendDriveBankDetails(strength, bankVoltage);
                throw new XJLinkTestFailedException();
            }
            int voltageRead = 0;
            // The low check always uses the long timeout, since faultyPinMask only applies to the
            // short test.
            if (!WaitForPinVoltageAbsoluteError(h, pinNumber, false, ref voltageRead))
            {
                AppendError("Pin {0} was set low but the voltage was read back {1}mV (more than {2}mV from 0mV).", pinNumber, voltageRead, VoltageAbsoluteError);
                // With a loop back fitted, the partner pin's voltage is added as a diagnostic. It
                // is only reported, not checked.
                if (Params.HaveLoopBack)
                {
                    int loopBackPin = LoopBackConnectedPin(pinNumber);
                    AppendError("(Voltage on loop back pin {0} was read back at {1}mV)", loopBackPin, h.GetPinVoltage((uint)loopBackPin));
                }

                AppendDriveBankDetails(strength, bankVoltage);
                throw new XJLinkTestFailedException();
            }
            // The same mapping object is reused with only the usage changed, so strength, slew and
            // bank voltage match the low check just done.
            pins.Pins[pinNumber - 1].Usage = PinMap.PinUsage.OutputPullHigh;
            h.SetupPinMap(pins, false);
            EnsureLedFlashingManual();
            pio = h.PioRead();
            if (((pio >> (pinNumber - 1)) & 0x1) == 0)
            {
                AppendError("Pin {0} was set high but was read back low", pinNumber);
                AppendDriveBankDetails(strength, bankVoltage);
                throw new XJLinkTestFailedException();
            }
            // The high level must come within the percentage tolerance of the bank voltage set for
            // this combination, not a fixed 3300 mV.
            if (!WaitForPinVoltagePercentError(h, pinNumber, bankVoltage, false, ref voltageRead))
            {
                AppendError("Pin {0} was set high but the voltage was read back {1}mV (more than {2}% from expected value, {3}mV).", pinNumber, voltageRead, PinVoltageMaxPercentageError, bankVoltage); if (Params.HaveLoopBack)
                {
                    int loopBackPin = LoopBackConnectedPin(pinNumber);
                    AppendError("(Voltage on loop back pin {0} was read back at {1}mV)", loopBackPin, h.GetPinVoltage((uint)loopBackPin));
                }
                AppendDriveBankDetails(strength, bankVoltage);
                throw new XJLinkTestFailedException();
            }
            // Reached only when both the low and the high checks pass for this strength and
            // voltage.
            CheckCancel();
        }

        /// <summary>
        /// Returns false at the first failing combination, which skips the remaining combinations
        /// and the short test for this pin. Only XJLinkTestFailedException is caught; any other
        /// exception propagates out of RunTestSpecific.
        /// </summary>
        private bool TestPin(HardwareHandle h, int pinNumber)
        {
            OutputText("Testing pin {0}", pinNumber);
            int[] bankVoltagesForThisAdcPin = PresetBankVoltages;

            List<PinMap.DriveStrength> drivesForThisBankVoltage = null;
            try
            {
                for (int bankVoltageIdx = 0; bankVoltageIdx < bankVoltagesForThisAdcPin.Length; ++bankVoltageIdx)
                {
                    int bankVoltage = bankVoltagesForThisAdcPin[bankVoltageIdx];
                    // The list of drive strengths depends on the bank voltage, so it is fetched
                    // again for each voltage.
                    drivesForThisBankVoltage = PinMapping.GetAvailableDrives(bankVoltage);
                    foreach (PinMap.DriveStrength strength in drivesForThisBankVoltage)
                    {
                        TestPin(h, pinNumber, strength, bankVoltage);
                    }
                }
                // The short test runs only after every strength and voltage combination has
                // passed.
                TestPinShort(h, pinNumber);
            }
            catch (XJLinkTestFailedException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two phases. In the first, the pin under test pulls high at twentyKOhms while every other
        /// non-fixed pin pulls low at fourDot7KOhm. In the second, all levels are reversed. Both
        /// banks are set to 3300 mV. With a loop back, the tested pin's partner is left out of the
        /// bulk setup. Voltage failures go into errorMask. Pins whose voltage passed but whose
        /// digital bit disagreed go into incorrectlyHighMask or incorrectlyLowMask, and the two
        /// masks are combined at the end.
        /// </summary>
        private void TestPinShort(HardwareHandle h, int pinNumber)
        {
            PinMap.PinMapping allLow = new PinMap.PinMapping(true);
            for (int i = 0; i < MaxPins; i++)
            {
                if ((!IsFixedPin(i + 1)) && ((!Params.HaveLoopBack) || ((i + 1) != LoopBackConnectedPin(pinNumber))))
                {
                    allLow.Pins[i].Usage = PinMap.PinUsage.OutputPullLow;
                    allLow.Pins[i].Strength = PinMap.DriveStrength.fourDot7KOhm;
                    allLow.Pins[i].Slew = PinMap.SlewRate.Normal;
                    allLow.Pins[i].InputVoltage = PinMap.PinInputVoltage.ThreePointThreeVolts;
                }
            }
            allLow.Pins[pinNumber - 1].Usage = PinMap.PinUsage.OutputPullHigh;
            allLow.Pins[pinNumber - 1].Strength = PinMap.DriveStrength.twentyKOhms;
            allLow.OutputVoltageBank1 = 3300;
            allLow.OutputVoltageBank2 = 3300;
            h.SetupPinMap(allLow, false);
            // The 20 ms wait comes before the single PioRead snapshot, which every digital check
            // in this phase uses.
            Thread.Sleep(20);
            EnsureLedFlashingManual();
            uint pioHigh = h.PioRead();
            // All masks use bit index equal to pin number. incorrectlyHighMask marks pins that
            // read high in phase 1 although driven low. errorMask marks pins whose voltage failed
            // in either phase, and it accumulates across both phases.
            int incorrectlyHighMask = 0;
            int errorMask = 0;
            int voltageRead = 0;
            int voltageRead2 = 0;
            {
                for (int pinToTestIndex = 1; pinToTestIndex <= MaxPins; ++pinToTestIndex)
                {
                    if (IsFixedPin(pinToTestIndex))
                    {
                        continue;
                    }
                    /* if we are looping back, then we will be testing two pins. But we only need to test each pair once, so skip the "upper" ones */
                    if (!Params.HaveLoopBack)
                    {
                        // Without a loop back, the pin under test must reach 3300 mV within
                        // tolerance, and every other pin must read below the absolute limit.
                        if (pinToTestIndex == pinNumber)
                        {
                            if (!WaitForPinVoltagePercentError(h, pinToTestIndex, 3300, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead))
                            {
                                AppendError("Pin {0} incorrectly read back {1}mV when set to drive {3}mV with all other pins set to drive 0mV", pinToTestIndex, voltageRead, pinNumber, 3300);
                                int mask = 1 << pinToTestIndex;
                                errorMask |= mask;
                                faultyPinMask |= mask;
                            }
                        }
                        else
                        {
                            if (!WaitForPinVoltageAbsoluteError(h, pinToTestIndex, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead))
                            {
                                AppendError("Pin {0} incorrectly read back {1}mV when pin {2} was set to drive {3}mV with all other pins set to drive 0mV", pinToTestIndex, voltageRead, pinNumber, 3300);
                                int mask = 1 << pinToTestIndex;
                                errorMask |= mask;
                                faultyPinMask |= mask;
                            }
                            else if (((pioHigh >> (pinToTestIndex - 1)) & 0x1) != 0)
                            {
                                incorrectlyHighMask |= (1 << pinToTestIndex);
                            }
                        }
                    }
                    else if (pinToTestIndex < LoopBackConnectedPin(pinToTestIndex))
                    {
                        bool b;
                        // A pair not containing the tested pin should sit near 0 V. The pair
                        // containing the tested pin and its partner should both reach 3300 mV.
                        if ((pinToTestIndex != pinNumber) && (pinToTestIndex != LoopBackConnectedPin(pinNumber)))
                        {
                            b = WaitForPinVoltageAbsoluteError(h, pinToTestIndex, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead);
                            b &= WaitForPinVoltageAbsoluteError(h, LoopBackConnectedPin(pinToTestIndex), ((faultyPinMask >> LoopBackConnectedPin(pinToTestIndex)) & 0x1) != 0, ref voltageRead2);
                            if (((pioHigh >> (pinToTestIndex - 1)) & 0x1) != 0)
                            {
                                incorrectlyHighMask |= (1 << pinToTestIndex);
                            }
                            if (((pioHigh >> (LoopBackConnectedPin(pinToTestIndex) - 1)) & 0x1) != 0)
                            {
                                incorrectlyHighMask |= (1 << LoopBackConnectedPin(pinToTestIndex));
                            }
                        }
                        else
                        {
                            b = WaitForPinVoltagePercentError(h, pinToTestIndex, 3300, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead);
                            b &= WaitForPinVoltagePercentError(h, LoopBackConnectedPin(pinToTestIndex), 3300, ((faultyPinMask >> LoopBackConnectedPin(pinToTestIndex)) & 0x1) != 0, ref voltageRead2);
                        }
                        // One failing read marks both pins of the pair as faulty and in error,
                        // because the pair is reported as a unit.
                        if (!b)
                        {
                            AppendError("Pin pair {0}/{1} incorrectly read back {2}mV/{3}mV when pin {4} was set to drive {5}mV with all other unconnected pins set to drive 0mV", pinToTestIndex, LoopBackConnectedPin(pinToTestIndex), voltageRead, voltageRead2, pinNumber, 3300);
                            int mask = 1 << pinToTestIndex;
                            errorMask |= ((1 << LoopBackConnectedPin(pinToTestIndex)) | mask);
                            faultyPinMask |= mask;
                            int mask2 = (1 << LoopBackConnectedPin(pinToTestIndex));
                            faultyPinMask |= mask2;
                        }
                    }
                }
            }
            // Phase 2 uses the same pin selection as phase 1 with the levels swapped, so a pin
            // that follows the tested pin in both phases can be told apart from one stuck at one
            // level.
            PinMap.PinMapping allHigh = new PinMap.PinMapping(true);
            for (int i = 0; i < MaxPins; i++)
            {
                if ((!IsFixedPin(i + 1)) && ((!Params.HaveLoopBack) || ((i + 1) != LoopBackConnectedPin(pinNumber))))
                {
                    allHigh.Pins[i].Usage = PinMap.PinUsage.OutputPullHigh;
                    allHigh.Pins[i].Strength = PinMap.DriveStrength.fourDot7KOhm;
                    allHigh.Pins[i].Slew = PinMap.SlewRate.Normal;
                    allHigh.Pins[i].InputVoltage = PinMap.PinInputVoltage.ThreePointThreeVolts;
                }
            }
            allHigh.Pins[pinNumber - 1].Usage = PinMap.PinUsage.OutputPullLow;
            allHigh.Pins[pinNumber - 1].Strength = PinMap.DriveStrength.twentyKOhms;
            allHigh.OutputVoltageBank1 = 3300;
            allHigh.OutputVoltageBank2 = 3300;
            h.SetupPinMap(allHigh, false);
            Thread.Sleep(20);
            EnsureLedFlashingManual();
            uint pioLow = h.PioRead();
            int incorrectlyLowMask = 0;
            {
                for (int pinToTestIndex = 1; pinToTestIndex <= MaxPins; ++pinToTestIndex)
                {
                    if (IsFixedPin(pinToTestIndex))
                    {
                        continue;
                    }
                    /* if we are looping back, then we will be testing two pins. But we only need to test each pair once, so skip the "upper" ones */
                    if (!Params.HaveLoopBack)
                    {
                        // The pin under test is now expected near 0 V. The continue skips the 3300
                        // mV check meant for the other pins.
                        if (pinToTestIndex == pinNumber)
                        {
                            if (!WaitForPinVoltageAbsoluteError(h, pinToTestIndex, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead))
                            {
                                AppendError("Pin {0} incorrectly read back {1}mV when set to drive 0mV with all other pins set to drive {3}mV", pinToTestIndex, voltageRead, pinNumber, 3300);
                                int voltageMask = 1 << pinToTestIndex;
                                errorMask |= voltageMask;
                                faultyPinMask |= voltageMask;
                            }
                            continue;
                        }
                        if (!WaitForPinVoltagePercentError(h, pinToTestIndex, 3300, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead))
                        {
                            AppendError("Pin {0} incorrectly read back {1}mV when pin {2} was set to drive 0mV with all other pins set to drive {3}mV", pinToTestIndex, voltageRead, pinNumber, 3300);
                            int voltageMask = (1 << pinToTestIndex);
                            errorMask |= voltageMask;
                            faultyPinMask |= voltageMask;
                        }
                        else if (((pioLow >> (pinToTestIndex - 1)) & 0x1) == 0)
                        {
                            incorrectlyLowMask |= (1 << pinToTestIndex);
                        }
                    }
                    else
                    {
                        if (pinToTestIndex < LoopBackConnectedPin(pinToTestIndex))
                        {
                            bool b2;
                            // The pair holding the tested pin must now read near 0 V. Other pairs
                            // must be near 3300 mV and have their digital bits checked.
                            if ((pinToTestIndex == pinNumber) || (pinToTestIndex == LoopBackConnectedPin(pinNumber)))
                            {
                                b2 = WaitForPinVoltageAbsoluteError(h, pinToTestIndex, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead);
                                b2 &= WaitForPinVoltageAbsoluteError(h, LoopBackConnectedPin(pinToTestIndex), ((faultyPinMask >> LoopBackConnectedPin(pinToTestIndex)) & 0x1) != 0, ref voltageRead2);
                            }
                            else
                            {
                                b2 = WaitForPinVoltagePercentError(h, pinToTestIndex, 3300, ((faultyPinMask >> pinToTestIndex) & 0x1) != 0, ref voltageRead);
                                b2 &= WaitForPinVoltagePercentError(h, LoopBackConnectedPin(pinToTestIndex), 3300, ((faultyPinMask >> LoopBackConnectedPin(pinToTestIndex)) & 0x1) != 0, ref voltageRead2);
                                if (((pioLow >> (pinToTestIndex - 1)) & 0x1) == 0)
                                {
                                    incorrectlyLowMask |= (1 << pinToTestIndex);
                                }
                                if (((pioLow >> (LoopBackConnectedPin(pinToTestIndex) - 1)) & 0x1) == 0)
                                {
                                    incorrectlyLowMask |= (1 << LoopBackConnectedPin(pinToTestIndex));
                                }
                            }
                            if (!b2)
                            {
                                AppendError("Pin pair {0}/{1} incorrectly read back {2}mV/{3}mV when pin {4} was set to drive 0mV with all other unconnected pins set to drive {5}mV", pinToTestIndex, LoopBackConnectedPin(pinToTestIndex), voltageRead, voltageRead2, pinNumber, 3300);
                                int mask = (1 << pinToTestIndex);
                                errorMask |= ((1 << LoopBackConnectedPin(pinToTestIndex)) | mask);
                                faultyPinMask |= mask;
                                int mask2 = (1 << LoopBackConnectedPin(pinToTestIndex));
                                faultyPinMask |= mask2;
                            }
                        }
                    }
                }
            }
            // Pins already reported with a voltage error are cleared from both digital masks, so
            // they do not also get a short or stuck message. For example, if errorMask has bit 4
            // set and incorrectlyHighMask also has bit 4 set, bit 4 is cleared from
            // incorrectlyHighMask.
            int inverseErrorMask = ~errorMask;
            incorrectlyHighMask &= inverseErrorMask;
            incorrectlyLowMask &= inverseErrorMask;
            // A pin wrong in both phases followed the tested pin both times, so it is reported as
            // shorted to it. A pin wrong only in phase 2 read low while driven high, so it is
            // reported as stuck low. A pin wrong only in phase 1 is reported as stuck high.
            for (int pinIndex = 1; pinIndex <= MaxPins; pinIndex++)
            {
                int bitIsIncorrectlyLow = (int)((incorrectlyLowMask >> pinIndex) & 0x1);
                if (bitIsIncorrectlyLow != 0 && (((incorrectlyHighMask >> pinIndex) & 0x1) != 0))
                {
                    AppendError("Pin {0} is shorted to pin {1}", pinNumber, pinIndex);
                }
                else if (bitIsIncorrectlyLow != 0)
                {
                    AppendError("Pin {0} is stuck low when running toggle pin test on pin {1}", pinIndex, pinNumber);
                }
                else if (((incorrectlyHighMask >> pinIndex) & 0x1) != 0)
                {
                    AppendError("Pin {0} is stuck high when running toggle pin test on pin {1}", pinIndex, pinNumber);
                }
            }
            // The test fails if any mask still has a bit set, including pins reported only through
            // errorMask.
            if ((incorrectlyHighMask == 0) && (incorrectlyLowMask == 0) && (errorMask == 0))
            {
            }
            else
            {
                throw new XJLinkTestFailedException();
            }
        }

        /// <summary>
        /// Appended after a pin failure in the per-combination check so the message names the bank
        /// voltage and the drive termination that were in use.
        /// </summary>
        private void AppendDriveBankDetails(PinMap.DriveStrength strength, int bankVoltage)
        {
            AppendError("Pin was set/read with a bank voltage of {0}mV and a drive termination {1}.", bankVoltage, EnumStringAttribute.ToString(strength));
        }

        /// <summary>
        /// Takes one reading first and returns true at once if it is within tolerance. Otherwise it
        /// re-reads in a tight loop with no delay, and returns true on the first reading within
        /// tolerance. It returns false once the elapsed time passes ShortTimeout or Timeout.
        /// voltageRead always holds the latest reading, so callers can put it in their error
        /// messages.
        /// </summary>
        private bool WaitForPinVoltagePercentError(HardwareHandle h, int pinNumber, int targetVoltage, bool useShortTimeout, ref int voltageRead)
        {

            DateTime now = DateTime.Now;
            DateTime lastUpdateTime = DateTime.Now;
            uint tVoltage = h.GetPinVoltage((uint)pinNumber);
            voltageRead = (int)tVoltage;
            if (GetPercentageError((int)tVoltage, targetVoltage) >= PinVoltageMaxPercentageError)
            {
                // Elapsed time is measured as the time of the last read minus the start time, so a
                // read may still happen just after the limit is reached.
                while ((lastUpdateTime - now) <= (useShortTimeout ? ShortTimeout : Timeout))
                {
                    lastUpdateTime = DateTime.Now;
                    uint tVoltage2 = h.GetPinVoltage((uint)pinNumber);
                    voltageRead = (int)tVoltage2;
                    if (GetPercentageError((int)tVoltage2, targetVoltage) >= PinVoltageMaxPercentageError)
                    {
                        continue;
                    }
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same polling scheme as the percentage check, except that a reading passes when it is
        /// below VoltageAbsoluteError millivolts.
        /// </summary>
        private bool WaitForPinVoltageAbsoluteError(HardwareHandle h, int pinNumber, bool useShortTimeout, ref int voltageRead)
        {

            DateTime now = DateTime.Now;
            DateTime lastUpdateTime = DateTime.Now;
            uint tVoltage = h.GetPinVoltage((uint)pinNumber);
            voltageRead = (int)tVoltage;
            if (Math.Abs((int)tVoltage) >= VoltageAbsoluteError)
            {
                while ((lastUpdateTime - now) <= (useShortTimeout ? ShortTimeout : Timeout))
                {
                    lastUpdateTime = DateTime.Now;
                    uint tVoltage2 = h.GetPinVoltage((uint)pinNumber);
                    voltageRead = (int)tVoltage2;
                    if (Math.Abs((int)tVoltage2) >= VoltageAbsoluteError)
                    {
                        continue;
                    }
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
