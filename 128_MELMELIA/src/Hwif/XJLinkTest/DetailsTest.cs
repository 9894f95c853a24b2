/*
 * Prints a report of the connected XJLink/2: the start time, loopback flag, software, firmware,
 * hardware and driver versions, serial number, FPGA version and PCB ID, then each authorisation
 * code with its expiry and modules, and finally the maintenance expiry. One handle serves both
 * FPGA status register reads, and the test only writes output, recording no errors of its own.
 */
using System;
using System.Globalization;
using System.Text;
using MELMELIA.Hwif.XJLink2;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// A simple test that prints out control/device details.
    /// </summary>
    [XJLinkTestName("Details")]
    class DetailsTest : XJLinkTestItem
    {
        protected override void RunTestSpecific()
        {
            using (XJLink2Handle hh = OpenHandle())
            {
                ushort pcbVersion = hh.ReadFpgaStatusRegister(XJLink2.StatusRegister.PcbVersion, false);
                // The invariant culture keeps day and month names fixed whatever the machine's
                // locale, and K appends the local offset from UTC.
                OutputText($"Started: {DateTime.Now.ToString("ddd, dd MMM yyyy HH':'mm':'ss K",
                    CultureInfo.InvariantCulture)}");

                ushort fpgaVersion = hh.ReadFpgaStatusRegister(XJLink2.StatusRegister.FpgaVersion, false);

                OutputText($"Loopback present: {(Params.HaveLoopBack ? "Yes" : "No")}");
                OutputText($"MELMELIA version: {Common.MelmeliaVersion.CurrentString}");
                OutputText($"Serial number: {Link.SerialNumber}");
                // Unpacks the register as low byte, then bits 8-11, then bits 12-15, so 0x2305
                // prints as 5.3.2.
                OutputText($"FPGA version: " +
                           $"{(ushort)(fpgaVersion & 0x00FF)}." +
                           $"{(ushort)((fpgaVersion & 0x0F00) >> 8)}." +
                           $"{(ushort)(fpgaVersion >> 12)}");
                OutputText($"Firmware: {Link.FirmwareVersion}");
                OutputText($"Hardware: {Link.HardwareVersion}");
                OutputText($"Driver: {Link.DriverVersion}");
                OutputText($"PCB ID: 0x{pcbVersion:X2}");
                OutputText("");

                foreach (AuthCode authCode in Link.AuthCodes)
                {
                    OutputText($"Authcode: {authCode}");

                    const string neverExpires = "Never";
                    OutputText($"    Expires: {(authCode.Expires == XJLink.ExpiryNever ? neverExpires : authCode.Expires.ToShortDateString())}");

                    // Wrapping the single code in an array makes the Modules line list what
                    // XJLinkAuthInfo gives for this code alone rather than for all codes together.
                    AuthCode[] authCodeArray = {authCode};
                    var authInfo = new XJLinkAuthInfo(authCodeArray);

                    var modules = new StringBuilder();
                    foreach (ModuleAuthInfo moduleInfo in authInfo.Modules)
                    {
                        // The separator goes before every name but the first; a code with no
                        // modules prints an empty list.
                        if (modules.Length > 0)
                        {
                            modules.Append(", ");
                        }

                        modules.Append(moduleInfo.Description);
                    }

                    OutputText($"    Modules: {modules}");
                }

                const string neverExpired = "N/A";
                DateTime maintExpiry = Link.MaintenanceExpiry;
                string statusDesc;
                // Invalid is checked before Never, and any other value prints as a short date in
                // the current culture.
                if (maintExpiry == XJLink.ExpiryInvalid)
                {
                    statusDesc = "Invalid";
                }
                else if (maintExpiry == XJLink.ExpiryNever)
                {
                    statusDesc = neverExpired;
                }
                else
                {
                    statusDesc = maintExpiry.ToShortDateString();
                }

                OutputText($"Maintenance expiry: {statusDesc}");
            }

            // Keeps this test object reachable until the handle has been disposed.
            GC.KeepAlive(this);
        }
    }
}
