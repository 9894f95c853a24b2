using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using DXP;
using LibraryMigrator.Contracts.Interfaces;
using LibraryMigrator.Server.ViewModels.AdvancedMigration;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using RT_ClientServerInterface;

namespace LibraryMigrator.Server
{
    /// <summary>
    /// The advanced migrator document: one per host, found by its name, showing the advanced
    /// migration view. Libraries added from commands go to its sources stage.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LibraryMigratorServerDocument : DXP.ServerDocument, ILibraryMigratorServerDocument, IDisposable
    {
        public const string DocumentName = "Library Migrator";

        private readonly AdvancedMigrationViewModel viewModel;
        private readonly Func<IAdvancedMigrationView> viewFactory;
        private readonly Func<IMigrationStage_BrowseViewModel> browseStageFactory;

        public LibraryMigratorServerDocument(IServerModule argServerModule, string kind, string fileName, AdvancedMigrationViewModel viewModel,
            Func<IAdvancedMigrationView> viewFactory, Func<IMigrationStage_BrowseViewModel> browseStageFactory)
            : base(argServerModule, kind, string.IsNullOrEmpty(fileName) ? DocumentName : fileName)
        {
            this.viewModel = viewModel;
            this.viewFactory = viewFactory;
            this.browseStageFactory = browseStageFactory;
        }

        public LibraryMigratorServerDocumentView View { get; private set; }

        /// <summary>
        /// Creates the view and adds it to the document.
        /// </summary>
        public void Init()
        {
            View = new LibraryMigratorServerDocumentView(this, viewModel, viewFactory());
            AddView(View);
        }

        public void AddLibraries(string[] libraryPaths)
        {
            browseStageFactory().AddSources(libraryPaths);
        }

        /// <summary>
        /// The document has no file: there is nothing to read.
        /// </summary>
        protected override bool FileLoad()
        {
            return true;
        }

        public void Dispose()
        {
            viewModel.Dispose();
            View?.Dispose();
        }
    }

    /// <summary>
    /// The migrator document's view: a host form showing the advanced migration view, bound to
    /// the document's view model, which also exports and imports the configuration.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class LibraryMigratorServerDocumentView : ExternalForm, IServerDocumentView, ILibraryMigratorServerDocumentView
    {
        public const string ViewName = "LibraryMigratorEditor";

        private readonly IServerDocument document;
        private readonly AdvancedMigrationViewModel viewModel;

        public LibraryMigratorServerDocumentView(IServerDocument document, AdvancedMigrationViewModel viewModel, IAdvancedMigrationView view)
            : base(new LibraryMigratorEditForm((UIElement)view))
        {
            this.document = document;
            this.viewModel = viewModel;
            view.DataContext = viewModel;
        }

        public bool CanExportConfiguration => viewModel.CanExportConfiguration;

        public bool CanImportConfiguration => viewModel.CanImportConfiguration;

        public void ExportConfiguration()
        {
            viewModel.ExportConfiguration();
        }

        public void ImportConfiguration()
        {
            viewModel.ImportConfiguration();
        }

        public IServerDocument GetOwnerDocument()
        {
            return document;
        }

        public string GetViewName()
        {
            return ViewName;
        }

        public void ReceiveNotification(INotification argNotification)
        {
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return argServiceName == ServiceNames.ServerViewServiceName || argServiceName == ServiceNames.ServerDocumentViewServiceName || base.SupportsServiceImpl(argServiceName);
        }
    }

    /// <summary>
    /// The host form holding the WPF view.
    /// </summary>
    public class LibraryMigratorEditForm : ServerEditorForm
    {
        private readonly ElementHost wpfHost;

        public LibraryMigratorEditForm(UIElement view)
        {
            wpfHost = new ElementHost { Child = view, Dock = DockStyle.Fill };
            Controls.Add(wpfHost);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                wpfHost.Child = null;
            }
            base.Dispose(disposing);
        }
    }
}
