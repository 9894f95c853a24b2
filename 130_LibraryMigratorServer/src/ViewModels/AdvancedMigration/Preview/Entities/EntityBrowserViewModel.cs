/*
 * Backs a grid of migration entities (components, required library models and templates not yet
 * present) for a set of categories or a folder, and builds the grid's columns from the loaded
 * entities. Reload and ReloadFromFolder both go through ReloadCore. It cancels any earlier reload,
 * builds the entities and then the columns on worker threads, and checks the token after each step
 * before swapping Items and Columns inside a grid update batch. Grid events arrive as commands
 * that read and write cell data, block editors and validate cells. Exclude, include and
 * type-change actions change the entities and raise EntityBulkChanged. The grid service is fetched
 * from the service container and may be absent, so each use of it is null-guarded.
 */
namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Melnotro.Controls.Wpf;

    using DevExpress.Mvvm;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;

    using LibraryMigrator.Contracts;
    using LibraryMigrator.Contracts.Interfaces;
    using LibraryMigrator.Engine;
    using LibraryMigrator.Engine.ComponentTemplateManager.Types;
    using LibraryMigrator.Engine.Helpers;
    using LibraryMigrator.Engine.Interfaces;
    using LibraryMigrator.Engine.ModelManager.Types;
    using LibraryMigrator.Server.Core;
    using LibraryMigrator.Server.Services;
    using LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities.Columns;
    using LibraryMigrator.Server.ViewModels.Interfaces;
    using LibraryMigrator.Server.ViewModels.Interfaces.Services;

    public class EntityBrowserViewModel : NotifyPropertyChangedBase, IEntityBrowserViewModel, ISupportServices
    {
        private readonly ILibraryMigratorService migrator;
        private readonly IMigrationDirectoryService migrationDirectoryService;
        /// <summary>
        /// Cancelled at the start of each ReloadCore, so only the newest reload gets to apply its
        /// results; the earlier run sees its token cancelled at its next check.
        /// </summary>
        private readonly CancellableTaskExecutor reloadExecutor = new CancellableTaskExecutor();
        private readonly ColumnViewModelFactory columnVmFactory;
        private readonly Func<LibraryModel, LibraryModelViewModel> libraryModelVmFactory;
        private readonly Func<ServerComponent, ComponentViewModel> componentVmFactory;
        /// <summary>
        /// Set when a grid cell edit writes a component's ComponentType; OnEndCellsChange reads and
        /// clears it, so a batch of cell edits raises EntityBulkChanged once.
        /// </summary>
        private bool isComponentTypeChanged;
        private EntityBaseViewModel currentItem;
        private string filter;
        private bool isLoading;
        private bool isShowExcluded;
        private string searchString;

        /// <summary>
        /// Replaced as a whole by ApplyEntities on each reload; every entry is treated as an
        /// EntityBaseViewModel by the grid handlers below.
        /// </summary>
        public ObservableCollectionEx<EntityBaseViewModel> Items { get; } = new ObservableCollectionEx<EntityBaseViewModel>();

        public ObservableCollectionEx<ColumnViewModel> Columns { get; } = new ObservableCollectionEx<ColumnViewModel>();

        /// <summary>
        /// Filled by the grid's selection; the exclude, include and change-type commands act on
        /// these entries, and SelectFirstItemIfNeeded adds the first row here.
        /// </summary>
        public ObservableCollectionEx<EntityBaseViewModel> SelectedItems { get; } =
            new ObservableCollectionEx<EntityBaseViewModel>();

        public EntityBrowserViewModel(
            ILibraryMigratorService migrator,
            IMigrationDirectoryService migrationDirectoryService,
            IEntityDetailsViewModel entityDetailsViewModel,
            ColumnViewModelFactory columnVmFactory,
            Func<LibraryModel, LibraryModelViewModel> libraryModelVmFactory,
            Func<ServerComponent, ComponentViewModel> componentVmFactory)
        {
            this.migrator = migrator;
            this.migrationDirectoryService = migrationDirectoryService;
            EntityDetailsViewModel = entityDetailsViewModel;
            this.columnVmFactory = columnVmFactory;
            this.libraryModelVmFactory = libraryModelVmFactory;
            this.componentVmFactory = componentVmFactory;

            SelectColumnsCommand = new SelectColumnsCommand(Columns);
            OnUnboundDataCommand = new RelayCommand<UnboundDataEventArgs>(OnUnboundData);
            OnShowingEditorCommand = new RelayCommand<ShowingEditorEventArgs>(OnShowingEditor);
            EndCellsChangeCommand = new SimpleCommand(OnEndCellsChange);
            OnValidateCellCommand = new RelayCommand<GridCellValidationEventArgs>(OnValidateCell);
            // Both commands pass true so only the selection is affected; their can-execute checks
            // look at the selected excludable entities only.
            ExcludeCommand = new SimpleCommand(() => ExcludeComponentsFromMigration(true), CanExcludeSelected);
            IncludeCommand = new SimpleCommand(() => IncludeComponentsToMigration(true), CanIncludeSelected);
            OnGroupRowExpandedCommand = new RelayCommand<RowEventArgs>(OnGroupRowExpanded);
            OnGroupRowCollapsedCommand = new RelayCommand<RowEventArgs>(OnGroupRowCollapsed);
            OnGroupingEndCommand = new SimpleCommand(OnGroupingEnd);
            ChangeComponentTypeCommand = new SimpleCommand(ChangeComponentType);
        }

        public EntityBaseViewModel CurrentItem
        {
            get
            {
                return currentItem;
            }
            set
            {
                // Changing the current row reloads the details panel through OnCurrentItemChanged.
                SetAndRun(ref currentItem, value, OnCurrentItemChanged);
            }
        }

        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                Set(ref filter, value);
            }
        }

        public IEntityDetailsViewModel EntityDetailsViewModel { get; }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                Set(ref isLoading, value);
            }
        }

        public bool IsShowExcluded
        {
            get
            {
                return isShowExcluded;
            }
            set
            {
                // Pushes the new value to the grid's excluded group row and refreshes the excluded
                // summary properties.
                SetAndRun(ref isShowExcluded, value, SynchronizeExcludedGroupRowState);
            }
        }

        /// <summary>
        /// The type of the first excluded item, falling back to Component when none is excluded; it
        /// has no backing field, so SynchronizeExcludedGroupRowState raises its change notification
        /// by hand.
        /// </summary>
        public EntityType ExcludedType => Items.FirstOrDefault(item => item.IsEntityExcluded)?.EntityType ?? EntityType.Component;

        /// <summary>
        /// Counted over all Items on each read; like ExcludedType, it is only re-announced by
        /// SynchronizeExcludedGroupRowState.
        /// </summary>
        public int ExcludedCount => Items.Count(item => item.IsEntityExcluded);

        public string SearchString
        {
            get
            {
                return searchString;
            }
            set
            {
                Set(ref searchString, value);
            }
        }

        public ICommand SelectColumnsCommand { get; }

        public ICommand OnUnboundDataCommand { get; }

        public ICommand OnShowingEditorCommand { get; }

        public ICommand EndCellsChangeCommand { get; }

        public ICommand OnValidateCellCommand { get; }

        public ICommand ExcludeCommand { get; }

        public ICommand IncludeCommand { get; }

        public ICommand OnGroupRowExpandedCommand { get; }

        public ICommand OnGroupRowCollapsedCommand { get; }

        public ICommand OnGroupingEndCommand { get; }

        public ICommand ChangeComponentTypeCommand { get; }

        /// <summary>
        /// Raised after exclude or include, after any component type change, and at the end of a
        /// cell-edit batch that changed a component type.
        /// </summary>
        public event EventHandler EntityBulkChanged;

        /// <summary>
        /// An empty list clears the grid; a list containing the empty string shows every component.
        /// </summary>
        public Task Reload(List<string> categoryNames)
        {
            return ReloadCore(categoryNames, ReloadComponents);
        }

        /// <summary>
        /// Only the first path of the list is used by BuildEntityList; the full list still goes
        /// into the view id.
        /// </summary>
        public Task ReloadFromFolder(List<string> folderPathes)
        {
            return ReloadCore(folderPathes, ReloadFolders);
        }

        private List<ComponentViewModel> BuildComponentList(List<string> categoryNames)
        {
            List<ServerComponent> componentList = new List<ServerComponent>();

            // One empty string anywhere in the list selects all components from all component
            // libraries, and the other names are then ignored.
            bool showAll = categoryNames.Contains(string.Empty);

            var componentLibraries = migrator.GetLibraryListToProcess()
                .Where(lib => lib.Kind == TLibraryKind.Component)
                .ToList();

            if (showAll)
            {
                componentList.AddRange(componentLibraries.SelectMany(lib => lib.ComponentList));
            }
            else
            {
                // Category names are mapped to type paths once so each component's type is checked
                // with set lookups.
                var typePathes = new HashSet<string>(categoryNames.Select(ComponentCategoryMapper.TypeFromCategory));

                // A type matches if it is itself one of the paths, or if any element of its split
                // path from index 1 on has an Item2 in the set; element 0 is never compared.
                bool IsPathMatch(string componentType)
                {
                    if (typePathes.Contains(componentType))
                    {
                        return true;
                    }

                    var pathParts = ComponentTypePathHelper.Split(componentType).ToArray();
                    for (int index = 1; index < pathParts.Length; index++)
                    {
                        if (typePathes.Contains(pathParts[index].Item2))
                        {
                            return true;
                        }
                    }

                    return false;
                }

                foreach (ILibrary lib in componentLibraries)
                {
                    bool MatchesType(ServerComponent comp) => IsPathMatch(comp.ComponentTypeName);
                    componentList.AddRange(lib.ComponentList.Where(MatchesType));
                }
            }

            // Each server component is wrapped through the injected factory; this runs on a worker
            // thread from ReloadComponents.
            return componentList.Select(item => componentVmFactory.Invoke(item)).ToList();
        }

        private List<EntityBaseViewModel> BuildEntityList(List<string> folderPathes)
        {
            var result = new List<EntityBaseViewModel>();
            // Empty input gives an empty list; ReloadCore never calls with an empty list, since it
            // clears the grid instead.
            if (folderPathes.Count == 0)
            {
                return result;
            }

            var folderPath = folderPathes.First();

            var componentLibraries = migrator.GetLibraryListToProcess()
                .Where(lib => lib.Kind == TLibraryKind.Component)
                .ToList();

            {
                // Folder paths are compared case-insensitively, gathering matching components from
                // every component library.
                IEnumerable<ServerComponent> componentsFromLibraries =
                    componentLibraries
                    .SelectMany(lib => lib.ComponentList
                        .Where(comp => folderPath.Equals(comp.FolderPath, StringComparison.OrdinalIgnoreCase)));
                result.AddRange(componentsFromLibraries.Select(comp => componentVmFactory.Invoke(comp)));
            }

            {
                // Only models marked as required are shown for the folder.
                IEnumerable<LibraryModel> models = migrator.ModelManager
                    .GetModelList(ModelLibraryType.Model)
                    .Where(model => folderPath.Equals(model.FolderPath, StringComparison.OrdinalIgnoreCase))
                    .Where(model => model.IsRequired);
                result.AddRange(models.Select(model => libraryModelVmFactory.Invoke(model)));
            }

            {
                // Only templates whose IsExistent flag is false are listed.
                IEnumerable<ComponentTemplate> templates = migrator.ComponentTemplateManager.TemplateList
                    .Where(template => folderPath.Equals(template.FolderPath, StringComparison.OrdinalIgnoreCase))
                    .Where(template => !template.IsExistent);
                result.AddRange(templates.Select(template => new ComponentTemplateViewModel(template)));
            }

            return result;
        }

        /// <summary>
        /// Columns are ordered Name, Description, then ComponentType and Folder only when at least
        /// one component is present, then model columns, parameter columns, status and the excluded
        /// flag; viewId is passed to every column.
        /// </summary>
        private List<ColumnViewModel> BuildColumnList(
            IEnumerable<EntityBaseViewModel> entities,
            string viewId)
        {
            IEnumerable<ColumnViewModel> BuildParameterColumns()
            {
                // Case-insensitive set, so parameters that differ only in letter case share one
                // column, named by the first spelling added.
                var parameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var component in entities.OfType<ComponentViewModel>())
                {
                    IEnumerable<string> componentParameters = component.Parameters.Select(param => param.Name);
                    parameters.UnionWith(componentParameters);
                }

                // Parameter columns are editable, while model columns built below are read-only.
                return parameters.Select(columnName =>
                    columnVmFactory.Create(columnName, viewId).AsEditable().Build());
            }

            IEnumerable<ColumnViewModel> BuildModelColumns()
            {
                var models = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var component in entities.OfType<ComponentViewModel>())
                {
                    Dictionary<string, string>.KeyCollection componentModels = component.ModelMap.Keys;
                    models.UnionWith(componentModels);
                }

                return models.Select(columnName => columnVmFactory.Create(columnName, viewId).Build());
            }

            List<ColumnViewModel> columns = new List<ColumnViewModel>
            {
                columnVmFactory.Create("Name", viewId).AsEditable(),
                columnVmFactory.Create("Description", viewId).AsEditable()
            };

            // Folder views may hold only models or templates, in which case the component-specific
            // columns are left out.
            if (entities.OfType<ComponentViewModel>().Any())
            {
                columns.Add(columnVmFactory.CreateComponentTypeColumn(migrator, viewId));
                columns.Add(columnVmFactory.Create("FolderPath", viewId).WithHeader("Folder"));
            }

            columns.AddRange(BuildModelColumns());
            columns.AddRange(BuildParameterColumns());
            columns.Add(columnVmFactory.CreateStatusColumn(viewId));
            columns.Add(columnVmFactory.Create("IsEntityExcluded", viewId));

            return columns;
        }

        /// <summary>
        /// Handles reads and writes of unbound grid cells: reads go to the entity's GetData, writes
        /// go to the component type or to the matching FieldMap entry; a write to an unknown field
        /// is ignored. Written values are cast to string, so any other value type throws
        /// InvalidCastException.
        /// </summary>
        private void OnUnboundData(UnboundDataEventArgs args)
        {
            void SetData()
            {
                // ComponentType on a non-component row falls through to the FieldMap lookup.
                if (args.FieldName == "ComponentType")
                {
                    if (args.Entity is ComponentViewModel component)
                    {
                        component.ComponentType = (string)args.Value;
                        // Recorded so OnEndCellsChange can announce the change once, after the
                        // whole edit batch.
                        isComponentTypeChanged = true;
                        return;
                    }
                }

                if (args.Entity.FieldMap.TryGetValue(args.FieldName, out var foundParameter))
                {
                    foundParameter.Value = (string)args.Value;
                }
            }

            if (args.IsGetData)
            {
                args.Value = args.Entity.GetData(args.FieldName);
            }
            else if (args.IsSetData)
            {
                SetData();
            }
        }

        /// <summary>
        /// Cancels the editor for Name or Description when the entity forbids editing them, and for
        /// ComponentType on any row that is not a component.
        /// </summary>
        private void OnShowingEditor(ShowingEditorEventArgs args)
        {
            var item = (EntityBaseViewModel)args.Row;

            if ((args.Column.FieldName == "Name" && !item.AllowEditName)
                || (args.Column.FieldName == "Description" && !item.AllowEditDescription)
                || (args.Column.FieldName == "ComponentType" && !(item is ComponentViewModel)))
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Clears the flag before raising the event, so the next batch starts clean.
        /// </summary>
        private void OnEndCellsChange()
        {
            if (isComponentTypeChanged)
            {
                isComponentTypeChanged = false;
                EntityBulkChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only component rows with a matching FieldMap entry are validated; other cells keep the
        /// grid's own result.
        /// </summary>
        private void OnValidateCell(GridCellValidationEventArgs args)
        {
            if (!(args.Cell.Row is ComponentViewModel component))
            {
                return;
            }

            if (!component.FieldMap.TryGetValue(args.Cell.Property, out var foundParameter))
            {
                return;
            }

            // An invalid value is reported first; the empty check applies only to a valid,
            // required parameter, so a required parameter with a null or empty display value gets
            // "Value cannot be empty".
            if (!foundParameter.IsValid)
            {
                args.IsValid = false;
                args.ErrorContent = "Invalid value";
            }
            else if (foundParameter.IsRequired && string.IsNullOrEmpty(foundParameter.DisplayValue))
            {
                args.IsValid = false;
                args.ErrorContent = "Value cannot be empty";
            }
            else
            {
                args.IsValid = true;
            }
        }

        /// <summary>
        /// onlySelected picks SelectedItems or all Items; only excludable entities change. Model
        /// attributes are refreshed if at least one excludable entity was touched, even if it was
        /// already excluded, while the group row sync and EntityBulkChanged always run.
        /// </summary>
        public void ExcludeComponentsFromMigration(bool onlySelected)
        {
            var isAnyItemSelected = false;
            foreach (var entity in (onlySelected ? SelectedItems : Items).Where(entity => entity.IsExcludable))
            {
                entity.IsEntityExcluded = true;
                isAnyItemSelected = true;
            }

            if (isAnyItemSelected)
            {
                migrator.UpdateModelsAttributes();
            }

            SynchronizeExcludedGroupRowState();
            EntityBulkChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Enabled only while at least one selected excludable entity is not yet excluded.
        /// </summary>
        private bool CanExcludeSelected()
        {
            return SelectedItems.Where(entity => entity.IsExcludable).Any(entity => !entity.IsEntityExcluded);
        }

        /// <summary>
        /// Mirrors ExcludeComponentsFromMigration with the flag set to false; the same refresh,
        /// sync and event rules apply.
        /// </summary>
        public void IncludeComponentsToMigration(bool onlySelected)
        {
            var isAnyItemSelected = false;
            foreach (var entity in (onlySelected ? SelectedItems : Items).Where(entity => entity.IsExcludable))
            {
                entity.IsEntityExcluded = false;
                isAnyItemSelected = true;
            }

            if (isAnyItemSelected)
            {
                migrator.UpdateModelsAttributes();
            }

            SynchronizeExcludedGroupRowState();
            EntityBulkChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Enabled only while at least one selected excludable entity is currently excluded.
        /// </summary>
        private bool CanIncludeSelected()
        {
            return SelectedItems.Where(entity => entity.IsExcludable).Any(entity => entity.IsEntityExcluded);
        }

        /// <summary>
        /// Expanding or collapsing the group of excluded rows keeps IsShowExcluded in step with the
        /// grid; other group rows leave it alone.
        /// </summary>
        private void OnGroupRowExpanded(RowEventArgs args)
        {
            if (((EntityBaseViewModel)args.Row).IsEntityExcluded)
            {
                IsShowExcluded = true;
            }
        }

        private void OnGroupRowCollapsed(RowEventArgs args)
        {
            if (((EntityBaseViewModel)args.Row).IsEntityExcluded)
            {
                IsShowExcluded = false;
            }
        }

        /// <summary>
        /// Regrouping can change the group rows, so the excluded group row state is applied again
        /// afterwards.
        /// </summary>
        private void OnGroupingEnd()
        {
            SynchronizeExcludedGroupRowState();
        }

        private void ResetFilter()
        {
            Filter = string.Empty;
        }

        /// <summary>
        /// Without a grid service this returns early, which also skips the ExcludedType and
        /// ExcludedCount notifications.
        /// </summary>
        private void SynchronizeExcludedGroupRowState()
        {
            if (GridService is null)
            {
                return;
            }

            GridService.SynchronizeExcludedGroupRowState(IsShowExcluded);
            RaisePropertyChanged(nameof(ExcludedType));
            RaisePropertyChanged(nameof(ExcludedCount));
        }

        private void OnCurrentItemChanged()
        {
            EntityDetailsViewModel.Reload(CurrentItem);
        }

        /// <summary>
        /// Returns true only when it set CurrentItem, whose setter already reloads the details;
        /// ApplyEntities reloads the details itself on false, so they are reloaded once either way.
        /// </summary>
        private bool SelectFirstItemIfNeeded()
        {
            if (CurrentItem != null)
            {
                return false;
            }

            var item = Items.FirstOrDefault();
            if (item is null)
            {
                return false;
            }

            CurrentItem = item;
            SelectedItems.Add(item);
            return true;
        }

        /// <summary>
        /// Nothing changes and no event is raised unless the user confirms a type in the server
        /// type chooser; non-component selections are skipped.
        /// </summary>
        public void ChangeComponentType()
        {
            if (Utils.ChooseComponentTypeFromServer(migrationDirectoryService, out ValueSettingsString newType))
            {
                foreach (EntityBaseViewModel item in SelectedItems)
                {
                    if (item is ComponentViewModel component)
                    {
                        component.ComponentType = newType.Value;
                    }
                }

                EntityBulkChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Applies to every component in Items and raises EntityBulkChanged even when there are no
        /// components.
        /// </summary>
        public void ChangeTypeForAllComponents(string newType)
        {
            foreach (EntityBaseViewModel item in Items)
            {
                if (item is ComponentViewModel component)
                {
                    component.ComponentType = newType;
                }
            }

            EntityBulkChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// IsLoading is set at once so the UI shows loading before the work starts; a run cancelled
        /// right after the yield leaves IsLoading for the run that replaced it to clear.
        /// </summary>
        private Task ReloadCore(List<string> source, Func<List<string>, CancellationToken, Task> reloadTask)
        {
            reloadExecutor.Cancel();
            IsLoading = true;

            return reloadExecutor.Execute(async token =>
            {
                // Yielding lets this method return to the caller before any work; if another
                // reload starts in the meantime, this run's token is cancelled and checked next.
                await Task.Yield();
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // An empty source clears the grid instead of running the load.
                if (source.Count > 0)
                {
                    await reloadTask(source, token);
                }
                else
                {
                    ClearEntities();
                }

                // Reached after reloadTask even when it stopped early on cancellation; only the
                // check right after the yield skips it.
                IsLoading = false;
            });
        }

        private async Task ReloadComponents(List<string> categoryNames, CancellationToken token)
        {
            // Entities and columns are built off the calling thread; the token is checked after
            // each await, so a newer reload discards these results before they touch Items.
            List<ComponentViewModel> components = await Task.Run(() => BuildComponentList(categoryNames));
            if (token.IsCancellationRequested)
            {
                return;
            }

            // For example, categories A and B give the id "A|B"; folder views add a "Folders="
            // prefix so the two kinds never share an id.
            var viewId = string.Join("|", categoryNames);
            var columns = await Task.Run(() => BuildColumnList(components, viewId));
            if (token.IsCancellationRequested)
            {
                return;
            }

            ApplyEntities(components, columns);
        }

        private async Task ReloadFolders(List<string> folderPathes, CancellationToken token)
        {
            List<EntityBaseViewModel> entities = await Task.Run(() => BuildEntityList(folderPathes));
            if (token.IsCancellationRequested)
            {
                return;
            }

            // A folder list with one path P gives the id "Folders=P".
            var viewId = "Folders=" + string.Join("|", folderPathes);
            var columns = await Task.Run(() => BuildColumnList(entities, viewId));
            if (token.IsCancellationRequested)
            {
                return;
            }

            ApplyEntities(entities, columns);
        }

        /// <summary>
        /// The swap is wrapped in BeginUpdate and EndUpdate with finally, so the grid leaves update
        /// mode even if a replacement throws; after that the filter is cleared, a current item is
        /// ensured, and the excluded group row is synced.
        /// </summary>
        private void ApplyEntities(
            IEnumerable<EntityBaseViewModel> components,
            IEnumerable<ColumnViewModel> columns)
        {
            GridService?.BeginUpdate();
            try
            {
                Items.ReplaceAllSuppressChangeEvents(components);
                Columns.ReplaceAllSuppressChangeEvents(columns);
            }
            finally
            {
                GridService?.EndUpdate();
            }

            ResetFilter();
            if (!SelectFirstItemIfNeeded())
            {
                EntityDetailsViewModel.Reload(CurrentItem);
            }

            SynchronizeExcludedGroupRowState();
        }

        /// <summary>
        /// Unlike ApplyEntities, this keeps the filter, the current item and the details panel as
        /// they are.
        /// </summary>
        private void ClearEntities()
        {
            GridService?.BeginUpdate();
            try
            {
                Items.Clear();
                Columns.Clear();
            }
            finally
            {
                GridService?.EndUpdate();
            }
        }

        /// <summary>
        /// Created on first access with this view model as owner; ISupportServices exposes the same
        /// instance.
        /// </summary>
        protected IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

        /// <summary>
        /// Looked up on every access and null when no grid service is registered.
        /// </summary>
        private IGridService GridService => ServiceContainer.GetService<IGridService>();

        private IServiceContainer serviceContainer;

    }

}
