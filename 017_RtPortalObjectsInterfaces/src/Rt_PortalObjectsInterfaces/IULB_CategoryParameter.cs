/*
 * Declares a COM-visible, IUnknown-based interface for one parameter record tied to a category.
 * After the twelve shared members, it has string setters and getters for an auto name, a category
 * GUID, a parameter type GUID, a default value, and the owning entity and workspace GUIDs.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{
    /// <summary>
    /// QueryInterface matches on this interface ID, so it must stay fixed for compiled native
    /// callers.
    /// </summary>
    [Guid("B0548BF9-3CC6-467C-BCE2-B09415763C37")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface  IULB_CategoryParameter : IPRT_Object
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

        void SetAutoName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCategoryGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Together with the category GUID, this GUID string links the parameter to a category and
        /// to a type. Both are opaque text at this layer.
        /// </summary>
        void SetParameterTypeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The default value is a BSTR string whatever the parameter type. Any conversion to
        /// numbers or other types happens outside this interface.
        /// </summary>
        void SetDefaultValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnedByGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetOwnerWorkspaceGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAutoName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCategoryGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterTypeGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefaultValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnedByGUID();

        /// <summary>
        /// This is the last slot, so new members go below it to keep the earlier slots in place.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerWorkspaceGUID();
    }
}
