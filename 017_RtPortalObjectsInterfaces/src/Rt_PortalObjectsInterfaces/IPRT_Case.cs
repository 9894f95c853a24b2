/*
 * Declares the COM contract for a support case record, laid out like the other record interfaces.
 * The portal-object members come first, then the common record members, then the case's own fields
 * as setters followed by matching getters. Most case fields, including priority and version, are
 * free-form BSTR strings rather than enumerations or numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [Guid("8D51640E-E3AF-4C21-BE6A-96DC3D1B06D6")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Case : IPRT_Object, IPortalObject
    {
        /// <summary>
        /// These members are redeclared from the base interfaces so their vtable slots stay first.
        /// Their positions must match the implementing object exactly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPortalObject argSerializable);
        IntPtr ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetLastModifiedDate(double argValue);
        void SetLastRefreshed(double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        double GetLastModifiedDate();
        double GetLastRefreshed();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();
        /// <summary>
        /// The account, contact and record type links are GUID strings, so turning them into
        /// objects happens outside this interface.
        /// </summary>
        void SetAccountGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCaseNumber([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetOrigin([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetReason([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetRecordTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPriority([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSubject([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCaseType([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The self-service visibility and pre-sales flags are the only booleans here, and both are
        /// marshalled as one-byte values with UnmanagedType.I1.
        /// </summary>
        void SetIsVisibleInSelfService([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetProduct([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetVersion([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetPreSales([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The getters follow in the same order as the setters above. Changing either order shifts
        /// the vtable slots that callers were built against.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAccountGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCaseNumber();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOrigin();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReason();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRecordTypeGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContactGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPriority();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubject();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCaseType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsVisibleInSelfService();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProduct();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVersion();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetPreSales();
    }
}
