/*
 * Runs the material library as a UI component over one data source built from two sources: the
 * shipped library in the assembly's Data folder and the user's Library.xml in the host's user data
 * folder. Import and export each build a separate container through Config. They resolve a second
 * data source over the shipped source plus the given one, then copy between it and the component's
 * own data source with LibraryHelper. A selector dialog returns the chosen material's entity
 * reference.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Extensions;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.MaterialLibrary.Component.Configuration;
using Melnotro.MaterialLibrary.Services;
using Melnotro.MaterialLibrary.ViewModels;

namespace Melnotro.MaterialLibrary.Component
{
    public class MaterialLibraryComponent : UIComponentBase<IMaterialLibraryComponent>, IMaterialLibraryComponent
    {
        /// <summary>
        /// Used both for the user source in Config.UserDirectory and when importing from a folder.
        /// </summary>
        private const string UserCustomLibraryFileName = "Library.xml";

        public MaterialLibraryComponent(IComponent owner, IDIContainer parentContainer,
            IEnumerable<IComponent> dependencies) : base(owner, parentContainer, dependencies)
        {
            // Runs after the base constructor and resolves from ComponentContainer, so the data
            // source and client factory must already be registered there.
            InitializeComponent();
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            DataSource = ComponentContainer.Resolve<IExtensibleLibraryDataSource>();
            ServiceClientFactory = ComponentContainer.Resolve<IServiceClientFactory>();
            var sources = new List<ISourceDefinition>
            {
                MelnotroLibrarySourceDefinition,
                UserLibrarySourceDefinition
            };
            SetSources(sources);
        }

        /// <summary>
        /// Builds a new definition on each read from the current Config.UserDirectory; for a user
        /// folder C:\Data the path is C:\Data\Library.xml.
        /// </summary>
        private ISourceDefinition UserLibrarySourceDefinition
        {
            get
            {
                var filePath = System.IO.Path.Combine(Config.UserDirectory, UserCustomLibraryFileName);
                return new SourceDefinition(Config.UserSourceName, new Uri("file://" + filePath), false);
            }
        }

        private ISourceDefinition MelnotroLibrarySourceDefinition
        {
            get
            {
                var filePath = System.IO.Path.Combine(Config.BinDirectory, "Data\\MelnotroLibrary.xml");
                return new SourceDefinition(Config.MelnotroSourceName, new Uri("file://" + filePath), false);
            }
        }

        /// <summary>
        /// Does nothing when the folder holds no Library.xml.
        /// </summary>
        public void ImportUserLibraryFromDirectory(string libraryDirectory)
        {
            string filename = System.IO.Path.Combine(libraryDirectory, UserCustomLibraryFileName);
            if (File.Exists(filename))
                ImportUserLibraryFromFile(filename);
        }

        /// <summary>
        /// Checks the first two lines only. The first must hold any text, and the second must
        /// contain the library namespace string, so a file whose namespace first appears on line
        /// three returns false. A missing file makes the StreamReader constructor throw
        /// FileNotFoundException.
        /// </summary>
        public bool CanImportLibraryFromFile(string fileName)
        {
            using (var sr = new StreamReader(fileName, Encoding.UTF8))
            {
                if (string.IsNullOrEmpty(sr.ReadLine()))
                    return false;
                var line = sr.ReadLine();
                if (string.IsNullOrEmpty(line) || !line.Contains(@"http://melnotro.com/ns/Data/ExtensibleLibraries"))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// new Uri needs an absolute path here; a relative file name throws UriFormatException.
        /// </summary>
        public void ImportUserLibraryFromFile(string fileName)
        {
            var source = new SourceDefinition(Config.UserSourceName, new Uri(fileName), false);
            ImportUserLibraryFromSource(source);
        }

        public void ImportUserLibraryFromSource(ISourceDefinition source)
        {
            // A null data source, when the separate container cannot resolve one, turns the import
            // into a no-op.
            var libraryProvider = GetExtensibleLibraryDataSource(source);
            if (libraryProvider == null)
                return;
            // Copies from the loaded source into the component's own DataSource under the source's
            // name; nothing is committed here, unlike in export.
            LibraryHelper.CopyLibrary(libraryProvider, DataSource, source.Name);
        }

        public void ExportUserLibraryToSource(ISourceDefinition destination)
        {
            var libraryProvider = GetExtensibleLibraryDataSource(destination);
            if (libraryProvider == null)
                return;

            LibraryHelper.CopyLibrary(DataSource, libraryProvider, destination.Name);
            // Writes the copied entries back to the destination source.
            libraryProvider.CommitChangesToSources();
        }

        public void ExportUserLibraryToFile(string fileName)
        {
            var destination = new SourceDefinition(Config.UserSourceName, new Uri(fileName), false);
            ExportUserLibraryToSource(destination);
        }

        /// <summary>
        /// Builds a fresh Unity-backed container seeded with this component's hosting provider
        /// instances so that Config's hosting-provider lookup can succeed. The call also overwrites
        /// Config's static folders. The resolved data source is a separate instance from the
        /// component's own DataSource.
        /// </summary>
        private IExtensibleLibraryDataSource GetExtensibleLibraryDataSource(ISourceDefinition sourceDefinition)
        {
            var anotherContainer = new UnityContainerAdapter();
            anotherContainer.Configure(config =>
            {
                config.RegisterInstance(UIHostingProvider);
                config.RegisterInstance(ComponentHostingProvider);
            });

            Config.SetupComponentContainer(this, anotherContainer);
            var dataSource = anotherContainer.TryResolve<IExtensibleLibraryDataSource>();

            // The shipped library source is loaded alongside the given one.
            var sources = new List<ISourceDefinition>
            {
                MelnotroLibrarySourceDefinition,
                sourceDefinition
            };
            dataSource?.SetSources(sources);
            return dataSource;
        }

        private IServiceClientFactory ServiceClientFactory { get; set; }

        /// <summary>
        /// Exposes the base class's container to code in the same assembly.
        /// </summary>
        internal IDIContainer ComponentContainer => base.ComponentContainer;

        private IExtensibleLibraryDataSource DataSource { get; set; }

        protected override void SetupComponentContainer()
        {
            Config.SetupComponentContainer(this, ComponentContainer);
        }

        protected override void SetupComponentResources()
        {
            base.SetupComponentResources();
            AddComponentResource(new Uri("pack://application:,,,/Melnotro.MaterialLibrary;component/Resources/Resources.xaml"));
        }

        /// <summary>
        /// Replaces the sources of the component's DataSource.
        /// </summary>
        public void SetSources(IEnumerable<ISourceDefinition> sources)
        {
            DataSource.SetSources(sources);
        }

        /// <summary>
        /// The same DataSource instance that imports copy into and exports copy from.
        /// </summary>
        public IEntityLibrary Library => DataSource;

        /// <summary>
        /// Always throws; selection goes through SelectEntityDialog instead.
        /// </summary>
        public bool ShowDialog()
        {
            throw new NotSupportedException();
        }

        public IDIContainer GetLibraryContainer()
        {
            return ComponentContainer;
        }

        /// <summary>
        /// Uses the container's IUIService when none is passed and runs the dialog inside its
        /// ExceptionBarrier. The dialog callback fixes the window at 800 by 600, captures the view
        /// model from the window content and sets the wanted type id. The result stays null unless
        /// the dialog closes with OK.
        /// </summary>
        public EntityReference? SelectEntityDialog(Guid typeId, IUIService uiservice = null)
        {
            uiservice = uiservice ?? ComponentContainer.Resolve<IUIService>();
            EntityReference? selectedEntityReference = null;
            uiservice.ExceptionBarrier(delegate
            {
                MaterialSelectorViewModel viewModel = null;
                if (uiservice.DialogService.ShowDialog<MaterialSelectorViewModel>("Select Material", DialogButtons.OKCancel, null, ComponentContainer, wnd =>
                {
                    wnd.Window.SizeToContent = System.Windows.SizeToContent.Manual;
                    wnd.Window.Width = 800;
                    wnd.Window.Height = 600;
                    viewModel = (MaterialSelectorViewModel)wnd.Content;
                    viewModel.SelectedTypeId = typeId;
                }) == DialogResult.OK)
                {
                    // viewModel was assigned by the dialog callback and is read only after an OK
                    // result.
                    selectedEntityReference = viewModel.SelectedEntityReference;
                }
            });
            return selectedEntityReference;
        }
    }
}
