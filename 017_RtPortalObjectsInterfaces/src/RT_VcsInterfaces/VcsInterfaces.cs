using System;
using System.Runtime.InteropServices;

// Host types of RT_VcsInterfaces that the parts refer to; members are those the code calls.
namespace RT_VcsInterfaces
{
    /// <summary>
    /// A project under version control, as a VCS provider hands it to the host. Members follow
    /// the slot order of ICloudVCSVcsProject, which repeats them.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CC559BB5-B404-46EE-8A64-114650D0F57B")]
    public interface IVcsProject
    {
        void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string argFileName);
        void SaveToFile([MarshalAs(UnmanagedType.BStr)] string argFileName);
        int GetProjPath(IVcsDesignVault argDesignVault);
        int OpenProject();
        int CloseProject();
        int RemoveProject(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        int RunVcs(RT_VCSFileNames.IVcsFileNames argFileNames);
        TVCSStatusSet GetStatus([MarshalAs(UnmanagedType.BStr)] string argFileName, IVcsBackgroundThread argThread);
        int Properties([MarshalAs(UnmanagedType.BStr)] string argFileName);
        int Diff([MarshalAs(UnmanagedType.BStr)] string argFileName);
        TVCSStatusSet GetStatusWithPrefetch([MarshalAs(UnmanagedType.BStr)] string argFileName, IVcsBackgroundThread argThread);
        [return: MarshalAs(UnmanagedType.BStr)]
        string Add(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment, TAddedFileCallBackMethod argAddedFileCallBack, TVcsAddFlags argFlags);
        int CheckIn(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        int CheckInKeep(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        int Lock(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        int Remove(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        int Unlock(RT_VCSFileNames.IVcsFileNames argFileNames);
        int Get(RT_VCSFileNames.IVcsFileNames argFileNames);
        int History(RT_VCSFileNames.IVcsFileNames argFileNames);
        int Update(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.I1)] bool argForce);
        int Commit(RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        int Resolve(RT_VCSFileNames.IVcsFileNames argFileNames);
        IVcsRevisions GetRevisions([MarshalAs(UnmanagedType.BStr)] string argFileName, IVcsBackgroundThread argThread);
        int GetRevision([MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.BStr)] string argRevision, [MarshalAs(UnmanagedType.BStr)] string argRevisionFileName);
        int Rename([MarshalAs(UnmanagedType.BStr)] string argOldName, [MarshalAs(UnmanagedType.BStr)] string argNewName);
        int GetCommandOptions(TVcsCommand argCommand);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsCommand(TVcsCommand argCommand, [MarshalAs(UnmanagedType.BStr)] string argFileName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetConnected();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUseCommit();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProjectName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocalProj();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuxProj();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCanCache();
        void SetUserName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetProjectName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetLocalProj([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAuxProj([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string CheckoutProject(IVcsDesignVault argDesignVault, [MarshalAs(UnmanagedType.BStr)] string argPath, [MarshalAs(UnmanagedType.BStr)] string argLocalPath, [MarshalAs(UnmanagedType.BStr)] string argRelPath);
        void LinkLocalFolder([MarshalAs(UnmanagedType.BStr)] string argLocalFolderFullPath);
        void BringToDate([MarshalAs(UnmanagedType.BStr)] string argLocalFolderFullPath);
        void InitializeAndAddFiles(TVCSAddFilesSettings argSettings);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocationInRepository([MarshalAs(UnmanagedType.BStr)] string argFullPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanGetLocationInRepository();
        [return: MarshalAs(UnmanagedType.BStr)]
        string CheckoutProjectSilently();
        void List([MarshalAs(UnmanagedType.BStr)] string argLocalFolderFullPath, RT_VCSFileNames.IVcsFileNames argFileNames);
        int CleanUp(RT_VCSFileNames.IVcsFileNames argFolders);
        RT_ClientServerInterface.IDXPProject GetProject();
        void SetProject(RT_ClientServerInterface.IDXPProject argProject);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRepositoryRoot();
        IVcsDesignVault DesignVault();
        [return: MarshalAs(UnmanagedType.BStr)]
        string DesignVaultName();
        TProviderType ProviderType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsThreadSafe();
        [return: MarshalAs(UnmanagedType.BStr)]
        string Delete(RT_VCSFileNames.IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.BStr)]
        string Revert(RT_VCSFileNames.IVcsFileNames argFileNames);
        [return: MarshalAs(UnmanagedType.BStr)]
        string RevertEx(RT_VCSFileNames.IVcsFileNames argFileNames, out RT_VCSFileNames.IVcsFileNames argRevertedFileNames);
        TVCSStatusSet GetLocalStatus([MarshalAs(UnmanagedType.BStr)] string argFileName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOldPath([MarshalAs(UnmanagedType.BStr)] string argPath);
        void GetOldPaths(RT_VCSFileNames.IVcsFileNames argFileNames, out RT_VCSFileNames.IVcsFileNames argOldFileNames);
    }

    /// <summary>
    /// A design repository (design vault) of a VCS provider.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("EAFE0825-0DA1-4A11-A63D-8BFDE03EF8D7")]
    public interface IVcsDesignVault
    {
        void CopyTo(IVcsDesignVault argDv);
        TCreateKind GetCreateKindKind();
        IVcsProvider GetProvider();
        TProviderType GetProviderType();
        TProviderType Internal_GetProviderType();
        TRepositoryType GetRepositoryType();
        int Internal_GetRepositoryType();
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
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefaultWorkingCopy();
        [return: MarshalAs(UnmanagedType.BStr)]
        string Import(IVcsProject argVcsProject, [MarshalAs(UnmanagedType.BStr)] string argPath, [MarshalAs(UnmanagedType.BStr)] string argLocalPath, RT_VCSFileNames.IVcsFileNames argFileNames, [MarshalAs(UnmanagedType.BStr)] string argComment);
        void Initialize(IVcsProject argVcsProject, [MarshalAs(UnmanagedType.BStr)] string argPath, [MarshalAs(UnmanagedType.BStr)] string argLocalPath);
        /// <summary>Writes the vault's settings as vault number argIndex of the provider's section.</summary>
        void SaveToIni(RT_ClientServerInterface.IOptionsWriter argWriter, [MarshalAs(UnmanagedType.BStr)] string argProviderId, [MarshalAs(UnmanagedType.BStr)] string argIndex);
    }

    /// <summary>
    /// Named properties of a design vault, read and written in a mode ("ui", "viaUI", "nonUI").
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsDesignVault2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropertyValue([MarshalAs(UnmanagedType.BStr)] string argPropertyName, [MarshalAs(UnmanagedType.BStr)] string argMode);
        void SetPropertyValue([MarshalAs(UnmanagedType.BStr)] string argPropertyName, [MarshalAs(UnmanagedType.BStr)] string argPropertyValue, [MarshalAs(UnmanagedType.BStr)] string argMode);
    }

    /// <summary>
    /// The background thread a status lookup runs on; providers report the statuses they find
    /// on the way through it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("56666C01-0CB2-4CAE-B515-7111FB4FF0DE")]
    public interface IVcsBackgroundThread
    {
        void ReportStatus(IVcsProject argVcsProject, [MarshalAs(UnmanagedType.BStr)] string argFileName, TVCSStatusSet argStatus);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4BAD6CD3-FA2D-497F-97D2-25D4B8535F41")]
    public interface IVcsRevisions
    {
        int GetCount();
        IVcsRevisionInfo GetItems(int argIndex);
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

    /// <summary>
    /// The VCS provider types. The seven types are the ones the host has metadata for
    /// (Consts); the other names are those the parts use for them.
    /// </summary>
    public enum TProviderType
    {
        ptNativeProvider = 0,
        ptLANNative = 1,
        ptSVNRepository = 2,
        ptSVNControl = 3,
        ptSVNWorkingCopy = 4,
        ptGitRepository = 5,
        ptCVS = 6,
        // Names the callers use for these members.
        pvtNull = ptNativeProvider,
        ProviderType_None = ptNativeProvider,
        Unknown = ptNativeProvider,
        vcsSynergySCM = ptNativeProvider,
        pvtVault = ptLANNative,
        vcsCloudVCS = ptLANNative,
        ProviderType_Melnotro = ptLANNative,
        pvtOpenSource = ptSVNRepository,
        ProviderType_SVN = ptSVNRepository,
        SVNSVN = ptSVNRepository,
        PrtSVN = ptSVNRepository,
        vcsSVN = ptSVNRepository,
        pvtSubversion = ptSVNControl,
        vcsSharpSVN = ptSVNControl,
        SVNWC = ptSVNWorkingCopy,
        PT_USER = ptSVNWorkingCopy,
        GIT = ptGitRepository,
        PrtGit = ptGitRepository,
        git = ptGitRepository,
        vcsGit = ptGitRepository,
        VCS_PROVIDER_GIT = ptGitRepository,
        VPT_Git = ptGitRepository,
        eGitLibProviderType = ptGitRepository,
        vcsCVS = ptCVS,
        ProviderType_Alfresco = ptCVS,
    }

    /// <summary>
    /// Ids, captions and default enabled state of the provider types.
    /// </summary>
    public static class Consts
    {
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TProviderType, string> cVCSProviderTypeIDs = new System.Collections.Generic.Dictionary<TProviderType, string>
        {
            { TProviderType.ptNativeProvider, "NativeProvider" },
            { TProviderType.ptLANNative, "LANNative" },
            { TProviderType.ptSVNRepository, "SVN" },
            { TProviderType.ptSVNControl, "SVNControl" },
            { TProviderType.ptSVNWorkingCopy, "SVNWorkingCopy" },
            { TProviderType.ptGitRepository, "Git" },
            { TProviderType.ptCVS, "CVS" },
        };

        public static readonly System.Collections.Generic.IReadOnlyDictionary<TProviderType, string> cVCSProviderTypeCaptions = new System.Collections.Generic.Dictionary<TProviderType, string>
        {
            { TProviderType.ptNativeProvider, "Native Provider" },
            { TProviderType.ptLANNative, "LAN Native" },
            { TProviderType.ptSVNRepository, "SVN" },
            { TProviderType.ptSVNControl, "SVN Control" },
            { TProviderType.ptSVNWorkingCopy, "SVN Working Copy" },
            { TProviderType.ptGitRepository, "Git" },
            { TProviderType.ptCVS, "CVS" },
        };

        public static readonly System.Collections.Generic.IReadOnlyDictionary<TProviderType, bool> cVCSProviderTypeDefaultEnabled = new System.Collections.Generic.Dictionary<TProviderType, bool>
        {
            { TProviderType.ptNativeProvider, false },
            { TProviderType.ptLANNative, false },
            { TProviderType.ptSVNRepository, true },
            { TProviderType.ptSVNControl, false },
            { TProviderType.ptSVNWorkingCopy, false },
            { TProviderType.ptGitRepository, true },
            { TProviderType.ptCVS, false },
        };
    }

    public enum TRepositoryType
    {
        rtInternal,
        rtExternal,
        // Names the callers use for these members.
        VCS_RT_File = rtInternal,
        eRepoLocal = rtInternal,
        eRepositoryLocal = rtInternal,
        VCS_RT_Remote = rtExternal,
        eRepositoryRemote = rtExternal,
        TFS = 2,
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
        cmdAddToIgnoreList,
        cmdPushToRemote,
        cmdResolveConflicts,
        cmdRestore,
        cmdCompareHistory,
        cmdNewProject,
        // Names the callers use for these members.
        VCS_NONE = cmdNone,
        VCS_ADD_PROJECT = cmdAddProject,
        VCS_ADD_FILE = cmdAdd,
        VCS_REMOVE_FILE = cmdRemove,
        VCS_CMD_REMOVE = cmdRemove,
        VCS_REMOVE_MEMBER = cmdRemoveProject,
        VCS_LOCK = cmdLock,
        vcsCommandPOLLOCK = cmdLock,
        VCS_UNLOCK = cmdUnlock,
        vcsCommandPOUNLOCK = cmdUnlock,
        VCS_CHECKIN = cmdCheckIn,
        VCS_HISTORY = cmdHistory,
        VCS_DIFFERENCES = cmdDifferences,
        VCS_PROPERTIES = cmdProperties,
        VCS_COMMIT = cmdCommit,
        VCS_UPDATE = cmdUpdate,
        VCS_BRINGTODATE = cmdBringToDate,
        VCS_CHECKIN_PROJECT = cmdCheckInProject,
        VCS_COMMIT_PROJECT = cmdCommitProject,
        VCS_REFRESH_PROJECT = cmdRefreshProject,
        VCS_UPDATE_PROJECT = cmdUpdateProject,
        VCS_CLEANUP = cmdCleanUp,
        VCS_REVERT = cmdRevert,
        VCS_RESOLVE_CONFLICTS = cmdResolveConflicts,
        VCS_COMPARE_HEAD = cmdCompareWithHead,
        VCS_ADD_TO_IGNORE_LIST = cmdAddToIgnoreList,
        VCS_PUSH_TO_REMOTE = cmdPushToRemote,
        VCS_RESTORE = cmdRestore,
        VCS_GET_MAX = cmdNewProject,
    }

    /// <summary>
    /// The statuses a VCS provider reports for a file (members of a packed set). The first
    /// eleven are the classic statuses; the other names are those the parts use.
    /// </summary>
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
        vcsArchived,
        vcsUpdated,
        vcsUpToDate,
        vcsRenamed,
        vcsUntracked,
        vcsIgnored,
        vcsUnknown,
        vcsStatusAdditional,
        // Names the callers use for these members.
        IDE_VCS_CONTROLLED = vcsControlled,
        VCS_Locked = vcsLocked,
        VCS_LOCKEDUSER = vcsLocked,
        VCS_LOCKEDBRANCH = vcsLocked,
        vcsm_CheckedInOther = vcsLocked,
        VCS_LockedByMe = vcsByMe,
        vcsm_OutOfDate = vcsOutOfDate,
        vcsm_OutOfDateOther = vcsOutOfDate,
        VCS_NEEDSPATCH = vcsOutOfDate,
        VCS_Modified = vcsModified,
        VCS_CHECKED_OUT = vcsModified,
        vcsm_CheckedOut = vcsModified,
        evCheckedOut = vcsModified,
        VCS_Missing = vcsMissing,
        VCS_MISSING = vcsMissing,
        vcsm_Missing = vcsMissing,
        VCS_ADDED = vcsAdded,
        VCS_ADDEDUSER = vcsAdded,
        VCS_ScheduleAdd = vcsAdded,
        vcsm_Added = vcsAdded,
        VCS_ScheduleDelete = vcsDeleted,
        VCS_Inconsistent = vcsInconsistent,
        VCS_Refreshing = vcsRefreshing,
        VCS_Archived = vcsArchived,
        VCS_UNCHECKED_IN = vcsArchived,
        VCS_OK = vcsArchived,
        VCS_Updated = vcsUpdated,
        VCS_CONFLICT = vcsUpdated,
        vcsm_ConflictMergeRequired = vcsUpdated,
        VCS_UpToDate = vcsUpToDate,
        VCS_Renamed = vcsRenamed,
        vcsm_Moved = vcsRenamed,
        VCS_NOT_IN_REPOSITORY = vcsUntracked,
        evUntracked = vcsUntracked,
        VCS_IGNORE = vcsIgnored,
        eNotInStatus = vcsIgnored,
        VCS_UNKNOWN = vcsUnknown,
        evUnknown = vcsUnknown,
        VCS_STATUS_ADDITIONAL = vcsStatusAdditional,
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
        IVcsProject CreateProject();
    }

    /// <summary>
    /// The host's version control manager (the Version Control server).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("99202C3D-9158-4465-B460-0FCDF639EA4F")]
    public interface IVcsManager
    {
        void CreateVcsProject(RT_ClientServerInterface.IDXPProject argOwnedProject, [MarshalAs(UnmanagedType.BStr)] string argProjectFullPath);
        IVcsRevisions GetRevisions(IVcsProject argVcsProject, [MarshalAs(UnmanagedType.BStr)] string argDocumentPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsVCSActive();
        /// <summary>Reads the VCS data of the files anew.</summary>
        void Refresh(RT_VCSFileNames.IVcsFileNames argFileNames);
        /// <summary>The working folder of the database library repository.</summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SVNDbLibRepositoryWorkingFolder();
        /// <summary>The revision of the document's latest version-control revision, empty when it has none.</summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVcsRevisionStringForDocument([MarshalAs(UnmanagedType.BStr)] string argDocumentPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TryToGetVcsRevisionStringForDocument([MarshalAs(UnmanagedType.BStr)] string argDocumentPath, [MarshalAs(UnmanagedType.BStr)] out string argText);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsProject2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string RevertToRevision([MarshalAs(UnmanagedType.BStr)] string argRevision);
    }

    /// <summary>
    /// Connection test, fetch and local revisions of distributed VCS projects.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsProject3
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool TestConnection([MarshalAs(UnmanagedType.I1)] bool argSilentMode);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Fetch();
        IVcsRevisions GetLocalRevisions([MarshalAs(UnmanagedType.BStr)] string argFileName);
    }

    /// <summary>
    /// A Git project: push and the counts of commits ahead of and behind its remote.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGitVcsProject
    {
        int GetAheadCount();
        int GetBehindCount();
        int Push();
        object Internal_GetIgnoredFiles();
    }

    public static class GitVcsProjectExtensions
    {
        /// <summary>The files Git ignores in the project's working copy.</summary>
        public static RT_VCSFileNames.IVcsFileNames GetIgnoredFiles(this IGitVcsProject project)
        {
            return project.Internal_GetIgnoredFiles() as RT_VCSFileNames.IVcsFileNames;
        }
    }

    /// <summary>
    /// The managed-project share (subject and server GUIDs) of a VCS project.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsShareProject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubjectGUID();
        void SetSubjectGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetServerGUID();
        void SetServerGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("131F8BB2-1E3C-4C51-AE32-7376D38FDEED")]
    public interface IVcsProvider
    {
        IVcsDesignVault AddRegisteredDesignVault();
        IVcsDesignVault CreateDesignVault();
        IVcsProject CreateProject();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetValid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAutoConnect();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnderVersionControl([MarshalAs(UnmanagedType.BStr)] string argProjectPath);
        void ReloadOptions();
        void SaveOptions();
        int RegisteredDesignVaultCount();
        IVcsDesignVault GetRegisteredDesignVault(int argIndex);
        void ClearRegisteredDesignVaults();
        RT_ClientServerInterface.IOptionsPage GetOptionPage();
        /// <summary>The files (and with recursive those of the sub-folders) under the path in the repository.</summary>
        RT_VCSFileNames.IVcsFileNames ListRepository([MarshalAs(UnmanagedType.BStr)] string argRepositoryAddress, [MarshalAs(UnmanagedType.BStr)] string argPath, [MarshalAs(UnmanagedType.I1)] bool argRecursive);
        /// <summary>The registered vault whose default working copy holds the folder; null if none.</summary>
        IVcsDesignVault DesignVaultForFolder([MarshalAs(UnmanagedType.BStr)] string argFolderPath);
        /// <summary>Replaces the registered vaults by those stored in the provider's section.</summary>
        void LoadDesignVaultsFromIni(RT_ClientServerInterface.IOptionsReader argReader, [MarshalAs(UnmanagedType.BStr)] string argProviderId);
    }

    /// <summary>
    /// Providers that keep their data in a folder of the working copy (".git").
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVcsProvider2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMetadataPath();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F469F967-B8D1-4913-AC7D-29B9B18CF00C")]
    public interface IVcsRevisionInfo
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCheckedOut();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComment();
        /// <summary>The time as an OLE automation date.</summary>
        double GetDateTime();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLifeCyclePhase();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevision();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserName();
    }

    public enum TCreateKind
    {
        VCS_CREATE_SET_VAULT = 0,
        ckCreateDVforProject = 1,
        ckCreateDVforFilesFolder = 2,
        VCS_CK_Cloud = 3,
        eCreateSSH = 4,
        // Names the callers use for these members.
        ckNIL = VCS_CREATE_SET_VAULT,
        eCreateKind_Share = VCS_CK_Cloud,
    }
}

namespace RT_VcsInterfaces
{
    /// <summary>
    /// Packed set of TVCSStatus members.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TVCSStatusSet
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] RawData;

        public TVCSStatusSet(params TVCSStatus[] values)
        {
            RawData = Basic.SetConverter<TVCSStatus>.SetToByteArray(values);
        }

        /// <summary>True once a status has been stored (a default set holds no data).</summary>
        public bool Allocated
        {
            get { return RawData != null; }
        }

        public void Add(TVCSStatus value)
        {
            Basic.SetConverter<TVCSStatus>.SetValue(value, ref RawData);
        }

        public bool ContainsValue(TVCSStatus value)
        {
            return Basic.SetConverter<TVCSStatus>.ContainsValue((byte)value, RawData);
        }

        public TVCSStatus[] GetValues()
        {
            return Basic.SetConverter<TVCSStatus>.ByteArrayToSet(RawData);
        }

        public static explicit operator System.Collections.Generic.HashSet<TVCSStatus>(TVCSStatusSet set)
        {
            return new System.Collections.Generic.HashSet<TVCSStatus>(set.GetValues());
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

        public bool ContainsValue(TVcsAddFlag value)
        {
            return Basic.SetConverter<TVcsAddFlag>.ContainsValue((byte)value, RawData);
        }
    }

    /// <summary>
    /// Native method pointer (code + data) called back for every file added.
    /// </summary>
    public struct TAddedFileCallBackMethod
    {
        public IntPtr Code;
        public IntPtr Data;

        public TAddedFileCallBackMethod(IntPtr code, IntPtr data)
        {
            Code = code;
            Data = data;
        }
    }

    /// <summary>
    /// Settings record handed to InitializeAndAddFiles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TVCSAddFilesSettings
    {
    }
}
