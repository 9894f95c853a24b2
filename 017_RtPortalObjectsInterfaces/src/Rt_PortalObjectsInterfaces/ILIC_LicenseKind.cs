/*
 * Defines the IUnknown-based COM interface for a license kind record. The record holds a name, a
 * default description and four language-specific descriptions, all passed as BSTR strings. The
 * shared object and timestamp members are restated ahead of these so that they fill this
 * interface's first vtable slots in a fixed order.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseKind
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("D4F56330-1B80-4521-A108-CBFABDB42427")]

    public interface ILIC_LicenseKind : IPRT_Object, IPortalObject
    {
        new IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        IntPtr ObjectAddress();
        new string GetClassName();
        void SetLastModifiedDate(Double argValue);
        void SetLastRefreshed(Double argValue);
        void SetGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetOwnerGUID([MarshalAs(UnmanagedType.BStr)]string argValue);
        Double GetLastModifiedDate();
        Double GetLastRefreshed();
        string GetGUID();
        string GetOwnerGUID();

        /// <summary>
        /// All setters come first and the getters follow in the same field order. An implementation
        /// must expose exactly this sequence, slot for slot.
        /// </summary>
        void SetLicenseKindName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_French([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_German([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_SimplifiedChinese([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_Japanese([MarshalAs(UnmanagedType.BStr)]string argValue);
        string GetLicenseKindName();
        string GetDescription();
        string GetDescription_French();
        string GetDescription_German();
        string GetDescription_SimplifiedChinese();
        string GetDescription_Japanese();
    }  // ILIC_LicenseKind
}  //Rt_PortalObjectsInterfaces
