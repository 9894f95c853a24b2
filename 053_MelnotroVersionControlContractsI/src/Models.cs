using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;
using RT_VcsInterfaces;

// Model classes the Version Control services and views exchange; members are those the callers use.
namespace Melnotro.VersionControl.Contracts.Models
{
    /// <summary>
    /// A design repository (design vault) of a VCS provider, as listed in the preferences. Its
    /// status is read from the vault once and kept until ReInitStatus.
    /// </summary>
    public class Repository : NotifyPropertyChangedBase
    {
        private readonly IVcsDesignVault designVault;
        private string status;

        public Repository(IVcsDesignVault designVault)
        {
            this.designVault = designVault;
        }

        public string Name => designVault.GetName();

        /// <summary>The repository address, which identifies the repository.</summary>
        public string FullPath => designVault.GetRepositoryAddress();

        /// <summary>The address as shown at the root of the repository tree.</summary>
        public string Path => FullPath;

        public TProviderType ProviderType => designVault.GetProviderType();

        public TCreateKind CreateKind => designVault.GetCreateKindKind();

        public bool IsActivated => designVault.GetActivated();

        public string Status => status ?? (status = designVault.Status());

        public IVcsDesignVault GetNativeRepository()
        {
            return designVault;
        }

        public IVcsProvider GetProvider()
        {
            return designVault.GetProvider();
        }

        /// <summary>Copies this repository's settings into another design vault.</summary>
        public void CopyTo(IVcsDesignVault target)
        {
            designVault.CopyTo(target);
        }

        /// <summary>Same provider type, name and address (ignoring case) as the design vault.</summary>
        public bool IsEqual(IVcsDesignVault other)
        {
            return other != null
                && ProviderType == other.GetProviderType()
                && string.Equals(Name, other.GetName(), StringComparison.OrdinalIgnoreCase)
                && string.Equals(FullPath, other.GetRepositoryAddress(), StringComparison.OrdinalIgnoreCase);
        }

        public bool RunPropertiesForm(RT_VCSFileNames.IVcsFileNames existingNames, bool createNew)
        {
            return designVault.RunPropertiesForm(existingNames, createNew);
        }

        /// <summary>Creates the new repository; returns the error text, empty on success.</summary>
        public string CommitCreation()
        {
            return designVault.CommitCreation();
        }

        /// <summary>Forgets the status so that it is read from the vault again.</summary>
        public void ReInitStatus()
        {
            status = null;
            RaisePropertyChanged(nameof(Status));
        }

        /// <summary>Shows the vault's current name, address, kind and status.</summary>
        public void Refresh()
        {
            status = null;
            RaisePropertiesChanged(nameof(Name), nameof(FullPath), nameof(Path), nameof(ProviderType), nameof(CreateKind), nameof(IsActivated), nameof(Status));
        }
    }

    /// <summary>
    /// A VCS provider as shown on the preferences page, with its enabled state.
    /// </summary>
    public class Provider : NotifyPropertyChangedBase
    {
        private bool isEnabled;
        private WpfOptionsForm optionPage;

        public Provider(IVcsProvider vcsProvider, ProviderMetadata metadata)
        {
            VcsProvider = vcsProvider;
            Metadata = metadata;
        }

        public IVcsProvider VcsProvider { get; }

        public ProviderMetadata Metadata { get; }

        public TProviderType ProviderType => Metadata.ProviderType;

        /// <summary>The form of the provider's own options page, made on first use; null if it has none.</summary>
        public WpfOptionsForm OptionPage => optionPage ?? (optionPage = (VcsProvider.GetOptionPage() as DXP.OptionsPage)?.Form as WpfOptionsForm);

        public bool IsEnabled
        {
            get => isEnabled;
            set => Set(ref isEnabled, value);
        }
    }

