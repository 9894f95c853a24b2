using System;
using RT_VcsInterfaces;

namespace Melnotro.Vcs.Common.Classes
{
    /// <summary>
    /// Base of a VCS provider's project: implements the host's project interfaces by handing each
    /// call to the provider's *Impl member. A file the provider reports as not in the repository
    /// reaches the host with an empty status, as any file not under version control does.
    /// </summary>
    public abstract class AbstractVcsProject : IVcsProject, IVcsProject2, IVcsProject3, ISupportService
    {
        protected abstract string AddImpl(IVcsFileNames fileNames, string comment, TVcsAddFlagSet flags);
        protected abstract void BringToDateImpl(string localFolderFullPath);
        protected abstract bool CanGetLocationInRepositoryImpl();
        protected abstract int CheckInImpl(IVcsFileNames fileNames, string comment);
        protected abstract int CheckInKeepImpl(IVcsFileNames fileNames, string comment);
        protected abstract string CheckoutProjectImpl(IVcsDesignVault designVault, string path, string localPath, string relPath);
        protected abstract string CheckoutProjectSilentlyImpl();
        protected abstract int CleanUpImpl(IVcsFileNames folders);
        protected abstract int CloseProjectImpl();
        protected abstract int CommitImpl(IVcsFileNames fileNames, string comment);
        protected abstract int DiffImpl(string fileName);
        protected abstract string GetAuxProjImpl();
        protected abstract bool GetCanCacheImpl();
        protected abstract int GetCommandOptionsImpl(TVcsCommand command);
        protected abstract bool GetConnectedImpl();
        protected abstract int GetImpl(IVcsFileNames fileNames);
        protected abstract string GetLocalProjImpl();
        protected abstract string GetLocationInRepositoryImpl(string fullPath);
        protected abstract IDXPProject GetProjectImpl();
        protected abstract string GetProjectNameImpl();
        protected abstract int GetProjPathImpl(IVcsDesignVault designVault);
        protected abstract bool FetchImpl();
        protected abstract IVcsRevisions GetLocalRevisionsImpl(string fileName);
        protected abstract bool TestConnectionImpl(bool silentMode);
        protected abstract int GetRevisionImpl(string fileName, string revision, string revisionFileName);
        protected abstract IVcsRevisions GetRevisions(string fileName, IVcsBackgroundThread thread);
        protected abstract TVCSStatusSet GetStatus(string fileName, IVcsBackgroundThread thread);
        protected abstract TVCSStatusSet GetLocalStatus(string fileName);
        protected abstract string GetOldPathImpl(string path);
        protected abstract IVcsFileNames GetOldPathsImpl(IVcsFileNames fileNames);
        protected abstract TVCSStatusSet GetStatusWithPrefetch(string fileName, IVcsBackgroundThread thread);
        protected abstract bool GetUseCommitImpl();
        protected abstract string GetUserNameImpl();
        protected abstract int HistoryImpl(IVcsFileNames fileNames);
        protected abstract void InitializeAndAddFilesImpl(IVCSAddFilesSettings settings);
        protected abstract void LinkLocalFolderImpl(string localFolderFullPath);
        protected abstract void ListImpl(string localFolderFullPath, IVcsFileNames fileNames);
        protected abstract void LoadFromFileImpl(string fileName);
        protected abstract int LockImpl(IVcsFileNames fileNames, string comment);
        protected abstract int OpenProjectImpl();
        protected abstract int PropertiesImpl(string fileName);
        protected abstract bool IsThreadSafeImpl();
        protected abstract TProviderType ProviderType();
        protected abstract int RemoveImpl(IVcsFileNames fileNames, string comment);
        protected abstract int RemoveProjectImpl(IVcsFileNames fileNames, string comment);
        protected abstract int RenameImpl(string oldName, string newName);
        protected abstract int ResolveImpl(IVcsFileNames fileNames);
        protected abstract int RunVcsImpl(IVcsFileNames fileNames);
        protected abstract void SaveToFileImpl(string fileName);
        protected abstract void SetAuxProjImpl(string value);
        protected abstract void SetLocalProjImpl(string value);
        protected abstract void SetProjectImpl(IDXPProject project);
        protected abstract void SetProjectNameImpl(string value);
        protected abstract void SetUserNameImpl(string value);
        protected abstract bool SupportsCommandImpl(TVcsCommand command, string fileName);
        protected abstract int UnlockImpl(IVcsFileNames fileNames);
        protected abstract IVcsDesignVault DesignVault();
        protected abstract int UpdateImpl(IVcsFileNames fileNames, bool force);
        protected abstract string RevertImpl(IVcsFileNames fileNames);
        protected abstract string RevertExImpl(IVcsFileNames fileNames, out IVcsFileNames argReverterFileNames);
        protected abstract string RevertToRevisionImpl(string revision);
        protected abstract string DeleteImpl(IVcsFileNames fileNames);
        protected abstract string GetRepositoryRootImpl();

