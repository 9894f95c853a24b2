using System;
using System.Runtime.InteropServices;

// Host types of RT_VcsInterfaces that the parts refer to; members are those the code calls.
namespace RT_VcsInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CC559BB5-B404-46EE-8A64-114650D0F57B")]
    public interface IVcsProject
    {
        void Add(RT_VCSFileNames.IVcsFileNames argDocuments, [MarshalAs(UnmanagedType.BStr)] string argEmpty, RT_VcsInterfaces.TAddedFileCallBackMethod argZero, RT_VcsInterfaces.TVcsAddFlags argTVcsAddFlags);
        void CheckIn(RT_VCSFileNames.IVcsFileNames argFileNames, object argComment);
        void CheckInKeep(RT_VCSFileNames.IVcsFileNames argFileNames, object argComment);
        void CleanUp(RT_VCSFileNames.IVcsFileNames argDocuments);
        void Commit(RT_VCSFileNames.IVcsFileNames argDocuments, object argComment);
        void Delete(object argFileNamesInVcsProject);
        void Diff([MarshalAs(UnmanagedType.BStr)] string argDocument);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCanCache();
        int GetCommandOptions(RT_VcsInterfaces.TVcsCommand argCommand);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetConnected();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocalProj();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocationInRepository([MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_ClientServerInterface.IDXPProject GetProject();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProjectName();
        int GetRevision([MarshalAs(UnmanagedType.BStr)] string argDocument, [MarshalAs(UnmanagedType.BStr)] string argRevision, [MarshalAs(UnmanagedType.BStr)] string argFileName);
        RT_VcsInterfaces.IVcsRevisions GetRevisions([MarshalAs(UnmanagedType.BStr)] string argFilePath, object argValue1);
        RT_VcsInterfaces.TVCSStatusSet GetStatusWithPrefetch(object argKey, RT_VcsInterfaces.IVcsBackgroundThread argBackgroundThread);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUseCommit();
        void History(RT_VCSFileNames.IVcsFileNames argDocuments);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsThreadSafe();
        void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void Lock(RT_VCSFileNames.IVcsFileNames argDocuments, [MarshalAs(UnmanagedType.BStr)] string argEmpty);
        void OpenProject();
        void Properties([MarshalAs(UnmanagedType.BStr)] string argDocument);
        RT_VcsInterfaces.TProviderType ProviderType();
        void Remove(RT_VCSFileNames.IVcsFileNames argDocuments, [MarshalAs(UnmanagedType.BStr)] string argEmpty);
        int Rename([MarshalAs(UnmanagedType.BStr)] string argFullPath, [MarshalAs(UnmanagedType.BStr)] string argNewFullPath);
        void Resolve(RT_VCSFileNames.IVcsFileNames argFileNames);
        void RevertEx(RT_VCSFileNames.IVcsFileNames argFileNames, out RT_VCSFileNames.IVcsFileNames argVcsFileNames);
        void SaveToFile([MarshalAs(UnmanagedType.BStr)] string argProjectFullPath);
        void SetAuxProj([MarshalAs(UnmanagedType.BStr)] string argEmpty);
        void SetLocalProj([MarshalAs(UnmanagedType.BStr)] string argParentFolder);
        void SetProjectName([MarshalAs(UnmanagedType.BStr)] string argEmpty);
        void Unlock(RT_VCSFileNames.IVcsFileNames argDocuments);
        void Update(RT_VCSFileNames.IVcsFileNames argDocuments, [MarshalAs(UnmanagedType.I1)] bool argValue1);
        [return: MarshalAs(UnmanagedType.BStr)]
        string CheckoutProject(RT_VcsInterfaces.IVcsDesignVault argDesignVault, [MarshalAs(UnmanagedType.BStr)] string argPath, [MarshalAs(UnmanagedType.BStr)] string argLocalPath, [MarshalAs(UnmanagedType.BStr)] string argRelPath);
        void SetProject(RT_ClientServerInterface.IDXPProject argDxpProject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCheckedOut();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EAFE0825-0DA1-4A11-A63D-8BFDE03EF8D7")]
    public interface IVcsDesignVault
    {
        void CopyTo(RT_VcsInterfaces.IVcsDesignVault argDv);
        RT_VcsInterfaces.TCreateKind GetCreateKindKind();
        RT_VcsInterfaces.IVcsProvider GetProvider();
        RT_VcsInterfaces.TProviderType GetProviderType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool RunPropertiesForm(RT_VCSFileNames.IVcsFileNames argNames, [MarshalAs(UnmanagedType.I1)] bool argCreateNew);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argNewName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRepositoryAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetActivated();
        [return: MarshalAs(UnmanagedType.BStr)]
        string Status();
        [return: MarshalAs(UnmanagedType.BStr)]
        string CommitCreation();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("56666C01-0CB2-4CAE-B515-7111FB4FF0DE")]
    public interface IVcsBackgroundThread
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4BAD6CD3-FA2D-497F-97D2-25D4B8535F41")]
    public interface IVcsRevisions
    {
        int GetCount();
        RT_VcsInterfaces.IVcsRevisionInfo GetItems(int argValue0);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICloudVCSFileMetadata
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICloudVCSVcs_CollaborationCallbacks
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICloudVCSVcs_CollaborationSubscriber
    {
    }

    public enum TProviderType
    {
        GIT = 0,
        PT_USER = 1,
        ProviderType_Alfresco = 2,
        ProviderType_Melnotro = 3,
        ProviderType_None = 4,
        ProviderType_SVN = 5,
        PrtGit = 6,
        PrtSVN = 7,
        SVNSVN = 8,
        SVNWC = 9,
        Unknown = 10,
        VCS_PROVIDER_GIT = 11,
        git = 12,
        ptCVS = 13,
        ptGitRepository = 14,
        ptLANNative = 15,
        ptNativeProvider = 16,
        ptSVNControl = 17,
        ptSVNRepository = 18,
        ptSVNWorkingCopy = 19,
        pvtNull = 20,
        pvtOpenSource = 21,
        pvtSubversion = 22,
        pvtVault = 23,
        vcsCVS = 24,
        vcsCloudVCS = 25,
        vcsGit = 26,
        vcsSVN = 27,
        vcsSharpSVN = 28,
        vcsSynergySCM = 29,
    }

    public enum TRepositoryType
    {
        rtInternal,
        rtExternal,
    }

    public enum TVcsCommand
    {
        cmdNone,
        cmdAddProject,
        cmdRemoveProject,
        cmdSynchronizeProject,
        cmdAdd,
        cmdRemove,
        cmdGet,
        cmdLock,
        cmdCheckIn,
        cmdUnlock,
        cmdHistory,
        cmdDifferences,
        cmdProperties,
        cmdRefresh,
        cmdRun,
        cmdCommit,
        cmdUpdate,
        cmdAddFolder,
        cmdBringToDate,
        cmdCheckInProject,
        cmdCommitProject,
        cmdRefreshProject,
        cmdUpdateProject,
        cmdCleanUp,
        cmdDelete,
        cmdRevert,
        cmdResolve,
        cmdCompareWithHead,
        // Names the callers use for these members.
        VCS_ADD_FILE = 28,
        VCS_ADD_PROJECT = cmdAddProject,
        VCS_ADD_TO_IGNORE_LIST = 29,
        VCS_BRINGTODATE = cmdBringToDate,
        VCS_CHECKIN = cmdCheckIn,
        VCS_CHECKIN_PROJECT = cmdCheckInProject,
        VCS_CLEANUP = cmdCleanUp,
        VCS_CMD_REMOVE = 30,
        VCS_COMMIT = cmdCommit,
        VCS_COMMIT_PROJECT = cmdCommitProject,
        VCS_COMPARE_HEAD = cmdCompareWithHead,
        VCS_DIFFERENCES = cmdDifferences,
        VCS_GET_MAX = 31,
        VCS_HISTORY = cmdHistory,
        VCS_LOCK = cmdLock,
        VCS_NONE = cmdNone,
        VCS_PROPERTIES = cmdProperties,
        VCS_PUSH_TO_REMOTE = 32,
        VCS_REFRESH_PROJECT = cmdRefreshProject,
        VCS_REMOVE_FILE = 33,
        VCS_REMOVE_MEMBER = 34,
        VCS_RESOLVE_CONFLICTS = 35,
        VCS_RESTORE = 36,
        VCS_REVERT = cmdRevert,
        VCS_UNLOCK = cmdUnlock,
        VCS_UPDATE = cmdUpdate,
        VCS_UPDATE_PROJECT = cmdUpdateProject,
        cmdCompareHistory = 37,
        cmdNewProject = 38,
    }

    public enum TVCSStatus
    {
        vcsControlled,
        vcsLocked,
        vcsByMe,
        vcsNoMultiple,
        vcsOutOfDate,
        vcsModified,
        vcsMissing,
        vcsAdded,
        vcsDeleted,
        vcsInconsistent,
        vcsRefreshing,
        // Names the callers use for these members.
        IDE_VCS_CONTROLLED = vcsControlled,
        VCS_ADDED = vcsAdded,
        VCS_ADDEDUSER = vcsAdded,
        VCS_Archived = 11,
        VCS_Inconsistent = vcsInconsistent,
        VCS_LOCKEDBRANCH = vcsLocked,
        VCS_LOCKEDUSER = vcsLocked,
        VCS_Locked = vcsLocked,
        VCS_LockedByMe = 12,
        VCS_Missing = vcsMissing,
        VCS_Modified = vcsModified,
        VCS_NEEDSPATCH = 13,
        VCS_OK = 14,
        VCS_Refreshing = vcsRefreshing,
        VCS_Renamed = 15,
        VCS_STATUS_ADDITIONAL = 16,
        VCS_ScheduleAdd = 17,
        VCS_ScheduleDelete = 18,
        VCS_UpToDate = 19,
        VCS_Updated = 20,
        vcsUnknown = 21,
        vcsm_Added = vcsAdded,
        vcsm_CheckedInOther = 22,
        vcsm_CheckedOut = 23,
        vcsm_ConflictMergeRequired = 24,
        vcsm_Missing = vcsMissing,
        vcsm_Moved = 25,
        vcsm_OutOfDate = vcsOutOfDate,
        vcsm_OutOfDateOther = 26,
    }

    public enum TVcsAddFlag
    {
        vcsAddFlag_AlsoCommit,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("FA28150F-5235-401A-80DD-600E80D7E455")]
    public interface ISVNVcsProvider
    {
        RT_VcsInterfaces.IVcsProject CreateProject();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("99202C3D-9158-4465-B460-0FCDF639EA4F")]
    public interface IVcsManager
    {
        void CreateVcsProject(RT_ClientServerInterface.IDXPProject argOwnedProject, [MarshalAs(UnmanagedType.BStr)] string argValue1);
        RT_VcsInterfaces.IVcsRevisions GetRevisions(RT_VcsInterfaces.IVcsProject argVcsProject, [MarshalAs(UnmanagedType.BStr)] string argDocumentPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVCSActive();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsProject2
    {
        void RevertToRevision([MarshalAs(UnmanagedType.BStr)] string argRevision);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("131F8BB2-1E3C-4C51-AE32-7376D38FDEED")]
    public interface IVcsProvider
    {
        RT_VcsInterfaces.IVcsDesignVault AddRegisteredDesignVault();
        RT_VcsInterfaces.IVcsDesignVault CreateDesignVault();
        RT_VcsInterfaces.IVcsProject CreateProject();
        object GetName(); // return type not evident from the callers
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetValid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnderVersionControl([MarshalAs(UnmanagedType.BStr)] string argProjectPath);
        void ReloadOptions();
        int RegisteredDesignVaultCount();
        RT_ClientServerInterface.IOptionsPage GetOptionPage();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F469F967-B8D1-4913-AC7D-29B9B18CF00C")]
    public interface IVcsRevisionInfo
    {
        object GetCheckedOut();
        object GetComment(); // return type not evident from the callers
        double GetDateTime();
        object GetLifeCyclePhase(); // return type not evident from the callers
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevision();
        object GetUserName(); // return type not evident from the callers
    }

    public enum TCreateKind
    {
        VCS_CREATE_SET_VAULT = 0,
    }
}

namespace RT_VcsInterfaces
{
    /// <summary>
    /// Packed set of TVCSStatus members (one byte covers the eleven statuses).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TVCSStatusSet
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] RawData;

        public TVCSStatusSet(params TVCSStatus[] values)
        {
            RawData = Basic.SetConverter<TVCSStatus>.SetToByteArray(values);
        }

        public bool ContainsValue(TVCSStatus value)
        {
            return Basic.SetConverter<TVCSStatus>.ContainsValue((byte)value, RawData);
        }

        public TVCSStatus[] GetValues()
        {
            return Basic.SetConverter<TVCSStatus>.ByteArrayToSet(RawData);
        }
    }

    /// <summary>
    /// Packed set of TVcsAddFlag members.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TVcsAddFlags
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] RawData;

        public TVcsAddFlags(params TVcsAddFlag[] values)
        {
            RawData = Basic.SetConverter<TVcsAddFlag>.SetToByteArray(values);
        }
    }

    /// <summary>
    /// Native method pointer (code + data) called back for every file added.
    /// </summary>
    public struct TAddedFileCallBackMethod
    {
        public IntPtr Code;
        public IntPtr Data;
    }

    /// <summary>
    /// Settings record handed to InitializeAndAddFiles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TVCSAddFilesSettings
    {
    }
}
