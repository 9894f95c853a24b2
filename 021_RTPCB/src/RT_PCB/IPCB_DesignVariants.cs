/*
 * Declares a COM interface over a set of design variants: the current one, a count with lookup by
 * int index, and lookup by name or by ID, each result returned as an IPCB_DesignVariant interface
 * pointer.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro;
using Melnotro.Common;

using Basic;

namespace RT_PCB
{
    [Guid("9E4E6451-9E99-434F-B512-170F0D44A2CF")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DesignVariants
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DesignVariant GetCurrent();

        int GetCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DesignVariant GetDesignVariant(int argIndex);

        /// <summary>
        /// The [In] string is copied to the callee only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DesignVariant GetDesignVariantByName([In] String argVariantName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DesignVariant GetDesignVariantByID([In] String argVariantID);
    }
}
