/*
 * Declares a COM interface for a folder record. It carries audit fields (created and modified
 * dates, names and GUIDs), its own GUID and HRID, and owner and parent folder GUIDs. It also holds
 * two indexed child collections, one of data files and one of nested folders. Each collection is
 * read through a count and an index getter, and changed through set, delete, add and clear calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("70AED10E-3295-4A5D-BD20-B804EC517976")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IULB_DataFolder : IEDM_Record, IEDM_Object
    {
        /// <summary>
        /// Replicate and the setters and getters that follow come before the folder-specific
        /// members; their positions fix the vtable slots that native code calls through, so none
        /// may be moved.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();

        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);

        /// <summary>
        /// Dates cross as plain doubles with no marshaling attribute, so both sides must agree on
        /// the same numeric date form.
        /// </summary>
        void SetLastModifiedDate([In] double argValue);

        void SetLastModifiedByName([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetLastModifiedByGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCreatedDate([In] double argValue);

        void SetCreatedByName([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetCreatedByGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetHRID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        double GetLastModifiedDate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastModifiedByName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLastModifiedByGUID();

        double GetCreatedDate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreatedByName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreatedByGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHRID();

        void SetOwnerGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetParentDataFolderGUID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParentDataFolderGUID();

        /// <summary>
        /// Files and folders are addressed by int index, and GetFileCount and GetFolderCount give
        /// the size of the collection each index refers to.
        /// </summary>
        int GetFileCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DataFile GetFile(int argIndex);

        void SetFile(int argIndex, [MarshalAs(UnmanagedType.Interface)] IULB_DataFile argRecord);

        void DeleteFile(int argIndex);

        void AddFile([MarshalAs(UnmanagedType.Interface)] IULB_DataFile argRecord);

        void ClearFiles();

        int GetFolderCount();

        /// <summary>
        /// GetFolder returns this same interface type, so folders can nest through it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IULB_DataFolder GetFolder(int argIndex);

        void SetFolder(int argIndex, [MarshalAs(UnmanagedType.Interface)] IULB_DataFolder argRecord);

        void DeleteFolder(int argIndex);

        void AddFolder([MarshalAs(UnmanagedType.Interface)] IULB_DataFolder argRecord);

        void ClearFolders();
    }
}
