using MELMELIA.Hwif;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// The access checks in the form the target statements (TargetJtag) call them: with the licence
    /// check and TRST wait named.
    /// </summary>
    internal static class RuntimeJtagChecks
    {
        /// <summary>
        /// Checks the JTAG access; with <paramref name="validateLicense"/> the XJLink in use must
        /// also hold the XJLink licence and an XJEase licence.
        /// </summary>
        public static void CheckJtagAccess(this IRuntimeJtag jtag, bool validateLicense)
        {
            if (validateLicense)
            {
                var hwif = jtag.Chain.Hwif;
                bool authOk = hwif != null &&
                              (bool)Licensing.Checkout(hwif.SerialNumber, AuthModule.XJLink) &&
                              ((bool)Licensing.Checkout(AuthModule.XJEase) || (bool)Licensing.Checkout(AuthModule.XJEaseUnlimited));
                if (!authOk)
                    throw new LicensingException("You do not have a licence to run XJEase code.");
            }

            jtag.CheckJtagAccess();
        }

        /// <summary>
        /// Validates the operation; with <paramref name="waitForTrstHigh"/> it may not run while the
        /// hardware holds TRST (a test-reset sequence is running).
        /// </summary>
        public static void ValidateOperation(this IRuntimeJtag jtag, string opDescription, bool waitForTrstHigh, bool senseCarrierDetect)
        {
            jtag.ValidateOperation(opDescription);
            if (waitForTrstHigh && jtag.Chain.Hwif != null && jtag.Chain.Hwif.InTrst)
                throw new XJEaseRuntimeException($"Cannot {opDescription} while TRST is held low.");
        }
    }
}
