using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Media.Imaging;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using RT_ClientServerInterface;
using RT_VcsInterfaces;

// Contracts of the Version Control services that the domain services (091) implement and the
// views (109) and commands (156) call; members are those the callers use.
namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// State of a host command as shown on its menu item or button.
    /// </summary>
    public interface ICommandState
    {
        bool Enabled { get; set; }
        bool Visible { get; set; }
        bool IsChecked { get; set; }
        StringBuilder Caption { get; set; }
    }

    public class CommandState : ICommandState
    {
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool IsChecked { get; set; }
        public StringBuilder Caption { get; set; }
    }

    /// <summary>
    /// Dialogs and messages the services show to the user.
    /// </summary>
    public interface IUIService
    {
        VcsCheckoutData CollectCheckoutData();
        VcsAddFilesData CollectProjectFiles(string projectPath, bool isKeepCheckOutVisible, DialogType type, TProviderType providerType, bool hideNotInProject = false, string comment = "", bool showUI = true);
        VcsCommitDocumentData GetCommitDocumentData(string comment, bool isKeepCheckOutVisible = false);
        VcsAddFilesData GetCommitProjectData(TProviderType type, string projectPath, bool isKeepCheckOutVisible = false);
        VcsImportData GetImportData(string projectName);
        VcsImportData GetImportData(IVcsDesignVault designVault, string projectPath);
        PurgeHistoryData GetPurgeHistoryConfirmationData();
        bool GetQueryLabelConfirmation(string message, ref string newLabel);
        bool GetUserConfirmation(string message);
        bool GetUserOKCancelConfirmation(string message);
        bool GetUserYesNoConfirmation(string message);
        MultipleChoiceResult GetYesAllNoChoiceResult(string message);
        void RefreshStorageManagerPanel();
        void ShowError(string message, string title);
        void ShowLocalHistoryDialog();
    }

    /// <summary>
    /// File system access of the services, so that it can be replaced in tests.
    /// </summary>
    public interface IFileSystemService
    {
        void CopyDirectory(DirectoryInfo source, string destination, bool recursive = true, Action<string, string> fileCopied = null);
        void CopyFile(string sourceFilePath, string destinationFilePath, bool overwrite);
        string CreateDirectory(string folderPath);
        void CreateEmptyFile(string fileName);
        void DeleteFile(string fileName);
        void DeleteFolder(string folderPath, bool recursive);
        void FileMove(string oldFilePath, string newFilePath);
        FileAttributes GetAttributes(string filePath);
        IEnumerable<string> GetChildFolders(string path, bool recursive = false);
        string GetDrive(string path);
        string GetExtension(string path);
        string GetFileName(string path);
        IEnumerable<string> GetFiles(string folderPath, bool allDirectories = false);
        string GetFolderName(string path);
        DateTime GetLastModifiedDate(string path);
        string GetParentFolder(string path);
        string GetTemporaryFolder(string subfolderToCreate = null);
        bool IsDirectory(string path);
        bool IsDirectoryExists(string path);
        bool IsFileExists(string path);
        bool IsHiddenPath(string path);
        bool IsReadOnly(string file);
        void SetAttributes(string filePath, params FileAttributes[] attributes);
        void SetFileAttributes(string file, FileAttributes attributes);
        void SetFileLastWriteTime(string filePath, DateTime time);
        void SetFileProperties(FileModel fileModel);
    }

    public interface ILocalHistoryService
    {
        bool CanLocalRevert(LocalHistoryItem selectedHistoryItem);
        void Compare(LocalHistoryItem item1, LocalHistoryItem item2, bool usePCBCopperDifference);
        void DeleteVersion(ICollection<LocalHistoryItem> selectedHistoryItems);
        void FillHistory(string documentPath, ICollection<LocalHistoryItem> allHistoryItems, bool showAutobackups);
        int GetFileIndex(string identifier);
        LocalHistoryInfo GetLocalHistoryInfo(string fileName);
        bool IsAutobackupLabel(string filePath);
        void LocalRevert(LocalHistoryItem localHistoryItem);
        void OpenVersion(LocalHistoryItem localHistoryItem);
        bool TryLabelVersion(LocalHistoryItem localHistoryItem);
        bool TryPurgeHistory(IEnumerable<string> fileNames, PurgeHistoryData purgeData);
        void UpdateLocalHistoryItem(LocalHistoryItem historyItem);
    }

    public interface IRevisionsHistoryService
    {
        void Compare(IVcsProject currentVcsProject, RevisionsHistoryItem item1, RevisionsHistoryItem item2, bool usePCBCopperDifference);
        void FillRevisions(IVcsProject currentVcsProject, string fileName, ICollection<RevisionsHistoryItem> revisionsHistoryItems);
        void OpenRevision(IVcsProject currentVcsProject, RevisionsHistoryItem revisionsHistoryItem);
    }

    /// <summary>
    /// Local history and VCS revisions of one document in one list.
    /// </summary>
    public interface ICombinedHistoryService
    {
        void Compare(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> historyItem1, ICombinedHistoryItemWrapper<HistoryItemBase> historyItem2, bool usePCBCopperDifference);
        void DeleteVersion(ICollection<ICombinedHistoryItemWrapper<HistoryItemBase>> selectedHistoryItems);
        void FillHistory(string fileName, IList<ICombinedHistoryItemWrapper<HistoryItemBase>> historyItems, bool showAutobackups);
        void LocalRevert(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper);
        void OpenVersion(string fileName, ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper);
        bool TryLabelVersion(ICombinedHistoryItemWrapper<HistoryItemBase> combinedHistoryItemWrapper);
    }

    /// <summary>
    /// One entry of the combined history: the wrapped item and the kind of history it comes from.
    /// </summary>
    public interface ICombinedHistoryItemWrapper<out T>
        where T : HistoryItemBase
    {
        T HistoryItem { get; }
        HistoryType HistoryType { get; }
        string Version { get; }
        string Comment { get; }
    }

    public interface IHistoryComparerService
    {
        void CompareDocument(string workingFile, string file1, string file2, bool file1Saved, bool file2Saved, bool usePCBCopperDifference);
        string GetRevisionFileName(IVcsProject project, string revision, string fileName);
        string GetRevisionFileName(string revision, string fileName);
        bool SaveRevision(IVcsProject project, string document, string revision, string fileName);
    }

    public interface ISvnDbLibService
    {
        IEnumerable<string> GetCurrentSvnDbLibTopLevelFolders();
        IEnumerable<string> GetLibrarySearchPath(IDXPSVNDatabaseLibDocument svnDbLibDocument);
        IVcsProject GetWorkingFolderVCSProject();
        bool IsSvnDblibPath(string path);
        string SVNDblibDoc_GetWorkingDirectoryNameFromRepositoryPath(string repositoryPath, string repositoryURL);
    }

    /// <summary>
    /// The known VCS provider types with their ids, captions, file names and option keys.
    /// </summary>
    public interface IProviderDefinitions
    {
        IList<ProviderMetadata> ProvidersMetadata { get; }
        ProviderMetadata GetProviderByFileName(string name);
        ProviderMetadata GetProviderByName(string name);
        ProviderMetadata GetProviderByType(TProviderType type);
    }

    public interface IProviderLoader
    {
        NativeProvider LoadProviderFromFile(string filePath);
        List<NativeProvider> LoadProvidersFromFolder(string folderPath, bool checkHandle);
    }

    /// <summary>
    /// Reads "Name=Value|Name2=Value2" command parameters and URL query parameters.
    /// </summary>
    public interface IParameterParser
    {
        IVcsCommandData GetVcsCommandData(string parameters);
        IDictionary<string, string> ParseUrlParameters(string parametersStr);
        bool TryGetParameterValue(string parameters, string parameterKey, out string parameterValue);
    }

    public interface IIconFileImageExtractorService
    {
        string FindFileImage(string fileName, ImageLocations[] locations = null);
        BitmapImage GetImageFromFileName(string fileName, bool checkForTextFiles);
    }

    public interface IPreferencesRepositoryService
    {
        IList<Repository> GetRepositories();
        Repository CreateRepository(TProviderType type, RT_VCSFileNames.IVcsFileNames names, string newName, bool createNew);
        IEnumerable<ProviderMetadata> GetExistingProvidersMetadata();
        bool GetModified(IList<Repository> repositories, bool baseValue);
        void UpdateRepositoryState(IEnumerable<Repository> repositories);
    }

    public interface IPreferencesLocalHistoryService
    {
        ILocalHistoryPreferences GetDefaultLocalHistoryPreferences();
        ILocalHistoryPreferences GetLocalHistoryPreferences();
        void SaveSettings(ILocalHistoryPreferences localHistory);
    }

    public interface IPreferencesSvnLibrariesService
    {
        ISvnLibrariesPreferences GetDefaultSvnLibrariesPreferences();
        ISvnLibrariesPreferences GetSvnLibrariesPreferences();
        void SaveSettings(ISvnLibrariesPreferences svnLibrariesPreferences);
    }

    public interface ILocalHistoryPreferences
    {
        int NumberOfDays { get; }
        bool UseGlobalRepository { get; }
        string GlobalRepositoryPath { get; }
        bool AddAutoSaves { get; }
        void CopyFrom(ILocalHistoryPreferences source);
    }

    public interface ISvnLibrariesPreferences
    {
        int UpdateThreshold { get; }
        string WorkingFolder { get; }
        string CacheFolder { get; }
        void CopyFrom(ISvnLibrariesPreferences source);
    }

    public interface IVersionControlOptionsFormDataManager : IOptionsFormDataManager
    {
    }

    public interface IDesignRepositoriesOptionsFormDataManager : IOptionsFormDataManager
    {
    }

    public interface ILocalHistoryOptionsFormDataManager : IOptionsFormDataManager
    {
    }

    public interface ISvnLibrariesOptionsFormDataManager : IOptionsFormDataManager
    {
    }

    /// <summary>
    /// The Version Control server module as the plug-in factory hands it to the host.
    /// </summary>
    public interface IVersionControlServerModule
    {
    }
}
