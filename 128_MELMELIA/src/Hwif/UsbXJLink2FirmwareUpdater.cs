using System;
using System.Diagnostics;
using System.Security.Cryptography;
using MELMELIA.XJLinkManager;

namespace MELMELIA.Hwif
{
    // The XJLink2 USB has a header of 16 bytes, followed by a 4096 byte firmware image, padded to 4096 bytes with 0xaa.
    class UsbXJLink2FirmwareUpdater : FirmwareUpdater
    {
        internal unsafe UsbXJLink2FirmwareUpdater(XJLINK_INFO* xjlink, byte[] image) : base(xjlink, image)
        {
            const byte supported = 1;
            // Asserts that only an XJLink2 USB device reaches this updater.
            Trace.Assert(DeviceType == XJLinkType.XJLink2Usb == (supported != 0));
        }

        protected override void DoWrite(ref RawHandle raw)
        {
            // The firmware is downloaded to the device before any EEPROM write.
            DownloadFirmware(ref raw); // Download the firmware to the XJLink2

            try
            {
                // Write things that are needed to make the XJLink boot to EEPROM
                var idData = new byte[1];
                // The EEPROM boot flag is written first and only switched to 0xc2 after
                // verification, so a failed write does not leave the device booting a partial
                // image.
                idData[0] = 0xff; // Bootcode + Not MELMELIA + not latched buffer
                raw.WriteEeprom(EepromAddress.IdData, idData);

                idData[0] = 0x41; // UART options 
                raw.WriteEeprom(EepromAddress.ConfigByte, idData);

                // Create a new image with the correct padding, and write to EEPROM
                var paddedImage = new byte[4096];
                // Unused bytes after the image are filled with 0xaa, so the stored data and
                // checksum always cover all 4096 bytes.
                for (int n = 0; n < paddedImage.Length; ++n)
                    paddedImage[n] = 0xaa;
                // Copies everything after the 16-byte header; for a 4096-byte image that is 4080
                // bytes, leaving the last 16 bytes as 0xaa.
                Array.Copy(m_image, 16, paddedImage, 0,
                           m_image.Length - 16);
                raw.WriteEeprom(EepromAddress.Firmware, paddedImage);

                // Store the checksum of the padded image
                var md5 = new MD5CryptoServiceProvider();
                // The MD5 is taken over the padded 4096 bytes, not the raw image.
                var checksum = md5.ComputeHash(paddedImage);
                raw.WriteEeprom(EepromAddress.FirmwareChecksum, checksum);

                // Check that the image has been written correctly by reading it back
                var readData = raw.ReadEeprom(EepromAddress.Firmware, (ushort)paddedImage.Length);
                // Read-back is compared byte by byte; any mismatch aborts before the boot flag is
                // set.
                for (int n = 0; n < readData.Length; ++n)
                    if (paddedImage[n] != readData[n])
                        throw new HardwareException("Failed to verify firmware");

                // Now, make the XJLink boot from the firmware in the EEPROM (not from VMMC)
                idData[0] = 0xc2;
                raw.WriteEeprom(EepromAddress.IdData, idData);
            }
            catch (ArgumentException e)
            {
                // Argument errors from the EEPROM calls are rethrown as HardwareException with the
                // original kept as the inner exception.
                throw new HardwareException("Failed to update the firmware: " + e.Message, e);
            }
        }

        protected override void Validate(ref RawHandle raw)
        {
            base.Validate(ref raw);

            int length = m_image.Length;
            if (length < 512)
            {
                throw new HardwareException("Invalid firmware image");
            }
            // 4096 bytes is the upper bound checked here; the write copies the image minus its
            // 16-byte header into a 4096-byte buffer.
            if (length > 4096)
            {
                throw new HardwareException("Invalid firmware image: too large");
            }

            // Check that the image is a USB image
            if (GetHeaderTag() == "XJLINK2")
            {
                var raw2 = raw as RawXJLink2Handle;
                if (!Force)
                {
                    int currentFirmwareVersion = raw2.GetIntFirmwareVersion();
                    // The new version is the single byte at offset 7 of the image header.
                    int newFirmwareVersion = m_image[7];
                    if (currentFirmwareVersion > newFirmwareVersion)
                        throw new HardwareException(
                            "The XJLink already contains version {0} of the firmware, which is more recent that the one to be programmed (version {1})",
                            currentFirmwareVersion,
                            newFirmwareVersion);
                    if (currentFirmwareVersion == newFirmwareVersion)
                        throw new HardwareException(
                            "The XJLink already contains version {0} of the firmware",
                            currentFirmwareVersion);
                }
            }
            else
                throw new HardwareException("Invalid firmware image for an XJLink2");
        }
    }
}