    /// <summary>
    /// What is known of one VCS provider type before its DLL is loaded.
    /// </summary>
    public class ProviderMetadata
    {
        public ProviderMetadata(TProviderType providerType, string id, string caption, bool enabledByDefault, string defaultFileName, string implementingFolder, string storeOption)
        {
            ProviderType = providerType;
            Id = id;
            Caption = caption;
            EnabledByDefault = enabledByDefault;
            DefaultFileName = defaultFileName;
            ImplementingFolder = implementingFolder;
            StoreOption = storeOption;
        }

        public TProviderType ProviderType { get; }
        public string Id { get; }
        public string Caption { get; }
        public bool EnabledByDefault { get; }
        public string DefaultFileName { get; }
        /// <summary>A folder whose presence in a project folder marks the project as this provider's.</summary>
        public string ImplementingFolder { get; }
        /// <summary>Option name prefix under which the provider's repositories are stored.</summary>
        public string StoreOption { get; }
    }

    /// <summary>
    /// A provider DLL. Known provider types are loaded only when first used; until then the number
    /// of their repositories is the one stored in the options.
    /// </summary>
    public class NativeProvider
    {
        private readonly string filePath;
        private readonly ProvderLoader loader;
        private readonly int storedRepositoryCount;
        private IVcsProvider vcsProvider;
        private bool loadTried;

        public NativeProvider(ProviderMetadata metadata, string filePath, ProvderLoader loader, int storedRepositoryCount)
        {
            Metadata = metadata;
            this.filePath = filePath;
            this.loader = loader;
            this.storedRepositoryCount = storedRepositoryCount;
        }

        public NativeProvider(ProviderMetadata metadata, IVcsProvider vcsProvider, IntPtr handle)
        {
            Metadata = metadata;
            this.vcsProvider = vcsProvider;
            Handle = handle;
            loadTried = true;
        }

        public ProviderMetadata Metadata { get; }

        public IntPtr Handle { get; private set; }

        public bool Loaded => vcsProvider != null;

        /// <summary>The provider, loaded from its file on first use; null when loading failed.</summary>
        public IVcsProvider VcsProvider
        {
            get
            {
                if (!loadTried)
                {
                    loadTried = true;
                    if (loader(filePath, out var provider, out var handle))
                    {
                        vcsProvider = provider;
                        Handle = handle;
                    }
                }

                return vcsProvider;
            }
        }

        public int RegisteredDesignVaultCount()
        {
            return Loaded ? vcsProvider.RegisteredDesignVaultCount() : storedRepositoryCount;
        }
    }

    /// <summary>
    /// A file shown in the Storage Manager. Editing <see cref="File"/> raises FileRenaming with the
    /// old full name and the new file name; the listener then calls FolderRenamed or RevertFileName.
    /// </summary>
    public class FileModel : NotifyPropertyChangedBase
    {
        private string file;
        private string statusString;
        private bool isFocusedDocument;
        private bool isModified;

        public event EventHandler<ValueChangedEventArgs<string>> FileRenaming;

        public string File
        {
            get => file;
            set
            {
                // The first assignment names the file; later ones are renames by the user.
                if (file == null || string.IsNullOrEmpty(FullName))
                {
                    Set(ref file, value);
                    return;
                }

                if (value == file)
                {
                    return;
                }

                PendingName = value;
                FileRenaming?.Invoke(this, new ValueChangedEventArgs<string>(FullName, value));
            }
        }

        public string FullName { get; set; }

        /// <summary>The new name while a rename is being applied.</summary>
        public string PendingName { get; private set; }

        public string Kind { get; set; }
        public bool IsHidden { get; set; }
        public bool IsDocumentInProject { get; set; }
        public TVCSStatusSet Status { get; set; }
        public ImageSource Icon { get; set; }
        public long Size { get; set; }
        public DateTime DateModified { get; set; }

        public string StatusString
        {
            get => statusString;
            set => Set(ref statusString, value);
        }

        public bool IsModified
        {
            get => isModified;
            set => Set(ref isModified, value);
        }

        public bool IsFocusedDocument
        {
            get => isFocusedDocument;
            set => Set(ref isFocusedDocument, value);
        }

