/*
 * Declares callback signatures for licence lookups; the network and XJLink variants also return
 * maintenance expiry and auth type through out parameters.
 */
using System;

namespace MELMELIA.Hwif
{
    public delegate void ApcFunc(UIntPtr parameter);
    public delegate AuthCodePurpose GetLicenceAuthType(AuthModule modules);

    /// <summary>
    /// The checkout flag is marshalled to native code as a one-byte boolean.
    /// </summary>
    public delegate LicenceResult GetNetworkAuth(
        AuthModule requiredModules, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool checkout, out DateTime maintenanceExpiry, out AuthCodePurpose authType);

    public delegate AuthModule GetXJLinkAuth(uint serialNo, out DateTime maintenanceExpiry, out AuthCodePurpose authType);
}
