using System;
using MELMELIA.BitFile;
using MELMELIA.BitFile.Xjf;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Firmware updater for the USB XJLink2. DoWrite programs the microcontroller firmware and then
    /// the PLL.
    /// </summary>
    class UsbXJLink2FirmwareUpdater : FirmwareUpdater
    {
        private byte[] m_image;

        internal UsbXJLink2FirmwareUpdater(XJLink xjlink, IFirmwareArchive archive)
            : base(xjlink, archive)
        {
            bool succeeded = false;
            try
            {
                System.Diagnostics.Trace.Assert(this.DeviceType == XJLinkType.XJLink2Usb);
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    Dispose(true);
                }
            }
        }

        protected override void DoWrite(ref RawHandle raw)
        {
            // ProgramPll runs only if ProgramFirmware completed without throwing.
            ProgramFirmware(ref raw);
            ProgramPll(raw as RawXJLink2Handle);
            GC.KeepAlive(this);
        }

        protected override void Validate(ref RawHandle raw)
        {
            try
            {
                {
                    this.m_image = this.m_archive.GetImage(DeviceVariant.Default);

                    int size = this.m_image.Length;
                    if (size < 512)
                    {
                        throw new HardwareException("Invalid firmware image");
                    }
                    // Images must be 512 to 4104 bytes. The first 8 bytes are skipped and the rest
                    // has to fit the 4096-byte EEPROM buffer, for example 4104 - 8 = 4096.
                    if (size > 4 * 1024 + 8)
                    {
                        throw new HardwareException("Invalid firmware image: too large");
                    }
                }
                base.Validate(ref raw);
            }
            catch (FirmwareFormatException ex)
            {
                throw new HardwareException(ex.Message, ex);
            }
        }

        private void ProgramFirmware(ref RawHandle raw)
        {
            // We need firmware to load the firmware onto the device. (Yes, this is
            // absurd, that's just how it works!) So load it into the RAM first,
            // and disable the EEPROM on the device.
            DownloadFirmwareToRam(ref raw);

            try
            {
                // Write the action byte, reset sent, disabling the EEPROM.
                var buffer = new byte[1];
                buffer[0] = 0xff;
                raw.WriteEeprom(EepromAddress.IdData, buffer);
                // Config byte should go before resetting as the firmware is not going
                // to use it until it is next reset.
                buffer[0] = 0x41; // Make sure the firmware won't require the PLL
                raw.WriteEeprom(EepromAddress.ConfigByte, buffer);

                // If we don't set the memory to 0xaa the firmware will not see it as
                // valid when the device is reset.
                var newFirmware = new byte[4096];
                var pos = 0;
                while (pos < newFirmware.Length)
                {
                    newFirmware[pos] = 0xaa;
                    ++pos;
                }
                // Image bytes from offset 8 onward are copied. The rest of the 4096 bytes keeps
                // the 0xaa fill.
                var coff = this.m_image.Length - 8;
                Array.Copy(this.m_image, 8, newFirmware, 0, coff);

                raw.WriteEeprom(EepromAddress.Firmware, newFirmware);

                // The checksum covers all 4096 bytes, padding included, so it is computed on this
                // exact buffer.
                using (var md5Hash = new System.Security.Cryptography.MD5CryptoServiceProvider())
                {
                    // Calculate the checksum of the firmware and program that.
                    var md5 = md5Hash.ComputeHash(newFirmware);
                    raw.WriteEeprom(EepromAddress.FirmwareChecksum, md5);

                    // Read back the firmware and check nothing went wrong.
                    var readFirmware = raw.ReadEeprom(EepromAddress.Firmware, (ushort)newFirmware.Length);
                    // Verification happens before the 0xc2 id byte is written. A failed check
                    // therefore leaves the 0xff id written earlier in place.
                    for (pos = 0; pos < readFirmware.Length; ++pos)
                    {
                        if (newFirmware[pos] != readFirmware[pos])
                        {
                            throw new HardwareException("Failed to verify firmware");
                        }
                    }

                    // The firmware is in place and verified so we can
                    // write the id byte to tell the firmware to use it
                    buffer[0] = 0xc2;
                    raw.WriteEeprom(EepromAddress.IdData, buffer);
                }
            }
            catch (ArgumentException ex)
            {
                // ArgumentException from the EEPROM calls is reported as a HardwareException, like
                // other hardware failures.
                throw new HardwareException("Failed to update the firmware: " + ex.Message, ex);
            }
        }

        private void ProgramPll(RawXJLink2Handle raw)
        {
            {
                // The XJLink2 EEPROM ships with the PLL registers set incorrectly, and
                // requires reprogramming. It is just about possible to write them directly
                // but reports indicate that the device may fail to enumerate after rebooting.
                // So program the FPGA with the standard programming pins first.
                // After the clean reset that this results in the PLL should be able to be
                // programmed.
                PinMapping pinmap = PinmapFactory.Create(PinMappingType.Safe, true, PowerFromUsb.No);
                raw.DownloadFpga(pinmap);
                var io = raw;
                var pll = new PllRegisters(io);
                pll.ReadAllCurrentValues();

                PllRegisters.Characterisation currentConfig = pll.Characterise();
                WriteOutput(String.Format("Current PLL values: {0}\r\n", OutputFormatAttribute.ToString(currentConfig)));
                // The PLL is left untouched when it already matches the default values.
                if (currentConfig != PllRegisters.Characterisation.MelmeliaDefault)
                {
                    WriteOutput("Configure PLL registers...");
                    pll.Apply(PllRegisters.MelmeliaDefaultValues);
                    pll.WriteChanges();
                    // Values are read back and checked before they are made persistent, so a
                    // configuration that did not read back correctly is never written to the PLL
                    // EEPROM.
                    pll.ReadAllCurrentValues();
                    if (pll.Characterise() != PllRegisters.Characterisation.MelmeliaDefault)
                    {
                        WriteOutput("Did not read back correctly\r\n");
                        throw new HardwareException("Failed to configure PLL register values");
                    }
                    WriteOutput("Done\r\n");

                    // Program into internal EEPROM, so that the default state of the PLL will be correct if it should ever
                    // be upgraded to a newer firmware using the standard update mechanism that doesn't support
                    // underconstrained FPGA programming.
                    WriteOutput("Program PLL EEPROM...");
                    pll.ProgramEeprom();
                    WriteOutput("Done\r\n");
                }
            }
        }
    }
}
