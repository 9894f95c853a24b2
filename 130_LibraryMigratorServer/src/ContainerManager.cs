using System.Collections.Generic;
using LibraryMigrator.Engine;
using LibraryMigrator.Infrastructure.InversionOfControl;
using LibraryMigrator.Server.Dialogs;
using LibraryMigrator.Server.Services;
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Server.ViewModels.AdvancedMigration;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources.LibrarySplittingDialog;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using LibraryMigrator.Server.Views;
using RT_ClientServerInterface;

namespace LibraryMigrator.Server
{
    /// <summary>
    /// Gives every migrator document, and the simple migration dialog, a container of its own
    /// (the engine's services and the migrator's services, views and view models), so each has
    /// its own migration session. A document's container lives until the document is destroyed;
    /// the dialog's until the dialog closes, or, when it started a migration, until the
    /// migration's view model disposes it.
    /// </summary>
    internal class ContainerManager
    {
        private readonly Dictionary<IServerDocument, DependencyContainer> documentContainers = new Dictionary<IServerDocument, DependencyContainer>();
        private DependencyContainer dialogContainer;

        /// <summary>
        /// The server module with the services it keeps for its whole life.
        /// </summary>
        public static LibraryMigratorServerModule CreateServerModule()
        {
            return new LibraryMigratorServerModule(new UIFactory(), new InteractionService(), new TaskDialog(), new ContainerManager());
        }

        public DependencyContainer CreateForDocument()
        {
            return Create();
        }

        public void RegisterDocumentContainer(IServerDocument document, DependencyContainer container)
        {
            documentContainers[document] = container;
        }

        public void DisposeDocumentContainer(IServerDocument document)
        {
            if (documentContainers.TryGetValue(document, out var container))
            {
                documentContainers.Remove(document);
                container.Dispose();
            }
        }

        public DependencyContainer BeginUsingForDialog()
        {
            dialogContainer = Create();
            return dialogContainer;
        }

        public void EndUsingForDialog(CloseReason closeReason)
        {
            if (closeReason != CloseReason.Migration)
            {
                dialogContainer?.Dispose();
            }
            dialogContainer = null;
        }

        private static DependencyContainer Create()
        {
            var container = new DependencyContainer();
            Bootstrapper.Initialize(container);
            container
                .RegisterInstanceFactoryMethodFor<IDXPWorkSpace>(DXP.GlobalVars.DXPWorkSpace)
                .RegisterInstanceFactoryMethodFor<IDXPMessagesManager>(DXP.GlobalVars.DXPWorkSpace?.DM_MessagesManager())
                .Register<IInteractionService, InteractionService>(Lifetime.Singleton)
                .Register<ITaskDialog, TaskDialog>(Lifetime.Singleton)
                .Register<IMessageBox, MessageBox>(Lifetime.Singleton)
                .Register<IMessagePanelAdapter, MessagePanelAdapter>(Lifetime.Singleton)
                .Register<IMigrationLogFormatter, MigrationLogHtmlFormatter>(Lifetime.Singleton)
                .Register<IMigrationLogReporter, MigrationLogReporter>(Lifetime.Singleton)
                .Register<IMigrationSettings, MigrationSettings>(Lifetime.Singleton)
                .Register<IModuleCommandSender, ModuleCommandSender>(Lifetime.Singleton)
                .Register<IMigrationProgressDialog, MigrationProgressDialog>()
                .Register<IMigrationProgressDialogRunner, MigrationProgressDialogRunner>()
                .Register<IMigrationReportDialog, MigrationReportDialog>()
                .Register<ISimpleMigrationView, SimpleMigrationView>()
                .Register<ISimpleMigrationDialog, SimpleMigrationDialog>()
                .Register<IAdvancedMigrationView, AdvancedMigrationView>()
                .Register<IMigrationStage_AnalyzeViewModel, AnalyzeSourceLibrariesViewModel>(Lifetime.Singleton)
                .Register<IMigrationStage_BrowseViewModel, BrowseSourceLibrariesViewModel>(Lifetime.Singleton)
                .Register<IMigrationPreviewViewModel, MigrationPreviewViewModel>(Lifetime.Singleton)
                .Register<IEntityBrowserViewModel, EntityBrowserViewModel>(Lifetime.Singleton)
                .Register<ILibrarySplittingDialogViewModel, LibrarySplittingDialogViewModel>();
            return container;
        }
    }
}
