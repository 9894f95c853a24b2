/*
 * Lets the user edit the column layout and property definitions of one entity type, chosen by
 * TypeId, in a DevExpress grid. UpdateFromSourceCore reads the type's metadata and its saved grid
 * settings section and rebuilds Data.ColumnsData, which is the shared source of truth. Rows
 * mirrors a filtered view of that list through SynchronizeRows, and row edits are written back
 * through OnRowPropertyChanged. The add, delete and move commands change ColumnsData first, then
 * call RenumerateProperties and SynchronizeRows in that order. CommitChanges sends the changes
 * recorded by DataStateTracker to the data source and to the settings store; with
 * IsntantCommitChanges this happens after each edit, otherwise through CommitChangesCommand or the
 * prompt shown when the window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Transactions;
using System.Windows;
using System.Windows.Input;
using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf.Commands;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.Infrastructure.Wpf.Windows;
using Melnotro.Infrastructure.Wpf.Windows.Properties;
using Melnotro.ExtensibleLibraries.Wpf.Properties;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Utils;
using Melnotro.Controls.Wpf;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Controls;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Mapping.AutoMapper.Extensions;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Settings.Messages;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Data;
using GridControl = DevExpress.Xpf.Grid.GridControl;
using Melnotro.Infrastructure.Wpf.Controls;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    [TemplatePart(Name = nameof(GrigPartName), Type = typeof(GridControl))]
    public class EntityGridSettings : DIControl
    {
        #region Public fields

        /// <summary>
        /// Template part names read in OnApplyTemplate; the grid part is required by
        /// CheckDependenciesSatisfiedCore, while the search box is not checked there.
        /// </summary>
        public const string GrigPartName = "PART_Grid";
        public const string SearchPartName = "PART_SearchTextBox";
        
        #endregion

        #region Public dependency properties

        /// <summary>
        /// When true, row edits, additions, deletes and moves commit at once instead of waiting for
        /// CommitChangesCommand; changing this value triggers no reload.
        /// </summary>
        public static readonly DependencyProperty IsntantCommitChangesProperty = DependencyProperty.Register(nameof(IsntantCommitChanges), typeof(bool), typeof(EntityGridSettings), new PropertyMetadata(false));
        /// <summary>
        /// Each property registered with OnEnvironmentChanged calls the instance
        /// OnEnvironmentChanged whenever its value changes.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(nameof(DataSource), typeof(IExtensibleLibraryDataSource), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty DefaultSourceNameProperty = DependencyProperty.Register(nameof(DefaultSourceName), typeof(string), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty SettingsKeyProperty = DependencyProperty.Register(nameof(SettingsKey), typeof(string), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty DocumentLayerSchemaProperty = DependencyProperty.Register(nameof(DocumentLayerSchema), typeof(string), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty SettingsIdProviderProperty = DependencyProperty.Register(nameof(SettingsIdProvider), typeof(IEntityGridSettingsIdProvider), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty AttachedPropertiesProviderProperty = DependencyProperty.Register(nameof(AttachedPropertiesProvider), typeof(IAttachedPropertiesProvider), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty PropertyVisualMetadataProviderProperty = DependencyProperty.Register(nameof(PropertyVisualMetadataProvider), typeof(IPropertyVisualMetadataProvider), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty ColumnsProviderProperty = DependencyProperty.Register(nameof(ColumnsProvider), typeof(IColumnsProvider), typeof(EntityGridSettings), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty ShowFixedColumnsProperty = DependencyProperty.Register(nameof(ShowFixedColumns), typeof(bool), typeof(EntityGridSettings), new PropertyMetadata(false, OnEnvironmentChanged));
        /// <summary>
        /// Guid.Empty means no type is selected; UpdateFromSourceCore then resolves no settings
        /// section id.
        /// </summary>
        public static readonly DependencyProperty TypeIdProperty = DependencyProperty.Register(nameof(TypeId), typeof(Guid), typeof(EntityGridSettings), new PropertyMetadata(Guid.Empty, OnTypeIdChanged));

        private static void OnEnvironmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { ((EntityGridSettings)d).OnEnvironmentChanged(); }
        /// <summary>
        /// TypeId has its own callback, but the instance handler only forwards to
        /// OnEnvironmentChanged, so it behaves like the other properties.
        /// </summary>
        private static void OnTypeIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { ((EntityGridSettings)d).OnTypeIdChanged((Guid)e.OldValue, (Guid)e.NewValue); }

        /// <summary>
        /// Only the constructor sets Rows through this private key; outside code can read the list
        /// but not replace it.
        /// </summary>
        private static readonly DependencyPropertyKey rowsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(Rows), typeof(ObservableList<EntityGridSettingsRow>), typeof(EntityGridSettings), new PropertyMetadata());
        public static readonly DependencyProperty RowsProperty = rowsPropertyKey.DependencyProperty;

        #endregion
        #region Public routed commands

        public static readonly RoutedCommand AddPropertyCommand = new RoutedCommand("AddProperty", typeof(EntityGridSettings));
        public static readonly RoutedCommand EditPropertyCommand = new RoutedCommand("EditProperty", typeof(EntityGridSettings));
        public static readonly RoutedCommand DeletePropertyCommand = new RoutedCommand("DeleteProperty", typeof(EntityGridSettings));
        public static readonly RoutedCommand MovePropertyUpCommand = new RoutedCommand("MovePropertyUp", typeof(EntityGridSettings));
        public static readonly RoutedCommand MovePropertyDownCommand = new RoutedCommand("MovePropertyDown", typeof(EntityGridSettings));
        public static readonly RoutedCommand CommitChangesCommand = new RoutedCommand("CommitChanges", typeof(EntityGridSettings));
        
        #endregion

        #region Constructors

        static EntityGridSettings()
        {
            // Lets the theme supply a default template keyed by this type, which must contain the
            // parts named above.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EntityGridSettings), new FrameworkPropertyMetadata(typeof(EntityGridSettings)));
        }

        public EntityGridSettings()
        {
            // Data is created before the tracker and is get-only, so the tracker watches this one
            // instance for the control's whole life.
            Data = new EntityGridSettingsData();
            DefaultColumnSettingsFactory = new DefaultColumnSettingsFactory();
            Mapper = EntityGridConfiguration.Mapper;
            Rows = new ObservableList<EntityGridSettingsRow>();

            // Besides Data, the tracker receives selectors for each column's Settings and its
            // PropertyDefinition.EnumValues; CommitChanges later asks it which of these were
            // added, modified or removed.
            DataStateTracker = new ObjectGraphStateTracker<EntityGridSettingsData>(Data, d => d.ColumnsData.Select(cd => cd.Settings), d => d.ColumnsData.Select(cd => cd.PropertyDefinition.EnumValues));

            CommandBindings.Add(new CommandBinding(AddPropertyCommand, AddPropertyExecuted, AddPropertyCanExecute));
            CommandBindings.Add(new CommandBinding(EditPropertyCommand, EditPropertyExecuted, EditPropertyCanExecute));
            CommandBindings.Add(new CommandBinding(DeletePropertyCommand, DeletePropertyExecuted, DeletePropertyCanExecute));
            CommandBindings.Add(new CommandBinding(MovePropertyUpCommand, MovePropertyUpExecuted, MovePropertyUpCanExecute));
            CommandBindings.Add(new CommandBinding(MovePropertyDownCommand, MovePropertyDownExecuted, MovePropertyDownCanExecute));
            CommandBindings.Add(new CommandBinding(CommitChangesCommand, CommitChangesExecuted, CommitChangesCanExecute));

            // Handles the closing of the hosting window so that unsaved changes can be confirmed,
            // discarded or used to cancel the close.
            AddHandler(WindowEvents.WindowClosingEvent, new WindowClosingEventHandler(OnWindowClosing));
        }

        #endregion
        #region Public properties

        /// <summary>
        /// Flagged for dependency injection; CheckDependenciesSatisfiedCore requires it to be
        /// non-null.
        /// </summary>
        [DependencyInjection(true)]
        public IExtensibleLibraryDataSource DataSource
        {
            get { return (IExtensibleLibraryDataSource)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public bool IsntantCommitChanges
        {
            get { return (bool)GetValue(IsntantCommitChangesProperty); }
            set { SetValue(IsntantCommitChangesProperty, value); }
        }

        public string DefaultSourceName
        {
            get { return (string)GetValue(DefaultSourceNameProperty); }
            set { SetValue(DefaultSourceNameProperty, value); }
        }

        public string SettingsKey
        {
            get { return (string)GetValue(SettingsKeyProperty); }
            set { SetValue(SettingsKeyProperty, value); }
        }

        public string DocumentLayerSchema
        {
            get { return (string)GetValue(DocumentLayerSchemaProperty); }
            set { SetValue(DocumentLayerSchemaProperty, value); }
        }

        public IEntityGridSettingsIdProvider SettingsIdProvider
        {
            get { return (IEntityGridSettingsIdProvider)GetValue(SettingsIdProviderProperty); }
            set { SetValue(SettingsIdProviderProperty, value); }
        }

        public IAttachedPropertiesProvider AttachedPropertiesProvider
        {
            get { return (IAttachedPropertiesProvider)GetValue(AttachedPropertiesProviderProperty); }
            set { SetValue(AttachedPropertiesProviderProperty, value); }
        }

        public IPropertyVisualMetadataProvider PropertyVisualMetadataProvider
        {
            get { return (IPropertyVisualMetadataProvider)GetValue(PropertyVisualMetadataProviderProperty); }
            set { SetValue(PropertyVisualMetadataProviderProperty, value); }
        }

        public IColumnsProvider ColumnsProvider
        {
            get { return (IColumnsProvider)GetValue(ColumnsProviderProperty); }
            set { SetValue(ColumnsProviderProperty, value); }
        }

        public bool ShowFixedColumns
        {
            get { return (bool)GetValue(ShowFixedColumnsProperty); }
            set { SetValue(ShowFixedColumnsProperty, value); }
        }

        public Guid TypeId
        {
            get { return (Guid)GetValue(TypeIdProperty); }
            set { SetValue(TypeIdProperty, value); }
        }

        public ObservableList<EntityGridSettingsRow> Rows
        {
            get { return (ObservableList<EntityGridSettingsRow>)GetValue(RowsProperty); }
            private set { SetValue(rowsPropertyKey, value); }
        }

        #endregion
        #region Internal properties

        private IMapper Mapper { get; }
        /// <summary>
        /// Metadata of the current TypeId; null when the data source has no such type, which leaves
        /// the column list empty.
        /// </summary>
        private ITypeMetadata Type { get; set; }
        /// <summary>
        /// Null when TypeId is empty or SettingsIdProvider is not set; settings are then neither
        /// loaded nor saved.
        /// </summary>
        private SettingsSectionId? SettingsSectionId { get; set; }
        private EntityGridSettingsData Data { get; }
        private ObjectGraphStateTracker<EntityGridSettingsData> DataStateTracker { get; }

        private IDefaultColumnSettingsFactory DefaultColumnSettingsFactory { get; }

        
        #endregion
        #region Implement IDataErrorInfoEx members

        internal IValidationResult ValidationResult => ValidationManager.ValidationResult;

        /// <summary>
        /// True when the tracker has recorded any change since its last Reset; it enables
        /// CommitChangesCommand and triggers the close prompt.
        /// </summary>
        public bool HasChanges => DataStateTracker.HasAffectedObjects();

        #endregion

        protected TextBoxSearch TextBoxSearch { get; private set; }
        protected GridControl Grid { get; private set; }
        protected TableView TableView { get; private set; }

        #region Implement base events

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Grid = GetTemplateChild(GrigPartName) as GridControl;
            TextBoxSearch = GetTemplateChild(SearchPartName) as TextBoxSearch;
            // TableView stays null if the grid's view is of another type, which keeps
            // CheckDependenciesSatisfiedCore false.
            TableView = Grid?.View as TableView;

            if (TableView != null)
            {
                TableView.SearchString = String.Empty;
                // EditRow switches the view to cell navigation; this handler restores row
                // navigation once editing ends.
                TableView.HiddenEditor += OnTableViewHiddenEditor;
            }
        }

        protected override void OnValidationResultUpdated()
        {
            base.OnValidationResultUpdated();

            // Each row refreshes its own error state after the control-level result changes.
            foreach (var row in Rows)
            {
                row.Validate();
            }
        }

        #endregion

        #region Implement protected methods
        private void OnTypeIdChanged(Guid oldValue, Guid newValue)
        {
            OnEnvironmentChanged();
        }
        private void OnTableViewHiddenEditor(object sender, EditorEventArgs e)
        {
            // Reselects the row that was edited after going back to row navigation, then validates
            // so that duplicate names entered in the editor are reported.
            var row = (EntityGridSettingsRow)Grid.CurrentItem;

            TableView.NavigationStyle = GridViewNavigationStyle.Row;
            Grid.SelectedItem = row;
            Grid.CurrentItem = row;
            Grid.UpdateLayout();
            
            Validate();
        }

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();

            Messenger.Register<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
            Messenger.Register<SettingsSectionChangedMessage>(this, OnSettingsSectionChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();

            Messenger.Unregister<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
            Messenger.Unregister<SettingsSectionChangedMessage>(this, OnSettingsSectionChangedMessage);
        }

        private void OnExtensibleLibrariesDataSourceAggregatedMessage(ExtensibleLibrariesDataSourceAggregatedMessage message)
        {
            // Messages from other data source instances are ignored.
            if (!ReferenceEquals(message.Sender, DataSource))
            {
                return;
            }

            // Reloads when the type itself changed, its property collection changed, or the
            // metadata of any of its current properties changed; the "== true" comparison treats a
            // null Type as no match.
            if (
                message.GetTypeMessages<TypeChangedMessage>().ContainsKey(TypeId) ||
                message.GetTypeMessages<TypePropertyCollectionChangedMessage>().ContainsKey(TypeId) ||
                Type?.Properties.Dictionary.Keys.Any(pid => message.GetPropertyMessages<PropertyMetadataChangedMessage>().ContainsKey(pid)) == true
            )
            {
                UpdateFromSource();
            }
        }

        private void OnSettingsSectionChangedMessage(SettingsSectionChangedMessage message)
        {
            // Reloads only for changes to this control's own settings section in its own settings
            // store.
            if (!ReferenceEquals(message.Sender, SettingsDataSource))
            {
                return;
            }

            if (message.SectionId.Equals(SettingsSectionId))
            {
                UpdateFromSource();
            }
        }

        protected override bool CheckDependenciesSatisfiedCore()
        {
            // Grid and TableView come from the template, so this returns false until
            // OnApplyTemplate has found both parts.
            return base.CheckDependenciesSatisfiedCore() &&
                DataSource != null &&
                SettingsDataSource != null &&
                ColumnsProvider != null &&
                Grid != null &&
                TableView != null
            ;
        }

        protected override void UpdateFromSourceCore()
        {
            base.UpdateFromSourceCore();

            // The section id, the section and the type metadata are all resolved again on each
            // reload, so changing TypeId or SettingsKey switches to a different section.
            SettingsSectionId = TypeId != Guid.Empty ? SettingsIdProvider?.GetGridSettingsSectionId(SettingsKey, TypeId) : (SettingsSectionId?)null;
            var section = SettingsSectionId != null ? SettingsDataSource?.GetSection<GridSettings>(SettingsSectionId.Value) : null;
            Type = DataSource.GetTypeMetadata(TypeId);

            IReadOnlyHashedList<string, IColumnInfo> columns;
            if (Type == null)
            {
                columns = new HashedList<string, IColumnInfo>(ci => ci.PropertyName);
            }
            else
            {
                // Saved column settings are passed in when a section exists; otherwise an empty
                // dictionary is used and the columns provider gets defaults from
                // DefaultColumnSettingsFactory.
                columns = ColumnsProvider.GetColumns(DataSource, Type, AttachedPropertiesProvider, PropertyVisualMetadataProvider, section?.Data?.ColumnSettings ?? new ObservableDictionary<string, ColumnSettings>(), DefaultColumnSettingsFactory, DefaultSourceName);
            }

            // ColumnsData is rebuilt from scratch, so any uncommitted local edits are lost on
            // reload.
            Data.ColumnsData.Clear();

            foreach (var info in columns)
            {
                // Only the first property behind a column supplies its metadata; the column is
                // read-only when that metadata is, or when DocumentLayerSchema is set and the
                // property comes from another source.
                var firstProperty = info.Properties.First();

                var columnData = new ColumnData(info.PropertyName, firstProperty.VisuaMetadata, firstProperty.Metadata.IsMetadataReadOnly || DocumentLayerSchema != null && firstProperty.Metadata.Source != DocumentLayerSchema);

                Mapper.Map(info.Settings, columnData.Settings);
                Mapper.Map(firstProperty.Metadata, columnData.PropertyDefinition);

                Data.ColumnsData.Add(columnData);
            }

            // With instant commit and pending changes, all rows are detached and cleared so that
            // SynchronizeRows creates fresh rows instead of keeping rows that hold edited values.
            if (IsntantCommitChanges && HasChanges)
            {
                foreach (var row in Rows)
                {
                    row.PropertyChanged -= OnRowPropertyChanged;
                }
                Rows.Clear();
            }

            SynchronizeRows();

            // Reset comes last so that the freshly loaded data counts as the unchanged baseline
            // for HasChanges.
            DataStateTracker.Reset();
        }

        protected override IValidationResult ValidateCore()
        {
            var validationResult = new ValidationResult();

            foreach (var columnData in Data.ColumnsData)
            {
                ValidateColumnData(columnData, validationResult);
            }

            return validationResult;
        }

        /// <summary>
        /// Display names are compared case-insensitively, so "Name" and "name" both get an
        /// annotation; the message shows DisplayName while the comparison uses ActualDisplayName.
        /// </summary>
        private void ValidateColumnData(ColumnData columnData, ValidationResult validationResult)
        {
            // check for duplicates
            if (Data.ColumnsData.Any(cd => !ReferenceEquals(cd, columnData) && string.Equals(cd.PropertyDefinition.ActualDisplayName, columnData.PropertyDefinition.ActualDisplayName, StringComparison.OrdinalIgnoreCase)))
            {
                validationResult.Annotations.Add(new ValidationAnnotation(columnData.PropertyDefinition, nameof(columnData.PropertyDefinition.ActualDisplayName), string.Format(Properties.Resources.Validation_DuplicatePropertyDisplayName, columnData.PropertyDefinition.DisplayName)));
            }
        }
        #endregion

        #region Implement internal methods

        private void SynchronizeRows()
        {
            // Current and selected items are saved before syncing and restored afterwards, but
            // only those rows that still exist in Rows.
            var currentItem = Grid.CurrentItem;
            var selectedItems = Grid.SelectedItems.Cast<EntityGridSettingsRow>().ToList();
            // Rows are matched to columns by OriginalPropertyName; a null IsConfigurable counts as
            // configurable, and fixed columns appear only when ShowFixedColumns is set. The last
            // two callbacks attach and detach OnRowPropertyChanged as rows are added or removed.
            Rows.SynchronizeVMWith(Data.ColumnsData.Where(cd => cd.VisualMetadata?.IsConfigurable ?? true).Where(cd => ShowFixedColumns || cd.VisualMetadata == null || cd.VisualMetadata?.Fixed == FixedStyle.None), (src, dst) => src.OriginalPropertyName == dst.OriginalPropertyName, src => new EntityGridSettingsRow(this, src), null, dst => { dst.PropertyChanged += OnRowPropertyChanged; }, dst => { dst.PropertyChanged -= OnRowPropertyChanged; });

            Grid.SelectedItems = selectedItems.Where(r => Rows.Contains(r)).ToList();
            Grid.CurrentItem = Rows.Contains(currentItem) ? currentItem : null;
        }

        private void OnRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var row = (EntityGridSettingsRow)sender;
            // Copies the row's values back to its column; the row is found by OriginalPropertyName
            // because PropertyName itself can be edited.
            var columnData = Data.ColumnsData.GetByKey(row.OriginalPropertyName);
            if (Data?.ColumnsData?.Dictionary != null)
            {
                // When at most one column is visible, the changed row is forced visible. For
                // example, with only one visible column, an attempt to hide it sets it back to
                // visible in both the settings and the row.
                if (Data.ColumnsData.Dictionary.Values.Count(x => x.Settings.IsVisible) <= 1)
                {
                    columnData.Settings.IsVisible = true;
                    row.IsVisible = true;
                }
                else
                {
                    columnData.Settings.IsVisible = row.IsVisible;
                }
            }
            
            columnData.PropertyDefinition.PropertyName = row.PropertyName;
            var definitionNameChanged = false;
            // DisplayName is written only when it differs from ActualDisplayName, and the flag
            // forces a settings save even when no ColumnSettings object was marked as changed.
            if (columnData.PropertyDefinition.ActualDisplayName != row.DisplayName)
            {
                columnData.PropertyDefinition.DisplayName = row.DisplayName;
                definitionNameChanged = true;
            }

            // An empty property name, which signals that all properties changed, does not trigger
            // an instant commit.
            if (IsntantCommitChanges && HasChanges && !string.IsNullOrEmpty(e.PropertyName))
            {
                CommitChanges(definitionNameChanged);
            }
        }

        #endregion
        #region Implement internal commands methods

        private ColumnData AddNewColumnData()
        {
            // The new column goes in front of the first right-fixed column. With no right-fixed
            // column, it goes after the last unfixed one; with no unfixed columns either, after
            // the last left-fixed one; otherwise at the end. For example, fixed styles Left, None,
            // None, Right give index 3.
            var insertIndex = Data.ColumnsData.FirstIndexWhere(cd => cd.VisualMetadata?.Fixed == FixedStyle.Right);

            if (insertIndex < 0)
            {
                insertIndex = Data.ColumnsData.LastIndexWhere(cd => (cd.VisualMetadata?.Fixed ?? FixedStyle.None) == FixedStyle.None);
                if (insertIndex >= 0)
                {
                    insertIndex++;
                }
            }

            if (insertIndex < 0)
            {
                insertIndex = Data.ColumnsData.LastIndexWhere(cd => cd.VisualMetadata?.Fixed == FixedStyle.Left);
                if (insertIndex >= 0)
                {
                    insertIndex++;
                }
            }

            if (insertIndex < 0)
            {
                insertIndex = Data.ColumnsData.Count;
            }

            // VisualIndex is one past the largest among columns before the insert point. For
            // example, indexes 0, 1 and 3 give 4. If insertIndex is 0, no earlier column exists
            // and the result is 0.
            var lastVisualIndex = (Data.ColumnsData.Where((cd, i) => i < insertIndex).Max(cd => (int?)cd.Settings.VisualIndex) ?? -1) + 1;
            // DefaultOrdering is one past the largest among columns before the insert point; a
            // list of 5 and 7 gives 8, an empty prefix gives 0, and int.MaxValue is kept as is so
            // it cannot overflow.
            var lastOrdering = Data.ColumnsData.Where((cd, i) => i < insertIndex).Max(cd => (int?)cd.PropertyDefinition.DefaultOrdering) ?? -1;
            if (lastOrdering < int.MaxValue)
            {
                lastOrdering++;
            }

            var propertyName = CreateNewPropertyName();
            var displayName = CreateNewPropertyDisplayName();
            var propertyDefinition = CreateNewPropertyDefinition(propertyName, displayName, lastOrdering);
            var propertyVisualMetadata = PropertyVisualMetadataProvider?.GetDefaultPropertyVisual(DataSource, Type, propertyDefinition);
            var columnSettings = DefaultColumnSettingsFactory.CreateDefaultColumnSettings(propertyDefinition, propertyVisualMetadata, DefaultSourceName);
            // The new column starts hidden, so adding it does not change which columns the grid
            // shows.
            columnSettings.Ordering = insertIndex;
            columnSettings.IsVisible = false;
            columnSettings.VisualIndex = lastVisualIndex;

            // Null visual metadata makes the new column configurable and unfixed, so
            // SynchronizeRows always gives it a row.
            var columnData = new ColumnData(propertyName, null, false);
            Mapper.Map(columnSettings, columnData.Settings);
            Mapper.Map(propertyDefinition, columnData.PropertyDefinition);

            Data.ColumnsData.Insert(insertIndex, columnData);

            return columnData;
        }

        private string CreateNewPropertyName()
        {
            // The "N" format gives 32 hex digits with no dashes, so each generated internal name
            // is unique.
            return "Custom_" + Guid.NewGuid().ToString("N");
        }

        private string CreateNewPropertyDisplayName()
        {
            const string defaultShortBaseName = "Custom";
            string displayName;
            int i = 0;
            // Tries Custom1, Custom2 and so on until no column has that DisplayName, ignoring
            // case; with Custom1 and custom2 present the result is Custom3.
            do
            {
                i++;
                displayName = $"{defaultShortBaseName}{i}";
            }
            while (Data.ColumnsData.Any(cd => string.Equals((string)cd.PropertyDefinition.DisplayName, displayName, StringComparison.OrdinalIgnoreCase)));
            return displayName;
        }

        private IPropertyDefinition CreateNewPropertyDefinition(string propertyName, string displayName, int defaultOrdering)
        {
            // New properties are optional string properties; CommitChanges sends them to the data
            // source as added objects.
            return new PropertyDefinition()
            {
                PropertyName = propertyName,
                DisplayName = displayName,
                PropertyType = typeof (string),
                IsOptional = true,
                DefaultOrdering = defaultOrdering,
            };
        }

        private void EditRow(EntityGridSettingsRow row)
        {
            // Switches to cell navigation and opens the editor in the grid's second column;
            // OnTableViewHiddenEditor switches back to row navigation afterwards.
            TableView.NavigationStyle = GridViewNavigationStyle.CellSelect;
            Grid.SelectedItem = row;
            Grid.CurrentItem = row;
            Grid.CurrentColumn = Grid.Columns[1];
            Grid.UpdateLayout();
            TableView.ShowEditor();
        }

        private void RenumerateProperties()
        {
            // Ordering follows the list position, while VisualIndex counts only visible columns.
            // For example, visibilities true, false, true give VisualIndex values 0, 1, 1.
            var visibleIndex = 0;
            for (var i = 0; i < Data.ColumnsData.Count; i++)
            {
                var columnData = Data.ColumnsData[i];

                var settings = columnData.Settings;

                settings.Ordering = i;
                settings.VisualIndex = visibleIndex;
                if (settings.IsVisible)
                {
                    visibleIndex++;
                }

                // Only properties the tracker marks as new get a new DefaultOrdering, one past the
                // largest among the columns before them; existing properties keep theirs.
                if (DataStateTracker.GetState(columnData)?.IsNew == true)
                {
                    var lastOrdering = Data.ColumnsData.Where((cd, j) => j < i).Max(cd => cd.PropertyDefinition.DefaultOrdering);
                    if (lastOrdering < int.MaxValue)
                    {
                        lastOrdering++;
                    }
                    columnData.PropertyDefinition.DefaultOrdering = lastOrdering;
                }
            }

            if (IsntantCommitChanges && HasChanges)
            {
                CommitChanges();
            }
        }

        private CommandExecutionResult CommitChanges(bool forceSave = false)
        {
            var result = new CommandExecutionResult();

            // modify the property, it should be done inside a transaction to be able to reset (is rejected) in the case of error
            var removedProperties = DataStateTracker.GetRemovedObjects<ObservablePropertyDefinition>();
            // The three lists come from the tracker's record since its last Reset; any one being
            // non-empty means the type definition must be updated.
            var modifiedProperties = DataStateTracker.GetModifiedObjects<ObservablePropertyDefinition>();
            var addedProperties = DataStateTracker.GetAddedObjects<ObservablePropertyDefinition>();

            var hasTypeChanges = removedProperties.Count > 0 || modifiedProperties.Count > 0 || addedProperties.Count > 0;
            var hasSettingsChanges = DataStateTracker.GetAffectedObjects<ColumnSettings>().Count > 0 || forceSave;
            
            // An undo text is built only for type changes; settings-only commits pass null.
            var undoRedoText = hasTypeChanges ? string.Format(Properties.Resources.UIAction_ModifyTypeProperties, Type.ActualDisplayName) : (string)null;

            UpdateSource(undoRedoText, () => {
                if (hasTypeChanges)
                {
                    // execute these operations inside a unique transaction
                    using (var transactionScope = new TransactionScope())
                    {
                        foreach (var propertyDefinition in removedProperties)
                        {
                            DataSource.RemoveTypeProperty(propertyDefinition.Id);
                        }

                        foreach (var propertyDefinition in modifiedProperties)
                        {
                            DataSource.UpdateTypeProperty(propertyDefinition.Id, propertyDefinition);
                        }

                        foreach (var propertyDefinition in addedProperties)
                        {
                            DataSource.AddTypeProperty(TypeId, propertyDefinition, DefaultSourceName);
                        }
                        
                        transactionScope.Complete();
                    }
                }

                // execute settings action only after type has been modified but use separate transaction
                // in the case of exception setting will not be stored but exception will Cancel commitChanges
                // operation thus Reject will reset all changes
                if (hasSettingsChanges)
                {
                    if (SettingsSectionId != null && SettingsDataSource != null)
                    {
                        using (var suppressUndoScope = new SuppressUndoTransactionScope())
                        {
                            // A new section is filled with the settings of every column, not only
                            // the changed ones, so the saved section replaces the previous one.
                            var section = GridSettings.CreateSettingsSection(SettingsSectionId.Value);
                            foreach (var columnData in Data.ColumnsData)
                            {
                                section.Data.ColumnSettings.Add(columnData.OriginalPropertyName, columnData.Settings);
                            }

                            SettingsDataSource.UpdateSection(section);
                            SettingsDataSource.CommitChanges();
                            suppressUndoScope.Complete();
                        }
                    }
                }
                
                // The tracker is reset only inside the successful action, so after an error the
                // changes stay pending and the command can run again.
                DataStateTracker.Reset();
                result.Success = true;
            }, error => result.Error = error, !hasTypeChanges);

            return result;
        }


        #endregion
        #region Implement command handlers

        private void AddPropertyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var newColumnData = AddNewColumnData();
                SynchronizeRows();
                // The new row always exists because the new column has null visual metadata and so
                // passes both filters in SynchronizeRows.
                var newRow = Rows.Where(r => r.OriginalPropertyName == newColumnData.OriginalPropertyName).First();

                if (IsntantCommitChanges)
                {
                    CommitChanges();
                }

                // Opens the editor on the new row so the user can name it straight away.
                EditRow(newRow);
            });
        }

        private void AddPropertyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                // Adding is always possible; setting Handled stops the query from routing further
                // up the tree.
                e.CanExecute = true;
                e.Handled = true;
            });
        }

        private void EditPropertyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                EditRow((EntityGridSettingsRow)Grid.SelectedItem);
            });
        }
        private void EditPropertyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                // Enabled only when the selected item is a row that allows editing.
                e.CanExecute = Grid.SelectedItem is EntityGridSettingsRow row && row.CanEdit;
                e.Handled = true;
            });
        }

        private void DeletePropertyExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                // Only deletable rows are removed, although the command is enabled only when every
                // selected row is deletable.
                var rows = Grid.SelectedItems.Cast<EntityGridSettingsRow>().Where(r => r.CanDelete).ToList();

                var currentRow = (EntityGridSettingsRow)Grid.CurrentItem;
                var currentRowIndex = Rows.IndexOf(currentRow);

                // Closes any open editor and returns to row navigation before the list changes
                // under the grid.
                TableView.HideEditor();
                TableView.NavigationStyle = GridViewNavigationStyle.Row;
                Grid.SelectedItem = currentRow;
                Grid.CurrentItem = currentRow;
                Grid.UpdateLayout();

                foreach (var row in rows)
                {
                    Data.ColumnsData.RemoveByKey(row.OriginalPropertyName);
                }

                RenumerateProperties();
                SynchronizeRows();

                // Keeps the current position and clamps it to the new end. For example, with five
                // rows, the current one at index 4 and two rows deleted, the new current index is
                // 2; an empty list gives null.
                if (currentRowIndex >= Rows.Count)
                {
                    currentRowIndex = Rows.Count - 1;
                }

                var newCurrentRow = currentRowIndex >= 0 ? Rows[currentRowIndex] : null;
                Grid.SelectedItem = newCurrentRow;
                Grid.CurrentItem = newCurrentRow;

                Validate();
            });
        }

        private void DeletePropertyCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                e.CanExecute = Grid.SelectedItems != null && Grid.SelectedItems.Count > 0 && Grid.SelectedItems.Cast<EntityGridSettingsRow>().All(r => r.CanDelete);
                e.Handled = true;
            });
        }

        private void MovePropertyUpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var row = (EntityGridSettingsRow)Grid.CurrentItem;
                // Works on ColumnsData indexes, not row indexes, because hidden or fixed columns
                // may sit between visible rows.
                var columnIndex = Data.ColumnsData.IndexByKey(row.OriginalPropertyName);
                var columnData = Data.ColumnsData[columnIndex];

                Data.ColumnsData.RemoveAt(columnIndex);
                Data.ColumnsData.Insert(columnIndex - 1, columnData);
                
                RenumerateProperties();
                SynchronizeRows();
            });
        }

        private void MovePropertyUpCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var row = Grid.CurrentItem as EntityGridSettingsRow;
                var columnIndex = row != null ? Data.ColumnsData.IndexByKey(row.OriginalPropertyName) : -1;
                var columnData = columnIndex >= 0 ? Data.ColumnsData[columnIndex] : null;
                
                // Allowed only for an unfixed column at index 2 or later whose previous column is
                // also unfixed, so a column never moves past fixed columns.
                e.CanExecute = columnData != null && (columnData.VisualMetadata?.Fixed ?? FixedStyle.None) == FixedStyle.None && (columnIndex > 1 && (Data.ColumnsData[columnIndex - 1].VisualMetadata?.Fixed ?? FixedStyle.None) == FixedStyle.None);
                e.Handled = true;
            });
        }

        private void MovePropertyDownExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var row = (EntityGridSettingsRow)Grid.CurrentItem;
                var columnIndex = Data.ColumnsData.IndexByKey(row.OriginalPropertyName);
                var columnData = Data.ColumnsData[columnIndex];
                Data.ColumnsData.RemoveAt(columnIndex);
                Data.ColumnsData.Insert(columnIndex + 1, columnData);
                
                RenumerateProperties();
                SynchronizeRows();
            });
        }

        private void MovePropertyDownCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var row = Grid.CurrentItem as EntityGridSettingsRow;
                var columnIndex = row != null ? Data.ColumnsData.IndexByKey(row.OriginalPropertyName) : -1;
                var columnData = columnIndex >= 0 ? Data.ColumnsData[columnIndex] : null;
                
                // Allowed only for an unfixed column that is not last and whose next column is
                // also unfixed.
                e.CanExecute = columnData != null && (columnData.VisualMetadata?.Fixed ?? FixedStyle.None) == FixedStyle.None && (columnIndex < Data.ColumnsData.Count - 1 && (Data.ColumnsData[columnIndex + 1].VisualMetadata?.Fixed ?? FixedStyle.None) == FixedStyle.None);
                e.Handled = true;
            });
        }

        private void CommitChangesExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var result = CommitChanges(false);

                // A CommandExecutionResult passed as the command parameter receives the outcome,
                // so the caller can tell whether the commit succeeded.
                if (e.Parameter is CommandExecutionResult executionResult)
                {
                    executionResult.Success = result.Success;
                    executionResult.Error = result.Error;
                }
            });
        }

        private void CommitChangesCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                e.CanExecute = HasChanges;
                e.Handled = true;
            });
        }

        private void OnWindowClosing(object sender, WindowClosingEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                // Asks only when there are changes; with no changes the result is None, which
                // matches no case and lets the window close.
                var result = HasChanges ? UIService.DialogService.ShowConfirmation(Properties.Resources.Confirmation_SettingsApplyChangesOnDialogClosing, DialogButtons.YesNoCancel, DialogButton.Cancel) : DialogResult.None;
                switch (result)
                {
                    // Save changes and close
                    case DialogResult.Yes:
                        // If saving fails, the close is cancelled so the user does not lose the
                        // pending changes.
                        if (!CommitChanges().Success)
                        {
                            e.Cancel = true;
                            e.Handled = true;
                        }
                        break;
                    // Discard changes and close
                    case DialogResult.No:
                        break;
                    // Do not close window
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        e.Handled = true;
                        break;
                }
            });
        }
        #endregion
    }
}
