/*
 * Checks the two I2C devices reached through the link: the PLL vendor register and a PSU voltage
 * register are read on a normal handle, then a raw handle loads the safe pin map into the FPGA,
 * reads every PLL register and compares the result with the expected programming. Failures are
 * recorded with AppendError rather than thrown, so a failed first check does not stop the second.
 */
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// Test that the I2C is accessible (PLL & luxury PSU ICs) and make sure the provisioning of the PLL chip was completed successfully.
    /// </summary>
    [XJLinkTestName("PLL/PSU I2C Accessibility test")]
    class I2CAccessibilityTest : XJLinkTestItem
    {
        protected override void RunTestSpecific()
        {
            ReadI2cValues();
            CheckPllProgramming();
        }

        private void ReadI2cValues()
        {
            using (var h = OpenHandle())
            {
                byte pllCode = h.ReadPllRegisterValue(RegisterAddress.RD_FIXED_VENDOR);

                // Only the low nibble is checked: 0x51 passes, 0x52 fails.
                byte pllRevCode = (byte)(pllCode & 0x0FU);
                if (1 != pllRevCode)
                {
                    AppendError("Failed to read Vendor ID from PLL chip");
                }

                const int RDREG_VOL_ILIMIT = 0x29;
                byte vSet = h.ReadPSURegisterValue(RDREG_VOL_ILIMIT);

                // An all-zeros or all-ones byte is treated as a failed read rather than a real
                // setting.
                if ((vSet == 0x00) || (vSet == 0xff))
                {
                    AppendError("Failed to read main bank voltage from PSU chip");
                }
            }
        }

        private void CheckPllProgramming()
        {
            using (var h = OpenRawHandle())
            {
                //first get pllregisters data while Fpga in Safe Mode.
                var pm = PinmapFactory.Create(PinMappingType.Safe, true, default(PowerFromUsb));
                h.DownloadFpga(pm);

                var pllregs = new PllRegisters(h);
                pllregs.ReadAllCurrentValues();
                var c = pllregs.Characterise();

                OutputText($"PLL register programming: {OutputFormatAttribute.ToString(c)}");

                if (c != PllRegisters.Characterisation.MelmeliaDefault)
                {
                    // Outside a factory test on a USB link, a mismatch is only shown in the output
                    // line above and is not an error.
                    if ((IsFactoryTest)
                        &&
                        (Link.Type == XJLinkType.XJLink2Usb))
                    {
                        AppendError("PLL registers not programmed correctly");

                        for (int i = 0; i < 27; ++i)
                        {
                            var lfr = pllregs[i];
                            var efr = PllRegisters.MelmeliaDefaultValues[i];
                            var rm = PllRegisters.Masks[i];

                            // Only bits set in the mask are compared: with mask 0xF0, values 0x3A
                            // and 0x35 both give 0x30 and are not reported.
                            if ((rm & lfr) != (rm & efr))
                            {
                                AppendError($"  Register 0x{i:X2}:  Value=0x{lfr:X2}  Expected=0x{efr:X2} & 0x{rm:X2}");
                            }
                        }
                    }
                }
            }
        }
    }
}
