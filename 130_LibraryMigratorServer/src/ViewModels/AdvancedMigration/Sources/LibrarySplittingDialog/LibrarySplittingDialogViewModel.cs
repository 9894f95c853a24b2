/*
 * Loads one library's splitting settings into editable properties and a list of designator-mapping
 * rows, lets the user add or remove rows, and on Update writes the values back and asks the
 * migrator to recompute splitting for that library. Init must be called before UpdateCommand runs,
 * because it supplies the view, library and migrator that Update and ApplyChanges use. The
 * component-type hierarchy is only fetched when AvailableComponentTypes is first read.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Common;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Sources.LibrarySplittingDialog
{
    /// <summary>
    /// Represents a mapping of a component type to designators.
    /// </summary>
    public class DesignatorMappingViewModel : NotifyPropertyChangedBase
    {
        public string ComponentType { get; set; }
        public string Designators { get; set; }
    }

    /// <summary>
    /// Represents the view model of a library splitting dialog.
    /// </summary>
    public class LibrarySplittingDialogViewModel : NotifyPropertyChangedBase, ILibrarySplittingDialogViewModel
    {
        /// <summary>
        /// Deferred so the provider's hierarchy is built on first access, not when the dialog view
        /// model is constructed.
        /// </summary>
        readonly Lazy<List<AvailableComponentTypeViewModel>> availableComponentTypes;

        IDialogView view;
        ILibrary library;
        ILibraryMigratorService migrator;

        bool isDesignatorMapping;
        bool isGroupByParameter;
        string groupingParameterName;

        /// <summary>
        /// Editable grid rows; rows may be left blank while editing, because ApplyChanges drops
        /// them.
        /// </summary>
        public ObservableCollectionEx<DesignatorMappingViewModel> DesignatorMappings { get; } = new ObservableCollectionEx<DesignatorMappingViewModel>();

        public List<string> AvailableDesignators { get; } = new List<string>();

        public List<string> AvailableGroupingParameters { get; } = new List<string>();

        public LibrarySplittingDialogViewModel(AvailableComponentTypesProvider availableComponentTypesProvider)
        {
            availableComponentTypes = new Lazy<List<AvailableComponentTypeViewModel>>(() =>
            {
                return availableComponentTypesProvider.GetHierarchy();
            });

            AddDesignatorCommand = new SimpleCommand(AddDesignator);
            // Grid selections are passed as SelectedGridItem wrappers whose Item must be a
            // DesignatorMappingViewModel.
            DeleteDesignatorCommand = new RelayCommand<List<SelectedGridItem>>(DeleteDesignator);
            UpdateCommand = new SimpleCommand(Update);
        }

        public bool IsDesignatorMapping
        {
            get => isDesignatorMapping;
            set => Set(ref isDesignatorMapping, value, nameof(IsDesignatorMapping));
        }

        public List<AvailableComponentTypeViewModel> AvailableComponentTypes => availableComponentTypes.Value;

        public bool IsGroupByParameter
        {
            get => isGroupByParameter;
            set => Set(ref isGroupByParameter, value, nameof(IsGroupByParameter));
        }

        public string GroupingParameterName
        {
            get => groupingParameterName;
            set => Set(ref groupingParameterName, value, nameof(GroupingParameterName));
        }

        public ICommand AddDesignatorCommand { get; }
        private void AddDesignator()
        {
            var designatorMappingVm = new DesignatorMappingViewModel();
            DesignatorMappings.Add(designatorMappingVm);
        }

        public ICommand DeleteDesignatorCommand { get; }
        private void DeleteDesignator(List<SelectedGridItem> selectedItems)
        {
            // The cast throws if a selected item wraps any other type.
            foreach (var item in selectedItems)
                DesignatorMappings.Remove((DesignatorMappingViewModel)item.Item);
        }

        public ICommand UpdateCommand { get; }
        void Update()
        {
            // DialogResult is set only after ApplyChanges returns, so if applying throws, the
            // dialog is not closed with a positive result.
            using (new WaitCursor())
                ApplyChanges();

            view.DialogResult = true;
        }

        public void Init(IDialogView view, ILibrary library, ILibraryMigratorService migrator)
        {
            // All three dependencies are required; a null argument throws before any settings are
            // read.
            this.view = view ?? throw new ArgumentNullException(nameof(view));
            this.library = library ?? throw new ArgumentNullException(nameof(library));
            this.migrator = migrator ?? throw new ArgumentNullException(nameof(migrator));

            IsDesignatorMapping = library.Settings.Splitting.IsCustomDesignatorMapping;
            // Copies the stored mappings into new row objects, so grid edits do not touch the
            // settings until ApplyChanges.
            var mappings = library.Settings.Splitting.CustomDesignatorMappingList
                .Select(map => new DesignatorMappingViewModel { ComponentType = map.ComponentType, Designators = map.Designators });
            DesignatorMappings.ReplaceAllSuppressChangeEvents(mappings);

            // Designators are sorted by default string ordering for display.
            AvailableDesignators.AddRange(library.GetDesignatorList().OrderBy(des => des));

            IsGroupByParameter = library.Settings.Splitting.IsParameterGrouping;
            AvailableGroupingParameters.AddRange(library.ParameterNameList);
            // When no grouping parameter is stored (null or empty), the first component-type
            // parameter name is used, or null if there is none.
            GroupingParameterName = string.IsNullOrEmpty(library.Settings.Splitting.GroupParameterName) ?
                library.GetComponentTypeParameterNameList().FirstOrDefault() : library.Settings.Splitting.GroupParameterName;
        }

        void ApplyChanges()
        {
            library.Settings.Splitting.IsCustomDesignatorMapping = IsDesignatorMapping;
            // Rows where either field is null or whitespace are skipped; for example, a row with
            // ComponentType "R" and empty Designators is not saved.
            var designatorMappings = DesignatorMappings
                .Where(mapVm => !string.IsNullOrWhiteSpace(mapVm.ComponentType) && !string.IsNullOrWhiteSpace(mapVm.Designators))
                .Select(mapVm => new CustomDesignatorMapping { ComponentType = mapVm.ComponentType, Designators = mapVm.Designators });
            // The filtered query reads only the grid rows, so clearing the settings list before
            // AddRange enumerates it loses nothing.
            library.Settings.Splitting.CustomDesignatorMappingList.Clear();
            library.Settings.Splitting.CustomDesignatorMappingList.AddRange(designatorMappings);

            library.Settings.Splitting.IsParameterGrouping = IsGroupByParameter;
            library.Settings.Splitting.GroupParameterName = GroupingParameterName;

            // Splitting is recomputed for this single library with the settings just written.
            migrator.UpdateLibrariesSplitting(new List<ILibrary> { library });
        }
    }
}
