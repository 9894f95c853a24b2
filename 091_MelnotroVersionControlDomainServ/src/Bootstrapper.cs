/*
 * Wires the version control domain layer into a DependencyContainer by mapping each contract
 * interface to its implementation in one chained expression. Most mappings pass
 * Lifetime.Singleton. The rest omit the lifetime argument and take whatever default Register
 * applies: ICommandState, IFileSystemService, the tree builder, the project metadata cache,
 * INotificationService, and the history and SvnDbLib services. Several implementations in this
 * document take IClient or IDXPWorkSpace in their constructors, and neither is mapped in this
 * method.
 */
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Background;
using Melnotro.VersionControl.Contracts.Interfaces.Cache;
using Melnotro.VersionControl.Contracts.Interfaces.CopyPaste;
using Melnotro.VersionControl.Contracts.Interfaces.History;
using Melnotro.VersionControl.Contracts.Interfaces.Notification;
using Melnotro.VersionControl.Contracts.Interfaces.Tree;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Cache;
using Melnotro.VersionControl.Contracts.Models.Tree;
using Melnotro.VersionControl.DomainServices.Background;
using Melnotro.VersionControl.DomainServices.Cache;
using Melnotro.VersionControl.DomainServices.CommandHandlers;
using Melnotro.VersionControl.DomainServices.CopyPaste;
using Melnotro.VersionControl.DomainServices.History;
using Melnotro.VersionControl.DomainServices.Notification;
using Melnotro.VersionControl.DomainServices.Tree;
using Melnotro.VersionControl.InversionOfControl;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.DomainServices
{
    /// <summary>
    /// Static holder with no state; its single method does all the registration.
    /// </summary>
    public static class Bootstrapper
    {
        public static void Initialize(DependencyContainer container)
        {
            // Each Register call returns an object on which the next call is made, so the list is
            // one statement. IPreferencesLocalHistoryService and
            // ISvnLibrariesOptionsFormDataManager each appear twice with the same implementation
            // and lifetime, and Register decides how a repeated mapping is treated. The tree
            // builder is mapped for the closed type ITreeBuilderService<TreeItem>, and the cache
            // for IManagedCacheStorage<VcsProjectMetadata>. Through these mappings only those type
            // arguments resolve to TreeBuilderService and ManagedMemoryCache.
            container
                .Register<IRegistryService, RegistryService>(Lifetime.Singleton)
                .Register<ICopyPasteService, CopyPasteService>(Lifetime.Singleton)
                .Register<ICommentHistoryService, CommentHistoryService>(Lifetime.Singleton)
                .Register<IVcsPreferences, VcsPreferences>(Lifetime.Singleton)
                .Register<IVcsProviderManager, VcsProviderManager>(Lifetime.Singleton)
                .Register<IProviderLoader, ProviderLoader>(Lifetime.Singleton)
                .Register<IVcsProjectCommandHandler, VcsProjectCommandHandler>(Lifetime.Singleton)
                .Register<IVcsDocumentCommandHandler, VcsDocumentCommandHandler>(Lifetime.Singleton)
                .Register<IVcsDirectoryCommandHandler, VcsDirectoryCommandHandler>(Lifetime.Singleton)
                .Register<IVcsSvnDbLibCommandHandler, VcsSvnDbLibCommandHandler>(Lifetime.Singleton)
                .Register<IProviderDefinitions, ProviderDefinitions>(Lifetime.Singleton)
                .Register<ICommandState, CommandState>()
                .Register<IFileSystemService, FileSystemService>()
                .Register<IVcsCommandService, VcsCommandService>(Lifetime.Singleton)
                .Register<IUIService, UIService>(Lifetime.Singleton)
                .Register<IPreferencesRepositoryService, PreferencesRepositoryService>(Lifetime.Singleton)
                .Register<IPreferencesLocalHistoryService, PreferencesLocalHistoryService>(Lifetime.Singleton)
                .Register<IVcsFileService, VcsFileService>(Lifetime.Singleton)
                .Register<IVcsProjectService, VcsProjectService>(Lifetime.Singleton)
                .Register<IVcsStatusService, VcsStatusService>(Lifetime.Singleton)
                .Register<IPreferencesLocalHistoryService, PreferencesLocalHistoryService>(Lifetime.Singleton)
                .Register<ITreeBuilderService<TreeItem>, TreeBuilderService>()
                .Register<IPreferencesSvnLibrariesService, PreferencesSvnLibrariesService>(Lifetime.Singleton)
                .Register<IVersionControlOptionsFormDataManager, VersionControlOptionsFormDataManager>(Lifetime.Singleton)
                .Register<IDesignRepositoriesOptionsFormDataManager, DesignRepositoriesOptionsFormDataManager>(
                    Lifetime.Singleton)
                .Register<ILocalHistoryOptionsFormDataManager, LocalHistoryOptionsFormDataManager>(Lifetime.Singleton)
                .Register<IManagedCacheStorage<VcsProjectMetadata>, ManagedMemoryCache<VcsProjectMetadata>>()
                .Register<IVcsBackgroundService, VcsBackgroundService>(Lifetime.Singleton)
                .Register<IVcsFileNamesFactory, VcsFileNamesFactory>(Lifetime.Singleton)
                .Register<INotificationService, NotificationService>()
                .Register<ISvnLibrariesOptionsFormDataManager, SvnLibrariesOptionsFormDataManager>(
                    Lifetime.Singleton)
                .Register<IIconFileImageExtractorService, IconFileImageExtractorService>(Lifetime.Singleton)
                .Register<IVcsFolderService, VcsFolderService>(Lifetime.Singleton)
                .Register<ISvnLibrariesOptionsFormDataManager, SvnLibrariesOptionsFormDataManager>(Lifetime.Singleton)
                .Register<ILocalHistoryService, LocalHistoryService>()
                .Register<IRevisionsHistoryService, RevisionsHistoryService>()
                .Register<ICombinedHistoryService, CombinedHistoryService>()
                .Register<IHistoryComparerService, HistoryComparerService>()
                .Register<ISvnDbLibService, SvnDbLibService>();
        }
    }
}
