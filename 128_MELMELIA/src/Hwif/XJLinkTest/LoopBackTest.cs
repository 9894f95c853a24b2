/*
 * Checks a loopback connector by pairing each pin from 1 to 9 with its loopback partner. A first
 * pass drives one pin of each pair low and then high, at every drive strength offered for 3300 mV,
 * and reads the partner back. A second pass drives the two pins against each other and compares
 * their measured voltages. It then sweeps input thresholds to bound each pin's drop. Both passes
 * record faults in one bitmask keyed by pin number, and once both passes finish the run fails with
 * a single listing of the affected pairs.
 */
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("Loop back connector test")]
    class LoopBackTest : XJLinkTestItem
    {
        /// <summary>
        /// Marks the item as needing the loopback connector fitted before it can run.
        /// </summary>
        public LoopBackTest()
        {
            RequiresLoopback = true;
        }

        protected override void RunTestSpecific()
        {
            using(var h = OpenHandle())
            {
                // Cleared at the start so faults from an earlier run of the same instance are not
                // reported again.
                m_errors = 0;

                // PXI+ has a bigger voltage drop
                if (h.Device.HardwareVersion.Major != 7)
                {
                    // The chosen limit is read only by the impedance pass: 40 mV here, 65 mV for
                    // major version 7.
                    m_impedanceTestMaxVoltageDrop = ImpedanceTestMaxVoltageDrop;
                }
                else
                {
                    m_impedanceTestMaxVoltageDrop = ImpedanceTestMaxVoltageDrop_PxiPlus;
                }

                // Each call drives both directions, so a pair is checked from both ends whichever
                // of its pins is visited here.
                for (int i = 1; i < 10; ++i)
                {
                    TestConnection(h, i, LoopBackConnectedPin(i));
                }

                // Runs only after every connection check, so a pair that already failed is
                // measured again and may set the same bit.
                for(int i=1; i<10; ++i)
                {
                    TestOutputImpedance(h, i, LoopBackConnectedPin(i));
                }

                if (m_errors != 0)
                {
                    var msg = new StringBuilder("Found errors on the following pairs of pins: ");
                    bool first = true;
                    // Bit n is set with 1u << n for connector pin n, so bits 1 to 9 hold the pins
                    // visited above and bit 0 is not set by those loops. Example: m_errors = 0x0A
                    // lists pins 1 and 3, each with its partner.
                    for(int i=0; i<10; ++i)
                    {
                        if((m_errors & (1 << i)) != 0)
                        {
                            if(first)
                            {
                                first = false;
                            }
                            else
                            {
                                msg.Append(", ");
                            }
                            msg.AppendFormat("{0}/{1}", i, LoopBackConnectedPin(i));
                        }
                    }
                    msg.Append("\r\n");
                    AppendError(msg.ToString());
                    // The summary is appended before the failure is raised so it is recorded with
                    // the failed run.
                    throw new XJLinkTestFailedException();
                }
            }
        }

        /// <summary>
        /// Checks a single drive strength; both directions always run because each result is stored
        /// before they are combined, so each end can record its own fault.
        /// </summary>
        bool TestConnection(HardwareHandle h, int pin1, int pin2, DriveStrength strength)
        {
            var forward = TestConnectionOneWay(h, pin1, pin2, strength);
            var reverse = TestConnectionOneWay(h, pin2, pin1, strength);
            return forward && reverse;
        }

        /// <summary>
        /// Walks the strengths listed for a 3300 mV bank in the order given and stops at the first
        /// one where either direction fails, so one bad connection is not reported once per
        /// strength.
        /// </summary>
        void TestConnection(HardwareHandle h, int pin1, int pin2)
        {
            foreach (DriveStrength strength in PinMapping.GetAvailableDrives(3300))
            {
                var forward = TestConnectionOneWay(h, pin1, pin2, strength);
                var reverse = TestConnectionOneWay(h, pin2, pin1, strength);

                if(!(forward && reverse))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Configures only pin1 as an output on a fresh mapping and reads the whole port to see
        /// whether pin2 follows. Low is applied first, then the same mapping is switched to high
        /// and applied again. A failure sets the bit for the driving pin, not the reading pin.
        /// Example: pin1 = 3, pin2 = 5 tests mask 1 &lt;&lt; 4 = 0x10 and sets bit 3.
        /// </summary>
        bool TestConnectionOneWay(HardwareHandle h, int pin1, int pin2, DriveStrength strength)
        {
            var pm = new PinMapping(true);
            // Connector pin numbers are 1-based, while Pins and the PIO word are 0-based.
            var p1 = pin1 - 1;
            pm.Pins[p1].Usage = PinUsage.OutputLowLowInit;
            pm.Pins[p1].Strength = strength;
            pm.Pins[p1].Slew = SlewRate.Fast;
            h.SetupPinMap(pm);
            if ((h.PioRead() & (1 << (pin2 - 1))) != 0)
            {
                OutputText("Failed to loopback connections between pins {0} and {1} on MELMELIA connector. Check for 'stuck at' or 'open circuit' pin.", pin1, pin2);
                OutputText("Failed whilst driving pin {0} low, and expecting to read back low on loop back connected pin {1}", pin1, pin2);
                m_errors |= 1u << pin1;
                return false;
            }

            pm.Pins[p1].Usage = PinUsage.OutputHigh;
            h.SetupPinMap(pm);
            if ((h.PioRead() & (1 << (pin2 - 1))) == 0)
            {
                OutputText("Failed to loopback connections between pins {0} and {1} on MELMELIA connector. Check for 'stuck at' or 'open circuit' pin.", pin1, pin2);
                OutputText("Failed whilst driving pin {0} high, and expecting to read back high on loop back connected pin {1}", pin1, pin2);
                m_errors |= 1u << pin1;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Drives the pair against each other at D34 with both banks at 3300 mV and compares the
        /// two readings. A difference above the chosen limit fails at once. Readings that both lie
        /// within 1000 to 1700 mV go on to a threshold sweep, and anything else is reported as an
        /// imbalance. Every failure sets the bit for pin1.
        /// </summary>
        void TestOutputImpedance(HardwareHandle h, int pin1, int pin2)
        {
            var pm = new PinMapping(true);
            var p1 = pin1 - 1;
            var p2 = pin2 - 1;
            pm.Pins[p1].Usage = PinUsage.OutputLowLowInit;
            pm.Pins[p1].Strength = DriveStrength.D34;
            pm.Pins[p1].Slew = SlewRate.Fast;
            pm.Pins[p1].InputVoltage = PinInputVoltage.DefinedByBank;
            pm.Pins[p2].Usage = PinUsage.OutputHigh;
            pm.Pins[p2].Strength = DriveStrength.D34;
            pm.Pins[p2].Slew = SlewRate.Fast;
            pm.Pins[p2].InputVoltage = PinInputVoltage.DefinedByBank;
            pm.OutputVoltageBank1 = 3300;
            pm.OutputVoltageBank2 = 3300;
            h.SetupPinMap(pm);
            var v1 = (int)h.GetPinVoltage((uint)pin1);
            var v2 = (int)h.GetPinVoltage((uint)pin2);
            OutputText("Driving pin {0} low, and pin {1} high; read {2}mV and {3}mV", pin1, pin2, v1, v2);

            // Check for pins stuck together
            var difference = v1 - v2;
            // Example: readings of 1620 mV and 1680 mV differ by 60 mV, which fails against the 40
            // mV limit but passes the 65 mV one.
            if(Math.Abs(difference) > m_impedanceTestMaxVoltageDrop)
            {
                OutputText("    Loopback between pins {0} and {1} detected a voltage drop of {2}mV between the pins.", pin1, pin2, Math.Abs(difference));
                OutputText("    Failed whilst driving pin {0} low, and pin {1} high with lowest drive strength.", pin1, pin2);
                m_errors |= (1u << pin1);
                return;
            }

            // Check for excessive output impedance
            if(Math.Min(v1, v2) >= 1000 &&
               Math.Max(v1, v2) <= 1700)
            {
                // Pins may be different voltages - map these pins to the correct input.
                byte bank;
                // The bank comparison only feeds the assertion below, which requires the two pins
                // of a pair to sit in different banks.
                if(XJLink2Handle.GetBankForPin(pin1) == XJLink2Handle.GetBankForPin(pin2))
                {
                    bank = 0;
                }
                else
                {
                    bank = 1;
                }

                Trace.Assert(bank != 0);
                int lp10 = 0;
                int hp9 = 0;
                bool low1Valid = false;
                bool high2Valid = false;
                // Offsets step by 20 mV up to 1000 mV, so there are at most 50 passes;
                // minimusThreshold always equals v1 minus the current offset.
                int threshold = 20;
                int minimusThreshold = v1 - threshold;
                while(threshold <= 1000)
                {
                    // Pin1's bank gets a threshold below v1, so the low-driven pin reading high
                    // shows it is above that level. Pin2's bank gets a threshold above v2, so
                    // reading low shows the reverse. Values are clamped to 0..3300 mV. Example: v1
                    // = 1500 and v2 = 1560 at offset 20 give 1480 and 1580.
                    if (XJLink2Handle.GetBankForPin(pin1) == 0)
                    {
                        pm.InputVoltageThresholdBank1 = Math.Max(minimusThreshold, 0);
                        pm.InputVoltageThresholdBank2 = Math.Min(threshold + v2, 3300);
                    }
                    else
                    {
                        pm.InputVoltageThresholdBank1 = Math.Min(threshold + v2, 3300);
                        pm.InputVoltageThresholdBank2 = Math.Max(minimusThreshold, 0);
                    }
                    h.SetupPinMap(pm);
                    // Waits 50 ms after each threshold change before sampling the port.
                    Module1.Sleep(50);
                    var pio = h.PioRead();
                    // Each value is latched before its flag is updated, so it holds the offset of
                    // the pass where the pin first switched. If the pin never switches, the value
                    // ends at the last offset tried.
                    lp10 = low1Valid ? lp10 : threshold;
                    hp9 = high2Valid ? hp9 : threshold;
                    low1Valid |= (pio & (1 << (pin1 - 1))) != 0;
                    high2Valid |= (pio & (1 << (pin2 - 1))) == 0;
                    if(low1Valid && high2Valid)
                    {
                        // We're done with the loop
                        break;
                    }

                    threshold += 20;
                    minimusThreshold -= 20;
                }

                // Passes only when both pins switched within 300 mV of their measured voltages.
                if (low1Valid && high2Valid && lp10 <= 300 && hp9 <= 300)
                {
                    OutputText("    Pin {0} detected a voltage drop of {1} {2}mV.", pin1, "under", lp10);
                    OutputText("    Pin {0} detected a voltage drop of {1} {2}mV.", pin2, "under", hp9);
                    GC.KeepAlive(this);
                }
                else
                {
                    OutputText("    Loopback between pins {0} and {1} detected an excessive output voltage drop.", pin1, pin2);
                    OutputText("    Failed whilst driving pin {0} low, and pin {1} high with lowest drive strength.", pin1, pin2);
                    // "under" is used for a pin that switched, and "at least" for one that never
                    // did, whose figure is the last offset tried.
                    OutputText("    Pin {0} detected a voltage drop of {1} {2}mV.", pin1, low1Valid ? "under" : "at least", lp10);
                    OutputText("    Pin {0} detected a voltage drop of {1} {2}mV.", pin2, high2Valid ? "under" : "at least", hp9);
                    m_errors |= (1u << pin1);
                    GC.KeepAlive(this);
                }
            }
            else
            {
                // Reached when the difference is within the limit but either reading falls outside
                // 1000 to 1700 mV.
                OutputText("    Loopback between pins {0} and {1} detected a drive strength imbalance between the pins.", pin1, pin2, Math.Abs(difference));
                OutputText("    Failed whilst driving pin {0} low, and pin {1} high with lowest drive strength.", pin1, pin2);
                OutputText("    Read {0}mV and {1}mV.", v1, v2);
                m_errors |= (1u << pin1);
            }
        }

        /// <summary>
        /// Sets the same per-pin bit as the checks above.
        /// </summary>
        void SetError(int pin1)
        {
            m_errors |= 1u << pin1;
        }

        /// <summary>
        /// Failure bitmask with bit n for connector pin n; any non-zero value fails the run.
        /// </summary>
        uint m_errors;
        /// <summary>
        /// Limit in mV for the absolute difference between the pair's readings, set per run from
        /// the hardware major version.
        /// </summary>
        int m_impedanceTestMaxVoltageDrop;
        const int ImpedanceTestMaxVoltageDrop = 40;
        const int ImpedanceTestMaxVoltageDrop_PxiPlus = 65;
    }
}
