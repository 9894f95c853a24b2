/*
 * Defines the COM interface for one exchange rate. It starts with the twelve methods shared with
 * the other IPRT_Object-derived interfaces here, then adds Set and Get pairs for an auto name, a
 * currency code and a rate.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4326E63A-1002-46E2-85F9-B0128102E193")]
    public interface IFIN_ExchangeRate : IPRT_Object, IPortalObject
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        new IPortalObject Replicate();

        new void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);

        new IntPtr ObjectAddress();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetClassName();

        void SetLastModifiedDate(Double argValue);

        void SetLastRefreshed(Double argValue);

        /// <summary>
        /// GUIDs travel as BSTR text rather than as the 16-byte GUID type, so the marshaler does
        /// not check their format.
        /// </summary>
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        Double GetLastModifiedDate();

        Double GetLastRefreshed();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();

        void SetAutoName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCurrencyCode([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The rate is a binary Double, so decimal rates such as 0.1 are stored only approximately.
        /// </summary>
        void SetRate(Double argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAutoName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrencyCode();

        Double GetRate();
    }
}
