/*
 * Declares the COM-visible interface for keeping a list of device sheet folders and locating
 * device sheets within them. Folder entries are addressed by an Int32 index; GetFoldersCount
 * supplies the count for the per-index getters, SetDeviceFolder and DeleteFolder. Each entry pairs
 * a folder path with a search-subfolders flag. Lookups and browse calls return paths as BSTRs, and
 * a getter and setter handle the current IProject. Because native callers bind through the
 * IUnknown vtable, member order must be kept.
 */
namespace RT_IntegratedLibrary
{
    using System.Runtime.InteropServices;
    using RT_Workspace;

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("CCAC69F9-3E85-4CCC-A5EF-D518E4F3853A")]
    public interface IDeviceSheetManager
    {
        void EditDeviceFolderList();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string FindDeviceSheetPath([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]  
            System.String argFileName);

        /// <summary>
        /// argFileName is passed by ref, so the implementation can change the caller's file name.
        /// argFilePath is out, so a managed implementation must assign it on every return, whatever
        /// the bool result.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool BrowseDeviceSheet([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]  
            ref System.String argFileName, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] 
            out System.String argFilePath);

        /// <summary>
        /// Gives the count for the indexed folder list that GetFolders_FolderPath and
        /// GetFolders_SearchSubFolders read through their Int32 index arguments.
        /// </summary>
        System.Int32 GetFoldersCount();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string GetFolders_FolderPath(System.Int32 argIndex);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool GetFolders_SearchSubFolders(System.Int32 argIndex);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]
        bool WillSearchDeviceFolder([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]                                                                                                                                                       
            System.String argFolderPath);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool AddDeviceFolder([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] 
            System.String argFolderPath, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)] 
            System.Boolean argSearchSubfolder);

        /// <summary>
        /// The folder path is passed by ref, so the value the caller supplies can be replaced by
        /// the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]

        bool ChooseDeviceFolder([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] 
            ref System.String argFolderPath);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string ConvertDeviceSheetPathToName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] 
            System.String argFilePath);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Interface)]

        IProject GetCurrentProject();

        void MakeCurrentProject([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Interface)] IProject argProject);

        /// <summary>
        /// Takes an index together with the same path and flag pair as AddDeviceFolder, with the
        /// flag marshaled as a one-byte I1 bool.
        /// </summary>
        void SetDeviceFolder(
            System.Int32 argIndex, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            System.String argFolderPath, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.I1)]
            System.Boolean argSearchSubfolder);

        void ClearFolders();

        void DeleteFolder(System.Int32 argIndex);

        /// <summary>
        /// One path comes back as the return value and a second BSTR comes back through the out
        /// parameter, which a managed implementation must assign before returning.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]

        string FindAllDeviceSheetPaths([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)]
            System.String argFileName, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] out System.String argOtherMatchingPaths);
    }
}
