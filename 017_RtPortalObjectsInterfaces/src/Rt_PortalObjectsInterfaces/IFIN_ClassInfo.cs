/*
 * Defines the COM interface for a result object that carries a message, a success flag and one
 * list of exchange rates. The list is handled through count, get-by-index, clear, add and
 * delete-by-index methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("445D9138-5186-4A5D-9909-F41F250525D7")]
    public interface IFIN_ClassInfo : IPRT_Result, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// I1 sends the flag as one byte, instead of the 2-byte VARIANT_BOOL that bool defaults to
        /// on COM interfaces.
        /// </summary>
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();

        int GetExchangeRatesCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IFIN_ExchangeRate GetExchangeRates(int argIndex);

        void ClearExchangeRates();

        /// <summary>
        /// Accepts any IPortalObject; the signature does not limit it to the IFIN_ExchangeRate type
        /// that GetExchangeRates returns.
        /// </summary>
        void AddExchangeRates([MarshalAs(UnmanagedType.Interface)] IPortalObject argP);

        void DeleteExchangeRates(int argIndex);
    }
}
