/*
 * Checks and writes firmware for a PXI XJLink2. Validate applies the base checks, a minimum size
 * of 512 bytes and the "XJK2PXI" header tag. Unless Force is set, it also rejects an image whose
 * version byte is not newer than the device's firmware. DoWrite strips the 8-byte header, parses
 * the rest as a Xilinx bit file, and writes only its data section to the firmware EEPROM area.
 */
using System;
using System.Diagnostics;
using MELMELIA.BitFile;
using MELMELIA.XJLinkManager;

namespace MELMELIA.Hwif
{
    // The XJLink2PXI has a header of 8 bytes, followed by a Xilinx .bit file. So need to remove the header, and extract the firmware from the .bit file (which removes
    // some header content from the .bit file.
    class PxiXJLink2FirmwareUpdater : FirmwareUpdater
    {
        internal unsafe PxiXJLink2FirmwareUpdater(XJLINK_INFO* xjlink, byte[] image)
            : base(xjlink, image)
        {
            const byte supported = 1;
            // This reduces to asserting that DeviceType is XJLink2Pxi, because comparing with the
            // constant true changes nothing.
            Trace.Assert(DeviceType == XJLinkType.XJLink2Pxi == (supported != 0));
        }

        /// <exception cref="HardwareException">Throw if Bit-file cannot be parsed.</exception>
        protected override void DoWrite(ref RawHandle raw)
        {
            try
            {
                // This drops the 8-byte header. An image shorter than 8 bytes would give a
                // negative length, but Validate's 512-byte minimum excludes such images.
                var imageWithoutHeader = new byte[m_image.Length - 8];
                Array.Copy(m_image, 8, imageWithoutHeader, 0, imageWithoutHeader.Length);
                var bitFile = new XilinxBitFileParser(imageWithoutHeader);
                bitFile.Parse();

                uint firmwareLength = bitFile.DataLength;
                var firmware = new byte[firmwareLength];
                // DataOffset indexes into the stripped array. For example, an offset of 100 and a
                // length of 3000 copy bytes 100 to 3099.
                Array.Copy(imageWithoutHeader, bitFile.DataOffset, firmware, 0, firmware.Length);

                raw.WriteEeprom(EepromAddress.Firmware, firmware);
            }
            catch (BitFileException e)
            {
                // Only parse failures are wrapped here, so exceptions from WriteEeprom propagate
                // unchanged.
                throw new HardwareException("Failed to parse the firmware file: {0}", e.Message);
            }
        }

        protected override void Validate(ref RawHandle raw)
        {
            base.Validate(ref raw);

            if (m_image.Length < 512)
            {
                throw new HardwareException("Invalid firmware image");
            }

            // Check that the image is a PXI image
            if (GetHeaderTag() == "XJK2PXI")
            {
                var raw2 = raw as RawXJLink2Handle;
                if (!Force)
                {
                    int currentFirmwareVersion = raw2.GetIntFirmwareVersion();
                    // Byte 7 of the header holds the image's version. Equal versions are rejected
                    // too, so reflashing the same version needs Force.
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
                throw new HardwareException("Invalid firmware image for an XJLink2 PXI");
        }
    }
}
