/*
 * Backs a migration preview screen that shows one of two hierarchy browsers (component types or
 * folder structure) and keeps the entity browser in step with it. The constructor subscribes to
 * events from all three collaborators. Selection changes in either hierarchy reload the entity
 * browser. Include, exclude and change-type requests from the component-type browser are forwarded
 * to the entity browser. A bulk change in the entity browser calls Reload, which picks the
 * hierarchy from IsFolderStructureView and reloads it.
 */
using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;
// using LibraryMigrator.Server.Model; -- declared nowhere; none of its types is used
// using LibraryMigrator.Server.ViewModels.InitialSelection; -- declared nowhere; none of its types is used

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview
{
    public class MigrationPreviewViewModel : NotifyPropertyChangedBase, IMigrationPreviewViewModel
    {
        private readonly IMigrationDirectoryService migrationDirectoryService;
        private readonly IComponentTypeBrowserViewModel componentTypesViewModel;
        private readonly IFolderStructureBrowserViewModel folderStructureViewModel;

        public MigrationPreviewViewModel(
            IMigrationDirectoryService migrationDirectoryService,
            IComponentTypeBrowserViewModel componentTypesViewModel,
            IFolderStructureBrowserViewModel folderStructureViewModel,
            IEntityBrowserViewModel componentBrowserViewModel)
        {
            this.migrationDirectoryService = migrationDirectoryService;
            this.componentTypesViewModel = componentTypesViewModel;
            this.folderStructureViewModel = folderStructureViewModel;
            EntityBrowserViewModel = componentBrowserViewModel;

            // Subscriptions are made once per instance; every relay below depends on them being in
            // place before the view interacts.
            componentTypesViewModel.SelectionChanged += ComponentTypesViewModel_SelectionChanged;
            componentTypesViewModel.SelectedTypesChangeTypeRequested 
                += ComponentTypesViewModelOnSelectedTypesChangeTypeRequested;
            componentTypesViewModel.SelectedTypesExcludeRequested += ComponentTypesViewModel_SelectedTypesExcludeRequested;
            componentTypesViewModel.SelectedTypesIncludeRequested += ComponentTypesViewModel_SelectedTypesIncludeRequested;

            folderStructureViewModel.SelectionChanged += FolderStructureViewModel_SelectionChanged;

            componentBrowserViewModel.EntityBulkChanged += ComponentBrowserViewModel_EntityBulkChanged;

            ReloadCommand = new SimpleCommand(Reload);
        }

        private IHierarchyBrowserViewModel currentHierarchyPreview;

        /// <summary>
        /// Stays null until Reload first runs, because the constructor never assigns it.
        /// </summary>
        public IHierarchyBrowserViewModel CurrentHierarchyPreview
        {
            get { return currentHierarchyPreview; }
            private set { Set(ref currentHierarchyPreview, value); }
        }

        private bool isFolderStructureView;

        /// <summary>
        /// Changing this flag alone does not switch the preview; the switch happens on the next
        /// Reload.
        /// </summary>
        public bool IsFolderStructureView
        {
            get { return isFolderStructureView; }
            set { Set(ref isFolderStructureView, value); }
        }

        public IEntityBrowserViewModel EntityBrowserViewModel { get; }

        public ICommand ReloadCommand { get; }

        /// <summary>
        /// For example, with IsFolderStructureView true, the folder browser becomes current and is
        /// reloaded; with false, the component-type browser is. The entity browser is refreshed
        /// only indirectly, through the selection-changed handlers.
        /// </summary>
        public void Reload()
        {
            if (IsFolderStructureView)
                CurrentHierarchyPreview = folderStructureViewModel;
            else
                CurrentHierarchyPreview = componentTypesViewModel;
            CurrentHierarchyPreview.Reload();
        }

        /// <summary>
        /// The handler awaits the entity browser's reload, but the raising event does not wait for
        /// it to finish.
        /// </summary>
        private async void ComponentTypesViewModel_SelectionChanged(object sender, EventArgs e)
        {
            await EntityBrowserViewModel.Reload(componentTypesViewModel.GetSelection());
        }

        private void FolderStructureViewModel_SelectionChanged(object sender, EventArgs e)
        {
            // Folder selections take a separate entry point on the entity browser, and the call is
            // not awaited.
            EntityBrowserViewModel.ReloadFromFolder(folderStructureViewModel.GetSelection());
        }

        private void ComponentBrowserViewModel_EntityBulkChanged(object sender, EventArgs e)
        {
            // Reloads whichever hierarchy the flag currently selects, so a bulk change can also
            // switch the visible preview.
            Reload();
        }

        private void ComponentTypesViewModel_SelectedTypesIncludeRequested(object sender, EventArgs e)
        {
            EntityBrowserViewModel.IncludeComponentsToMigration(false);
        }

        private void ComponentTypesViewModel_SelectedTypesExcludeRequested(object sender, EventArgs e)
        {
            EntityBrowserViewModel.ExcludeComponentsFromMigration(false);
        }

        private void ComponentTypesViewModelOnSelectedTypesChangeTypeRequested(object sender, EventArgs e)
        {
            // The change applies only when the chooser returns true and yields a non-null table;
            // otherwise the entities stay unchanged.
            if (Contracts.Utils.ChooseComponentTypeFromServer(migrationDirectoryService, out var table)
                && (object)table != null)
            {
                EntityBrowserViewModel.ChangeTypeForAllComponents(table.Value);
            }
        }
    }
}
