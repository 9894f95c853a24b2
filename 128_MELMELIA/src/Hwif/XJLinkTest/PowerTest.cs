/*
 * Checks the power outputs on pins 1 and 11 for the two banks. It first confirms both pins read
 * near 0 mV with USB power off, and that they reach 3300 mV when each bank, then both, take USB
 * power. It then sets each bank to every voltage in TestBankVoltages and checks the reading. Which
 * banks are tested comes from two capability bits of the opened device. Every check polls the pin
 * voltage until it is within tolerance or Timeout passes, and the first miss records an error and
 * fails the run.
 */
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;
using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("Power test")]
    class PowerTest : XJLinkTestItem
    {
        /// <summary>
        /// Tolerance in mV for a bank expected to read 0 mV; powered banks use a 3 % tolerance
        /// instead.
        /// </summary>
        const int VoltageAbsoluteError = 10;
        /// <summary>
        /// 1-based connector pin numbers used as each bank's power pin.
        /// </summary>
        const int PowerPinBank1 = 1;
        const int PowerPinBank2 = 11;


        [return: MarshalAs(UnmanagedType.U1)]
        public override bool SupportsXJLink(XJLink link)
        {
            // The item applies when the link reports either power pin, even if only one bank can
            // be tested.
            return (link.Capabilities & (XJLinkCapabilities.HasPowerPin1 | XJLinkCapabilities.HasPowerPin11)) != 0;
        }

        protected override void RunTestSpecific()
        {
            using (var h = OpenHandle())
            {
                // Bits 2 and 3 of the device capability value gate bank 1 and bank 2; when neither
                // is set, only the all-off check runs.
                var testBank1 = ((byte)(((int)h.Device.Capabilities >> 2) & 1)) != 0;
                var testBank2 = ((byte)(((int)h.Device.Capabilities >> 3) & 1)) != 0;
                TestOnOff(h, testBank1, testBank2);
                // Voltages are tested in the order of TestBankVoltages, with bank 1 before bank 2
                // for each.
                foreach (var bankVoltage in TestBankVoltages)
                {
                    if (testBank1)
                    {
                        TestVoltage(h, 1, bankVoltage);
                    }
                    if (testBank2)
                    {
                        TestVoltage(h, 2, bankVoltage);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh mapping that sets only the chosen bank's voltage and routes USB power to
        /// its power pin, then waits 2000 ms before checking. Any bank other than 1 or 2 throws.
        /// </summary>
        void TestVoltage(HardwareHandle h, int bank, int bankVoltage)
        {
            switch (bank)
            {
                case 1:
                case 2:
                    OutputText("Testing bank {0} ({1}mV)", bank, bankVoltage);
                    var pm = new PinMapping(true);
                    if (bank == 1)
                    {
                        pm.OutputVoltageBank1 = bankVoltage;
                        pm.PowerPin1FromUSB = true;
                    }
                    else
                    {
                        pm.OutputVoltageBank2 = bankVoltage;
                        pm.PowerPin11FromUSB = true;
                    }
                    h.SetupPinMap(pm);
                    h.SwitchPower(true);
                    Module1.Sleep(2000);
                    ExpectBankVoltage(h, bank, bankVoltage);
                    GC.KeepAlive(this);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("bank");
            }
        }

        /// <summary>
        /// Reuses one mapping throughout, so pin changes carry over. Pins 1 and 11 start as grounds
        /// driven low, and each bank step turns the other bank's power pin into an input. After
        /// both steps, both pins are inputs for the final check with USB power on both.
        /// </summary>
        void TestOnOff(HardwareHandle h, [MarshalAs(UnmanagedType.U1)] bool testBank1, [MarshalAs(UnmanagedType.U1)] bool testBank2)
        {
            OutputText("Testing turning power on and off");
            var pm = new PinMapping(true);
            pm.OutputVoltageBank1 = 3300;
            pm.OutputVoltageBank2 = 3300;
            SetPinAsGround(pm, 1);
            SetPinAsGround(pm, PowerPinBank2);
            pm.PowerPin1FromUSB = false;
            pm.PowerPin11FromUSB = false;
            h.SetupPinMap(pm);
            h.SwitchPower(true);
            // With USB power off to both pins, each must read under 10 mV in magnitude.
            ExpectBankVoltage(h, 1, 0);
            ExpectBankVoltage(h, 2, 0);

            if (testBank1)
            {
                SetPinAsInput(pm, PowerPinBank2);
                pm.PowerPin1FromUSB = true;
                pm.PowerPin11FromUSB = false;
                h.SetupPinMap(pm);
                h.SwitchPower(true);
                ExpectBankVoltage(h, 1, 3300);
            }

            if (testBank2)
            {
                SetPinAsInput(pm, PowerPinBank1);
                pm.PowerPin1FromUSB = false;
                pm.PowerPin11FromUSB = true;
                h.SetupPinMap(pm);
                h.SwitchPower(true);
                ExpectBankVoltage(h, 2, 3300);
            }

            if (testBank1 && testBank2)
            {
                pm.PowerPin1FromUSB = true;
                pm.PowerPin11FromUSB = true;
                h.SetupPinMap(pm);
                h.SwitchPower(true);
                ExpectBankVoltage(h, 1, 3300);
                ExpectBankVoltage(h, 2, 3300);
            }
        }

        /// <summary>
        /// Polls the bank's power pin with no delay between reads, until the reading is within
        /// tolerance or more than Timeout has passed since the first read. A zero target accepts
        /// readings under 10 mV; any other target needs GetPercentageError under 3. Example: for a
        /// zero target, 9 mV passes and 10 mV keeps polling.
        /// </summary>
        void ExpectBankVoltage(HardwareHandle h, int bank, int voltage)
        {
            switch (bank)
            {
                case 1:
                case 2:
                    var start = DateTime.Now;
                    while (true)
                    {
                        uint readVoltage;
                        int pin;
                        if (bank == 1)
                        {
                            readVoltage = h.GetPinVoltage(1);
                            pin = 1;
                        }
                        else
                        {
                            readVoltage = h.GetPinVoltage(PowerPinBank2);
                            pin = PowerPinBank2;
                        }

                        if (voltage == 0)
                        {
                            if (Math.Abs((int)readVoltage) < VoltageAbsoluteError)
                            {
                                break;
                            }

                            if (DateTime.Now - start > Timeout)
                            {
                                AppendError("Power via pin {0} was turned off. However, voltage of pin {0} was read {1}mV (more than {2}mV from 0mV)",
                                    pin, (int)readVoltage, VoltageAbsoluteError);
                                throw new XJLinkTestFailedException();
                            }
                        }
                        else
                        {
                            if (GetPercentageError((int)readVoltage, voltage) < 3)
                            {
                                break;
                            }

                            if (DateTime.Now - start > Timeout)
                            {
                                AppendError("Power via pin {0} was turned on with bank voltage {1}. However, voltage of pin {0} was read {2}mV (more than {3}% from bank voltage)",
                                    pin, voltage, (int)readVoltage, 3);
                                throw new XJLinkTestFailedException();
                            }
                        }
                    }
                    // Cancellation is checked only once the expected voltage has been seen.
                    CheckCancel();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("bank");
            }
        }

        /// <summary>
        /// Drives the pin low at the D100 strength with fast slew.
        /// </summary>
        void SetPinAsGround(PinMapping pm, int pinNumber)
        {
            var pin = pinNumber - 1;
            pm.Pins[pin].Usage = PinUsage.OutputLowLowInit;
            pm.Pins[pin].Strength = DriveStrength.D100;
            pm.Pins[pin].Slew = SlewRate.Fast;
        }

        /// <summary>
        /// Returns the pin to a plain input with no drive, slew or input-voltage setting.
        /// </summary>
        void SetPinAsInput(PinMapping pm, int pinNumber)
        {
            var pin = pinNumber - 1;
            pm.Pins[pin].Usage = PinUsage.Input;
            pm.Pins[pin].Strength = DriveStrength.Input;
            pm.Pins[pin].Slew = SlewRate.Input;
            pm.Pins[pin].InputVoltage = PinInputVoltage.NotApplicableOrInput;
        }
    }
}
