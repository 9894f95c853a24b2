/*
 * COM-visible factory contract that takes a vault interface pointer and hands back a client
 * interface pointer built for that vault.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    [Guid("9A06DAD7-E204-4BD1-B337-DADDB83206D2")]
    public interface IEDMS_VaultClientFactory
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDMS_VaultClient CreateVaultClient([In, MarshalAs(UnmanagedType.Interface)]IEDMS_Vault argVault);
    }
}
