/*
 * Server module built by the plugin factory. It registers a Show command that opens the library
 * dialog, forwards the IMaterialLibrary and IEntityLibraryUIProvider members to the component
 * loaded by its module component, and registers an options page. That page's data manager copies
 * the sections listed in settingsToExportImport between stores on export, import and upgrade. The
 * module creates no documents of any kind.
 */
using Melnotro.Infrastructure.Settings;
using Melnotro.MaterialLibrary.Component;
using Melnotro.MaterialLibrary.Module.Component;
using Melnotro.MaterialLibrary.Module.Settings.OptionsPage;
using Melnotro.MaterialLibrary.Module.Views;
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using DXP;
using RT_ClientServerInterface;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.MaterialLibrary.Module
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    internal class MaterialLibraryDxpModule : ServerModule, IMaterialLibrary, IEntityLibraryUIProvider
    {
        public MaterialLibraryDxpModule(IClient client) : base(ServerName)
        {
            Client = client;
            // Client is assigned before the module component is built, since that constructor
            // receives this partly set up module.
            MlModuleComponent = new MaterialLibraryModuleComponent(this);
        }

        internal IClient Client { get; }

        private MaterialLibraryModuleComponent MlModuleComponent { get; }

        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand(ShowCommandName, ShowCommand, null);
        }

        protected override IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            return null;
        }

        private void ShowCommand(IServerDocumentView document, StringBuilder argParameters)
        {
            ShowDialog();
        }

        /// <summary>
        /// Each forwarding member uses an as-cast; if the component lacks the interface the cast
        /// yields null and the call throws NullReferenceException.
        /// </summary>
        void IMaterialLibrary.SetSources(IEnumerable<ISourceDefinition> sources)
        {
            (MlModuleComponent.MlComponent as IMaterialLibrary).SetSources(sources);
        }

        IEntityLibrary IMaterialLibrary.Library => (MlModuleComponent.MlComponent as IMaterialLibrary).Library;

        public bool ShowDialog()
        {
            MlDialogView view = new MlDialogView(MlModuleComponent);
            view.ShowDialog();
            // True only when the library view exists and reports committed property changes; a
            // null LibraryView or no commit gives false.
            return view.LibraryView?.PropertiesChangesCommitted ?? false;
        }

        IEntityLibrary IEntityLibraryUIProvider.Library => (MlModuleComponent.MlComponent as IEntityLibraryUIProvider).Library;

        EntityReference? IEntityLibraryUIProvider.SelectEntityDialog(System.Guid typeId, IUIService uiservice)
        {
            return (MlModuleComponent.MlComponent as IEntityLibraryUIProvider).SelectEntityDialog(typeId, uiservice);
        }

        protected override void RegisterOptionsPages()
        {
            base.RegisterOptionsPages();
            // The lambda defers building the page and its data manager until the creator is
            // invoked.
            RegisterOptionsPageCreator(MaterialLibrarySettingsOptionsPageName, () => new MaterialLibraryDxpOptionsPage(GetMaterialLibrarySettingsDataManager()));
        }

        public IOptionsFormDataManager GetMaterialLibrarySettingsDataManager()
        {
            var dataSource = MlModuleComponent.ComponentContainer.Resolve<ISettingsDataSource>();
            // Each call builds a new manager from the base ModuleName, the section list below, the
            // client's options manager, the container's settings data source and the loaded
            // component.
            return new MaterialLibraryDxpOptionsFormDataManager(ModuleName, settingsToExportImport, Client.GetOptionsManager(), dataSource, MlModuleComponent.MlComponent);
        }

        private const string ServerName = "MaterialLibrary";
        private const string ShowCommandName = "Show";
        private const string MaterialLibrarySettingsOptionsPageName = "MaterialLibrarySettingsOptionsPage";

        /// <summary>
        /// The six sections, by component key and section path, that export, import and upgrade
        /// move; a section must be listed here to be copied.
        /// </summary>
        private static readonly SettingsSectionId[] settingsToExportImport =
        {
            new SettingsSectionId("MaterialLibraryModule", "/MaterialLibrary"),
            new SettingsSectionId("MaterialLibraryModule", "/MlDialogViewModel"),
            new SettingsSectionId("MaterialLibraryModule", "/MaterialLibrary/MainGrid/c3befca0-1ed4-44c1-bd65-1f78fc15dd56"),
            new SettingsSectionId("MaterialLibraryModule", "/MaterialSelector"),
            new SettingsSectionId("MaterialLibraryModule", "/MaterialSelector/MainGrid/968469a9-c799-46e2-bc61-c05b2553ab48"),
            new SettingsSectionId("MaterialLibraryModule", "/MaterialSelector/MainGrid/27d70fdc-4c4e-4774-bfac-7efbb48cde47")
        };
    }
}
