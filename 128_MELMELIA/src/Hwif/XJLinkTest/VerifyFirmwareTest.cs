/*
 * Reads 4096 bytes of firmware from the EEPROM, computes their MD5 hash, and compares it byte by
 * byte with the checksum stored at a separate EEPROM address. The first mismatching byte appends
 * an error and throws XJLinkTestFailedException. The test reports support only for XJLink2Usb
 * links.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Windows.Forms;

using MELMELIA.CommonCS;
using MELMELIA.Hwif.BitFile;

namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("Verify Firmware test")]
    internal class VerifyFirmwareTest : XJLinkTestItem
    {
        public override bool SupportsXJLink(XJLink link)
        {
            return link.Type == XJLinkType.XJLink2Usb;
        }

        protected override void RunTestSpecific()
        {
            using (RawHwHandle h = OpenRawHandle())
            {
                byte[] firmware = h.ReadEeprom(EepromAddress.Firmware, 4096);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] checkSum = md5.ComputeHash(firmware);
                // The stored checksum is read with the hash's own length, 16 bytes for MD5, so the
                // loop index stays within both arrays.
                byte[] stashedSum = h.ReadEeprom(EepromAddress.FirmwareChecksum, (ushort)checkSum.Length);
                for (int i = 0; i < checkSum.Length; ++i)
                {
                    if (checkSum[i] != stashedSum[i])
                    {
                        AppendError("Read incorrect firmware checksum. Firmware may be corrupt.");
                        throw new XJLinkTestFailedException();
                    };
                }
            }
        }
    }
}
