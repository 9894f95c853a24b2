/*
 * Exposes a category to COM callers through getters for its id, parent id, default ordering,
 * display name object, source, metadata read-only flag and parent category, so a caller can climb
 * the category chain one GetState_Parent call at a time.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("73FE2359-FF34-475A-8CDC-9D6D809D8A5B")]
    public interface IXLibCategory : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParentId();
        int GetState_DefaultOrdering();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibLString GetState_DisplayName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMetadataReadOnly();
        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibCategory GetState_Parent();
    }
}