        /// <summary>The services the project offers besides IVcsProject ("VcsProject").</summary>
        protected virtual bool SupportsServiceImpl(string argServiceName)
        {
            return string.Equals("VcsProject", argServiceName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The status as the host takes it: empty for a file not in the repository.
        /// </summary>
        public static TVCSStatusSet ToHostStatus(TVCSStatusSet status)
        {
            return status.ContainsValue(TVCSStatus.VCS_NOT_IN_REPOSITORY) ? new TVCSStatusSet(new TVCSStatus[0]) : status;
        }

        void IVcsProject.LoadFromFile(string argFileName) => LoadFromFileImpl(argFileName);
        void IVcsProject.SaveToFile(string argFileName) => SaveToFileImpl(argFileName);
        int IVcsProject.GetProjPath(IVcsDesignVault argDesignVault) => GetProjPathImpl(argDesignVault);
        int IVcsProject.OpenProject() => OpenProjectImpl();
        int IVcsProject.CloseProject() => CloseProjectImpl();
        int IVcsProject.RemoveProject(IVcsFileNames argFileNames, string argComment) => RemoveProjectImpl(argFileNames, argComment);
        int IVcsProject.RunVcs(IVcsFileNames argFileNames) => RunVcsImpl(argFileNames);
        TVCSStatusSet IVcsProject.GetStatus(string argFileName, IVcsBackgroundThread argThread) => ToHostStatus(GetStatus(argFileName, argThread));
        int IVcsProject.Properties(string argFileName) => PropertiesImpl(argFileName);
        int IVcsProject.Diff(string argFileName) => DiffImpl(argFileName);
        TVCSStatusSet IVcsProject.GetStatusWithPrefetch(string argFileName, IVcsBackgroundThread argThread) => ToHostStatus(GetStatusWithPrefetch(argFileName, argThread));
        string IVcsProject.Add(IVcsFileNames argFileNames, string argComment, TAddedFileCallBackMethod argAddedFileCallBack, TVcsAddFlags argFlags) => AddImpl(argFileNames, argComment, argFlags);
        int IVcsProject.CheckIn(IVcsFileNames argFileNames, string argComment) => CheckInImpl(argFileNames, argComment);
        int IVcsProject.CheckInKeep(IVcsFileNames argFileNames, string argComment) => CheckInKeepImpl(argFileNames, argComment);
        int IVcsProject.Lock(IVcsFileNames argFileNames, string argComment) => LockImpl(argFileNames, argComment);
        int IVcsProject.Remove(IVcsFileNames argFileNames, string argComment) => RemoveImpl(argFileNames, argComment);
        int IVcsProject.Unlock(IVcsFileNames argFileNames) => UnlockImpl(argFileNames);
        int IVcsProject.Get(IVcsFileNames argFileNames) => GetImpl(argFileNames);
        int IVcsProject.History(IVcsFileNames argFileNames) => HistoryImpl(argFileNames);
        int IVcsProject.Update(IVcsFileNames argFileNames, bool argForce) => UpdateImpl(argFileNames, argForce);
        int IVcsProject.Commit(IVcsFileNames argFileNames, string argComment) => CommitImpl(argFileNames, argComment);
        int IVcsProject.Resolve(IVcsFileNames argFileNames) => ResolveImpl(argFileNames);
        IVcsRevisions IVcsProject.GetRevisions(string argFileName, IVcsBackgroundThread argThread) => GetRevisions(argFileName, argThread);
        int IVcsProject.GetRevision(string argFileName, string argRevision, string argRevisionFileName) => GetRevisionImpl(argFileName, argRevision, argRevisionFileName);
        int IVcsProject.Rename(string argOldName, string argNewName) => RenameImpl(argOldName, argNewName);
        int IVcsProject.GetCommandOptions(TVcsCommand argCommand) => GetCommandOptionsImpl(argCommand);
        bool IVcsProject.SupportsCommand(TVcsCommand argCommand, string argFileName) => SupportsCommandImpl(argCommand, argFileName);
        bool IVcsProject.GetConnected() => GetConnectedImpl();
        bool IVcsProject.GetUseCommit() => GetUseCommitImpl();
        string IVcsProject.GetUserName() => GetUserNameImpl();
        string IVcsProject.GetProjectName() => GetProjectNameImpl();
        string IVcsProject.GetLocalProj() => GetLocalProjImpl();
        string IVcsProject.GetAuxProj() => GetAuxProjImpl();
        bool IVcsProject.GetCanCache() => GetCanCacheImpl();
        void IVcsProject.SetUserName(string argValue) => SetUserNameImpl(argValue);
        void IVcsProject.SetProjectName(string argValue) => SetProjectNameImpl(argValue);
        void IVcsProject.SetLocalProj(string argValue) => SetLocalProjImpl(argValue);
        void IVcsProject.SetAuxProj(string argValue) => SetAuxProjImpl(argValue);
        string IVcsProject.CheckoutProject(IVcsDesignVault argDesignVault, string argPath, string argLocalPath, string argRelPath) => CheckoutProjectImpl(argDesignVault, argPath, argLocalPath, argRelPath);
        void IVcsProject.LinkLocalFolder(string argLocalFolderFullPath) => LinkLocalFolderImpl(argLocalFolderFullPath);
        void IVcsProject.BringToDate(string argLocalFolderFullPath) => BringToDateImpl(argLocalFolderFullPath);
        void IVcsProject.InitializeAndAddFiles(TVCSAddFilesSettings argSettings) => InitializeAndAddFilesImpl(argSettings);
        string IVcsProject.GetLocationInRepository(string argFullPath) => GetLocationInRepositoryImpl(argFullPath);
        bool IVcsProject.CanGetLocationInRepository() => CanGetLocationInRepositoryImpl();
        string IVcsProject.CheckoutProjectSilently() => CheckoutProjectSilentlyImpl();
        void IVcsProject.List(string argLocalFolderFullPath, IVcsFileNames argFileNames) => ListImpl(argLocalFolderFullPath, argFileNames);
        int IVcsProject.CleanUp(IVcsFileNames argFolders) => CleanUpImpl(argFolders);
        IDXPProject IVcsProject.GetProject() => GetProjectImpl();
        void IVcsProject.SetProject(IDXPProject argProject) => SetProjectImpl(argProject);

        string IVcsProject.GetRepositoryRoot() => GetRepositoryRootImpl();
        IVcsDesignVault IVcsProject.DesignVault() => DesignVault();
        string IVcsProject.DesignVaultName() => DesignVault()?.GetName() ?? string.Empty;
        TProviderType IVcsProject.ProviderType() => ProviderType();
        bool IVcsProject.IsThreadSafe() => IsThreadSafeImpl();
        string IVcsProject.Delete(IVcsFileNames argFileNames) => DeleteImpl(argFileNames);
        string IVcsProject.Revert(IVcsFileNames argFileNames) => RevertImpl(argFileNames);

        string IVcsProject.RevertEx(IVcsFileNames argFileNames, out IVcsFileNames argRevertedFileNames) => RevertExImpl(argFileNames, out argRevertedFileNames);
        TVCSStatusSet IVcsProject.GetLocalStatus(string argFileName) => ToHostStatus(GetLocalStatus(argFileName));
        string IVcsProject.GetOldPath(string argPath) => GetOldPathImpl(argPath);
        void IVcsProject.GetOldPaths(IVcsFileNames argFileNames, out IVcsFileNames argOldFileNames) => argOldFileNames = GetOldPathsImpl(argFileNames);

        string IVcsProject2.RevertToRevision(string argRevision) => RevertToRevisionImpl(argRevision);
        bool IVcsProject3.TestConnection(bool argSilentMode) => TestConnectionImpl(argSilentMode);
        bool IVcsProject3.Fetch() => FetchImpl();
        IVcsRevisions IVcsProject3.GetLocalRevisions(string argFileName) => GetLocalRevisionsImpl(argFileName);
        bool ISupportService.SupportsService(string argServiceName) => SupportsServiceImpl(argServiceName);
    }
}