        /// <summary>Takes the new name after a successful rename.</summary>
        public void FolderRenamed(string newName)
        {
            PendingName = null;
            FullName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FullName) ?? string.Empty, newName);
            Set(ref file, newName, nameof(File));
        }

        /// <summary>Shows the old name again after a rename was refused.</summary>
        public void RevertFileName()
        {
            PendingName = null;
            RaisePropertyChanged(nameof(File));
        }
    }

    /// <summary>
    /// A folder of the Storage Manager tree. Editing <see cref="Folder"/> raises FolderRenaming
    /// with the old and the new full path; the listener then calls FolderRenamed or RevertFolderName.
    /// </summary>
    public class FolderModel : NotifyPropertyChangedBase
    {
        private string folder;
        private string status;
        private string locationInRepository;
        private bool isSelected;

        public event EventHandler<ValueChangedEventArgs<string>> FolderRenaming;

        public string Folder
        {
            get => folder;
            set
            {
                if (folder == null || string.IsNullOrEmpty(Path))
                {
                    Set(ref folder, value);
                    return;
                }

                if (value == folder)
                {
                    return;
                }

                var parent = System.IO.Path.GetDirectoryName(Path.TrimEnd(System.IO.Path.DirectorySeparatorChar)) ?? string.Empty;
                FolderRenaming?.Invoke(this, new ValueChangedEventArgs<string>(Path, System.IO.Path.Combine(parent, value)));
            }
        }

        public string Path { get; set; }

        public ObservableItemsCollection<FolderModel> Folders { get; } = new ObservableItemsCollection<FolderModel>();

        public string DesignVaultName { get; set; }
        public bool ContainsAnyProjectFolders { get; set; }
        public bool IsInconsistent { get; set; }
        public bool IsOutsideProject { get; set; }
        public bool IsLinked { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set => Set(ref isSelected, value);
        }

        public string Status
        {
            get => status;
            set => Set(ref status, value);
        }

        public string LocationInRepository
        {
            get => locationInRepository;
            set => Set(ref locationInRepository, value);
        }

        /// <summary>Takes the new name after a successful rename.</summary>
        public void FolderRenamed(string newName)
        {
            var parent = System.IO.Path.GetDirectoryName(Path.TrimEnd(System.IO.Path.DirectorySeparatorChar)) ?? string.Empty;
            Path = System.IO.Path.Combine(parent, newName);
            Set(ref folder, newName, nameof(Folder));
        }

        /// <summary>Shows the old name again after a rename was refused.</summary>
        public void RevertFolderName()
        {
            RaisePropertyChanged(nameof(Folder));
        }
    }

    /// <summary>
    /// Placeholder child shown under a folder until its sub-folders are loaded.
    /// </summary>
    public class PreviewFolderModel : FolderModel, IPreviewTreeItem
    {
    }

    /// <summary>
    /// One version of a document in a history list.
    /// </summary>
    public abstract class HistoryItemBase
    {
        public string Identifier { get; set; }
        public DateTime Time { get; set; }
        public string Event { get; set; }
        public int Index { get; set; }
    }

    /// <summary>
    /// A version kept in the local history (a backup file) or the saved file itself.
    /// </summary>
    public class LocalHistoryItem : HistoryItemBase
    {
        public string Version { get; set; }
        public string Label { get; set; }
        public string FileName { get; set; }
    }

    /// <summary>
    /// A revision of a document in the VCS repository.
    /// </summary>
    public class RevisionsHistoryItem : HistoryItemBase
    {
        public string Revision { get; set; }
        public string Author { get; set; }
        public string Comment { get; set; }
        public bool IsCheckOut { get; set; }
        public bool IsOpenDocument { get; set; }
        public bool IsLastSavedContents { get; set; }
    }

    public class CombinedLocalHistoryItemWrapper : ICombinedHistoryItemWrapper<LocalHistoryItem>
    {
        public CombinedLocalHistoryItemWrapper(LocalHistoryItem historyItem, HistoryType historyType)
        {
            HistoryItem = historyItem;
            HistoryType = historyType;
        }

        public LocalHistoryItem HistoryItem { get; }
        public HistoryType HistoryType { get; }
        public string Version => HistoryItem.Version;
        public string Comment => HistoryItem.Label;
    }

    public class CombinedRevisionsHistoryItemWrapper : ICombinedHistoryItemWrapper<RevisionsHistoryItem>
    {
        public CombinedRevisionsHistoryItemWrapper(RevisionsHistoryItem historyItem, HistoryType historyType)
        {
            HistoryItem = historyItem;
            HistoryType = historyType;
        }

        public RevisionsHistoryItem HistoryItem { get; }
        public HistoryType HistoryType { get; }
        public string Version => HistoryItem.Revision;
        public string Comment => HistoryItem.Comment;
    }

    /// <summary>
    /// A local history entry as the history manager reports it.
    /// </summary>
    public class LocalHistoryInfo
    {
        public string FileName { get; set; }
        public int Version { get; set; }
        public string Label { get; set; }
    }

    public class PurgeHistoryData
    {
        public PurgeType PurgeType { get; set; }
        public int PurgeOlderThanDays { get; set; }
        public DateTime PurgeBeforeDate { get; set; }
        public bool KeepAtLeast { get; set; }
        public int NumberToKeep { get; set; }
        public bool IncludeLabels { get; set; }
    }

    /// <summary>Files to add or commit, with the comment and options chosen in the dialog.</summary>
    public class VcsAddFilesData
    {
        public VcsAddFilesData(RT_VCSFileNames.IVcsFileNames fileNames, string comment, bool isKeepCheckOut = false)
        {
            FileNames = fileNames;
            Comment = comment;
            IsKeepCheckOut = isKeepCheckOut;
        }

        public RT_VCSFileNames.IVcsFileNames FileNames { get; }
        public string Comment { get; }
        public bool IsKeepCheckOut { get; }
        public bool Push { get; set; }
        public bool Commit { get; set; }
    }

    public class VcsCommitDocumentData
    {
        public VcsCommitDocumentData(string comment)
        {
            Comment = comment;
        }

        public string Comment { get; }
    }

    /// <summary>Where a project is imported to: the design vault and the path inside it.</summary>
    public class VcsImportData
    {
        public VcsImportData()
        {
        }

        public VcsImportData(IVcsDesignVault vault, string path)
        {
            Vault = vault;
            Path = path;
        }

        public IVcsDesignVault Vault { get; set; }
        public string Path { get; set; }
    }

    public class VcsCheckoutData
    {
        public IVcsDesignVault Vault { get; set; }
        public string CheckoutPath { get; set; }
        public string PathWithinVault { get; set; }
    }

    /// <summary>
    /// A list of file names as the host's VCS interfaces pass them.
    /// </summary>
    public class VcsFileNames : RT_VCSFileNames.IVcsFileNames
    {
        private readonly System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();

        public void Add(string argProjectFullPath)
        {
            names.Add(argProjectFullPath);
        }

        public void AddStrings(RT_VCSFileNames.IVcsFileNames argFileNamesInVcsProject)
        {
            AddRange(argFileNamesInVcsProject);
        }

        /// <summary>Appends all names of another list; a null list adds nothing.</summary>
        public void AddRange(RT_VCSFileNames.IVcsFileNames fileNames)
        {
            if (fileNames == null)
            {
                return;
            }

            for (var i = 0; i < fileNames.GetCount(); i++)
            {
                names.Add(fileNames.GetItems(i));
            }
        }

        public void Clear()
        {
            names.Clear();
        }

        /// <summary>Removes the name at an index (an int) or the name itself (a string); a negative index removes nothing.</summary>
        public void Delete(object argName)
        {
            if (argName is int index)
            {
                if (index >= 0 && index < names.Count)
                {
                    names.RemoveAt(index);
                }
            }
            else if (argName is string name)
            {
                names.Remove(name);
            }
        }

        public int GetCount()
        {
            return names.Count;
        }

        public string GetItems(int argIndex)
        {
            return names[argIndex];
        }

        public int IndexOf(string argName)
        {
            return names.IndexOf(argName);
        }

        /// <summary>The names as an array.</summary>
        public object List()
        {
            return names.ToArray();
        }
    }

    /// <summary>A host command parsed from its parameters.</summary>
    public class VcsCommandData : IVcsCommandData
    {
        public TVcsCommand Command { get; set; }
        public IVcsProject VcsProject { get; set; }
        public RT_VCSFileNames.IVcsFileNames FileNames { get; set; }
        public RT_ClientServerInterface.IServerDocumentView View { get; set; }
        public bool IsCheckoutSVNDBLIBWorkingFolders { get; set; }
        public bool IsCopperCompareMode { get; set; }
    }
}

