/*
 * Defines the IUnknown-based COM interface for a geographic scope record. The record holds a name
 * plus a default description and French, German, Simplified Chinese and Japanese variants, each
 * with a BSTR setter and a string getter. The shared object members are restated first so that
 * they keep this interface's leading vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// Interface to LIC_LicenseGeographicScope
    /// </summary>
    [ComVisibleAttribute(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    GuidAttribute("D63B3756-633C-4BE7-9BB2-BB0BF4A8D1B6")]

    public interface ILIC_LicenseGeographicScope : IPRT_Object, IPortalObject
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
        /// Each language has its own setter and getter pair, so filling in every translation takes
        /// one call per language, and the slot order must stay as declared.
        /// </summary>
        void SetGeographicScopeName([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_French([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_German([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_SimplifiedChinese([MarshalAs(UnmanagedType.BStr)]string argValue);
        void SetDescription_Japanese([MarshalAs(UnmanagedType.BStr)]string argValue);
        string GetGeographicScopeName();
        string GetDescription();
        string GetDescription_French();
        string GetDescription_German();
        string GetDescription_SimplifiedChinese();
        string GetDescription_Japanese();
    }  // ILIC_LicenseGeographicScope
}  //Rt_PortalObjectsInterfaces
