/*
 * Declares the COM contract for a version-control project object that native callers reach through
 * IUnknown-style vtable calls. Most file operations take an IVcsFileNames list, the type the
 * factory in RT_VCSFileNames produces, often with an input-only BSTR comment. Results come back as
 * Int32 codes, BSTR strings, one-byte booleans, status sets or further interface pointers.
 * Settings such as user, project name and local paths are read and written through paired Get and
 * Set methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

using RT_ClientServerInterface;
using RT_VCSFileNames;

namespace RT_VcsInterfaces
{
    /// <summary>
    /// InterfaceIsIUnknown makes COM clients bind by vtable position, not by name or dispatch ID,
    /// so the declaration order below is the binary layout. Inserting, removing or reordering a
    /// member shifts every later slot and breaks compiled native callers, and the Guid stays paired
    /// with this exact layout.
    /// </summary>
    [ComVisible(true)]
    [Guid("032EA1A0-404F-4906-B000-186F05EBC2FD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICloudVCSVcsProject : IVcsProject
    {
        void LoadFromFile([In] [MarshalAs(UnmanagedType.BStr)] string argFileName);
        void SaveToFile([In] [MarshalAs(UnmanagedType.BStr)] string argFileName);
        Int32 GetProjPath([In] [MarshalAs(UnmanagedType.Interface)] IVcsDesignVault argDesignVault);
        Int32 OpenProject();
        Int32 CloseProject();
        /// <summary>
        /// Operations over several files receive the whole batch as one IVcsFileNames interface
        /// pointer rather than an array, and the comment is marshaled as a BSTR toward the callee
        /// only.
        /// </summary>
        Int32 RemoveProject([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        Int32 RunVcs([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames);
        /// <summary>
        /// GetStatus and GetStatusWithPrefetch take an IVcsBackgroundThread pointer alongside the
        /// file name and return TVCSStatusSet by value rather than through an out parameter.
        /// </summary>
        TVCSStatusSet GetStatus([MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.Interface)] IVcsBackgroundThread argThread);
        Int32 Properties([MarshalAs(UnmanagedType.BStr), In] string argFileName);
        Int32 Diff([MarshalAs(UnmanagedType.BStr), In] string argFileName);
        TVCSStatusSet GetStatusWithPrefetch([MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.Interface)] IVcsBackgroundThread argThread);
        /// <summary>
        /// Add reports its outcome as a BSTR, unlike the Int32-returning batch commands around it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String Add([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment, [In]TAddedFileCallBackMethod argAddedFileCallBack, TVcsAddFlags argFlags);
        Int32 CheckIn([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        Int32 CheckInKeep([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        Int32 Lock([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        Int32 Remove([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        Int32 Unlock([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames);
        Int32 Get([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames);
        Int32 History([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames);
        /// <summary>
        /// argForce is marshaled as a single byte (I1) instead of the default multi-byte interop
        /// boolean, so the native side must read exactly one byte here.
        /// </summary>
        Int32 Update([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.I1)] bool argForce);
        Int32 Commit([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        Int32 Resolve([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.Interface)]
        IVcsRevisions GetRevisions([MarshalAs(UnmanagedType.BStr), In] string argFileName, [MarshalAs(UnmanagedType.Interface)] IVcsBackgroundThread argThread);
        Int32 GetRevision([MarshalAs(UnmanagedType.BStr), In] string argFileName, [MarshalAs(UnmanagedType.BStr), In] string argRevision, [MarshalAs(UnmanagedType.BStr), In] string argRevisionFileName);
        Int32 Rename([MarshalAs(UnmanagedType.BStr), In] string argOldName, [MarshalAs(UnmanagedType.BStr), In] string argNewName);
        Int32 GetCommandOptions(TVcsCommand argCommand);
        /// <summary>
        /// Every bool return in this interface uses I1 for the same one-byte layout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsCommand(TVcsCommand argCommand, [MarshalAs(UnmanagedType.BStr), In] string argFileName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetConnected();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUseCommit();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetUserName();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetProjectName();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetLocalProj();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetAuxProj();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCanCache();
        /// <summary>
        /// These setters mirror the getters above for user, project name, local and auxiliary
        /// project values; as plain methods rather than C# properties, each accessor is an
        /// explicit, ordered vtable entry.
        /// </summary>
        void SetUserName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetProjectName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetLocalProj([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAuxProj([MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// CheckoutProject takes the vault plus three BSTR paths and returns a BSTR;
        /// CheckoutProjectFiles further down takes the same parameters and adds an IVcsFileNames
        /// list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String CheckoutProject([MarshalAs(UnmanagedType.Interface), In] IVcsDesignVault argDesignVault, [MarshalAs(UnmanagedType.BStr), In] String argPath, [MarshalAs(UnmanagedType.BStr), In] String argLocalPath, [MarshalAs(UnmanagedType.BStr), In] String argRelPath);
        void LinkLocalFolder([MarshalAs(UnmanagedType.BStr)] String argLocalFolderFullPath);
        void BringToDate([MarshalAs(UnmanagedType.BStr)] String argLocalFolderFullPath);
        void InitializeAndAddFiles([In]TVCSAddFilesSettings argSettings);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetLocationInRepository([MarshalAs(UnmanagedType.BStr)] string argFullPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanGetLocationInRepository();
        [return: MarshalAs(UnmanagedType.BStr)]
        String CheckoutProjectSilently();
        void List([MarshalAs(UnmanagedType.BStr)] string argLocalFolderFullPath, [MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFileNames);
        Int32 CleanUp([MarshalAs(UnmanagedType.Interface)] IVcsFileNames argFolders);
        [return: MarshalAs(UnmanagedType.Interface)]
        IDXPProject GetProject();
        void SetProject([MarshalAs(UnmanagedType.Interface)] IDXPProject argProject);
        /// <summary>
        /// Members named DoNotUse_ still occupy their vtable positions, and keeping them declared
        /// holds the slot numbering of every later member stable.
        /// </summary>
        void DoNotUse_I_ObjectAddress_49();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Export([MarshalAs(UnmanagedType.BStr)] String argFileName, [MarshalAs(UnmanagedType.BStr)] String argLocalDirectory);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetRepositoryRoot();
        [return: MarshalAs(UnmanagedType.Interface)]
        IVcsDesignVault DesignVault();
        [return: MarshalAs(UnmanagedType.BStr)]
        String DesignVaultName();
        TProviderType ProviderType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsThreadSafe();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Delete([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.BStr)]
        String Revert([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetFilenameUniqueIDForRepository([MarshalAs(UnmanagedType.BStr), In] String argFileName);
        /// <summary>
        /// RevertEx hands a second file-name list back through an out parameter, so the callee
        /// supplies that interface pointer and, by COM rules, the caller owns the returned
        /// reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        String RevertEx([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.Interface)] out IVcsFileNames argReverterFileNames);
        TVCSStatusSet GetLocalStatus([MarshalAs(UnmanagedType.BStr), In] string argFileName);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetOldPath([MarshalAs(UnmanagedType.BStr), In] string argPath);
        /// <summary>
        /// GetOldPaths follows the same pattern as RevertEx: an input list marked [In] and a result
        /// list returned through out.
        /// </summary>
        void GetOldPaths([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.Interface)] out IVcsFileNames argOldFileNames);
        /// <summary>
        /// This run of placeholders is interleaved with live members, and the numeric suffixes
        /// count positions within the block. SetBaseRevisionNumber and LoadBaseRevisionNumber take
        /// positions 6 and 7, which is why CommitWithDialog carries 8. Removing any placeholder
        /// would move those members and every later one.
        /// </summary>
        void DoNotUse_GetBaseRevisionNumber_0();
        void DoNotUse_GetCanCommit_1();
        void DoNotUse_GetCanUpdate_2();
        void DoNotUse_GetStorageID_3();
        void DoNotUse_GetStatusText_4();
        void DoNotUse_SetStorageID_5();
        void SetBaseRevisionNumber(Int32 argValue);
        void LoadBaseRevisionNumber();
        void DoNotUse_CommitWithDialog_8();
        /// <summary>
        /// SaveToWorkingCopy and SaveToWorkingCopy2 are separate vtable entries, and the second
        /// adds an ICloudVCSVcs_CollaborationCallbacks pointer. COM has no overloading, so the
        /// numeric suffix is what keeps the names distinct.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToWorkingCopy([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveFromWorkingCopy([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames);
        void AsyncUpdateStatus();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetWorkingCopyModified();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckSaveInProgress([MarshalAs(UnmanagedType.I1)] bool argShowMessage, [MarshalAs(UnmanagedType.BStr), In] String argFileName);
        void WaitForSaveComplete();
        [return: MarshalAs(UnmanagedType.BStr)]
        String CheckoutProjectFiles([MarshalAs(UnmanagedType.Interface), In] IVcsDesignVault argDesignVault, [MarshalAs(UnmanagedType.BStr), In] String argPath, [MarshalAs(UnmanagedType.BStr), In] String argLocalPath, [MarshalAs(UnmanagedType.BStr), In] String argRelPath, [MarshalAs(UnmanagedType.Interface)]IVcsFileNames argAffectedFiles);
        [return: MarshalAs(UnmanagedType.Interface)]
        ICloudVCSFileMetadata GetFileMetadata([MarshalAs(UnmanagedType.BStr), In] string argFileName);
        Int32 CommitNewRevision([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr), In] string argComment);
        /// <summary>
        /// argRes is a pure out BSTR: the callee allocates it, the marshaler converts it to a
        /// managed string and frees it on return, and nothing the caller passes in is read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CollaborationControl([In] Int32 argCmd, [MarshalAs(UnmanagedType.BStr), Out] out string argRes);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckoutFiles([MarshalAs(UnmanagedType.BStr), In] string argStorageID, [MarshalAs(UnmanagedType.BStr), In] string argLocalPath, [MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SaveToWorkingCopy2([MarshalAs(UnmanagedType.Interface), In] IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.Interface), In] ICloudVCSVcs_CollaborationCallbacks argCB);
        /// <summary>
        /// MetadataFactory builds an ICloudVCSFileMetadata from a BSTR, the same interface type
        /// that GetFileMetadata returns for a file name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ICloudVCSFileMetadata MetadataFactory([MarshalAs(UnmanagedType.BStr), In] string argMDFile);
        /// <summary>
        /// ProgressControl combines a command number with an integer and a string payload in one
        /// call and returns Int32. ProgressControl2 takes current and total counts plus a
        /// subscriber pointer, and has a different name because COM interfaces cannot overload.
        /// </summary>
        Int32 ProgressControl([In] Int32 argCmd, [In] Int32 argDataInt, [MarshalAs(UnmanagedType.BStr), In] string argDataStr);
        void ProgressControl2([In] int argCurrent, [In] int argTotal, [MarshalAs(UnmanagedType.Interface), In] ICloudVCSVcs_CollaborationSubscriber argCB);
    }
}