namespace Melnotro.VersionControl.Contracts.Models.Tree
{
    /// <summary>
    /// A node of a file/folder tree built from paths (add-to-VCS and import dialogs).
    /// </summary>
    public class TreeItem : NotifyPropertyChangedBase, ITreeItem, ITreeBuilderItem<TreeItem>
    {
        private bool isChecked;
        private bool isExpanded;

        public string Name { get; set; }
        public string FullPath { get; set; }
        public ObservableCollection<TreeItem> ChildItems { get; set; } = new ObservableCollection<TreeItem>();
        public ImageSource Icon { get; set; }
        public string Status { get; set; }
        public bool IsNew { get; set; }
        public bool IsLinked { get; set; }
        public bool IsFile { get; set; }
        public bool IsInProject { get; set; }
        public int SortPriority { get; set; }

        public bool IsChecked
        {
            get => isChecked;
            set => Set(ref isChecked, value);
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set => Set(ref isExpanded, value);
        }

        /// <summary>This item followed by all items below it, depth first.</summary>
        public System.Collections.Generic.IEnumerable<TreeItem> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in ChildItems)
            {
                foreach (var item in child.SelfAndDescendants())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Sets the full path of the children (and, with recursive, of all descendants) from this
        /// item's full path and their names, separated by '/'.
        /// </summary>
        public void UpdateFullPath(bool recursive = false)
        {
            foreach (var child in ChildItems)
            {
                child.FullPath = string.IsNullOrEmpty(FullPath) ? child.Name : FullPath.TrimEnd('/') + "/" + child.Name;
                if (recursive)
                {
                    child.UpdateFullPath(true);
                }
            }
        }
    }
}

