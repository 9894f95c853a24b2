/*
 * Declares the COM contract for an attachment record. The shared portal-object and record members
 * come first, in the same order as the other record interfaces. They are followed by the
 * attachment's body, body length, content type, name and parent GUID, each as a Set/Get pair.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    [Guid("AA427F65-A606-4417-A19D-D1C1FA58FC50")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPRT_Attachment : IPRT_Object, IPortalObject
    {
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
        /// The body is passed as a BSTR string and its length as a separate int. The two are set
        /// through separate calls, and this interface does not tie them together.
        /// </summary>
        void SetBody([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetBodyLength(int argValue);
        void SetContentType([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAttachmentName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetParentGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBody();
        int GetBodyLength();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetContentType();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttachmentName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentGUID();
    }
}
