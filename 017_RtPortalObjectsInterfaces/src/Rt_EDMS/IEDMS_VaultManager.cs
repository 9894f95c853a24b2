/*
 * COM-visible contract for a vault registry that creates, adds, removes and looks up installed
 * vaults, and exposes LAN discovery and connection calls. It is an IUnknown-based interface, so
 * native callers see its methods in declaration order and members must not be reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("E9CECB30-5517-4311-8904-9BD76F005481")]
    public interface IEDMS_VaultManager
    {
        /// <summary>
        /// Booleans here are marshaled as one byte and strings as COM BSTRs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_Vault CreateVault([MarshalAs(UnmanagedType.BStr)]string argVaultTypeID, [MarshalAs(UnmanagedType.I1)]bool argEnabled, [MarshalAs(UnmanagedType.BStr)]string argParameters);
        void AddVault([MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault);
        /// <summary>
        /// Works with GetInstalledVault, which takes an integer index into the installed vaults.
        /// </summary>
        int GetInstalledVaultCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_Vault GetInstalledVault(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_Vault GetInstalledVaultByGUID([In, MarshalAs(UnmanagedType.BStr)]string argGUID);
        void ConfigureInstalledVaults();
        void RemoveVault([MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault);
        void DiscoverVaultsOnLAN([MarshalAs(UnmanagedType.I1)]bool argWait);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_Vault GetFirstEnterpriseVault();
        void VaultConnected([In, MarshalAs(UnmanagedType.BStr)]string argVaultGUID);
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_Vault GetEnterpriseVault();
        void ConnectToContentVault();
    }
}