namespace Melnotro.VersionControl.Contracts.Models.Cache
{
    /// <summary>
    /// Cached VCS data of one file: status, location in the repository and revisions; null until read.
    /// </summary>
    public class VcsProjectMetadata : Interfaces.Cache.ICacheObject
    {
        public VcsProjectMetadata(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public TVCSStatusSet StatusSet { get; set; }
        public string Location { get; set; }
        public IVcsRevisions Revisions { get; set; }
    }
}

namespace Melnotro.VersionControl.Contracts.Models.History
{
    public class RegistryValue
    {
        public RegistryValue(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }

    /// <summary>
    /// A comment kept in the comment history; ID and FullName (the registry value name) are set
    /// when it is saved.
    /// </summary>
    public class CommentHistoryItem : Interfaces.History.ICommentHistoryItem
    {
        public CommentHistoryItem(string value)
        {
            Value = value;
        }

        public CommentHistoryItem(int id, string fullName, string value)
        {
            ID = id;
            FullName = fullName;
            Value = value;
        }

        public int ID { get; set; }
        public string FullName { get; set; }
        public string Value { get; }

        /// <summary>The comment on one line, as a list shows it.</summary>
        public string DisplayValue => Value?.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
    }
}

namespace Melnotro.VersionControl.Contracts.Models.CopyPaste
{
    public class FileCopyPasteItem : Interfaces.CopyPaste.ICopyPasteItem
    {
        public FileCopyPasteItem(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
        public CopyPasteItemType ItemType => CopyPasteItemType.File;
    }

    public class FolderCopyPasteItem : Interfaces.CopyPaste.ICopyPasteItem
    {
        public FolderCopyPasteItem(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
        public CopyPasteItemType ItemType => CopyPasteItemType.Folder;
    }
}
