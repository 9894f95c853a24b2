/*
 * Hosts a DevExpress GridControl from its template that lists the entities of one type from an
 * IExtensibleLibraryDataSource, with one column per visible column info and one row per entity,
 * and lets the user add, edit, delete, copy, paste and commit them. Loading runs settings, then
 * columns, then rows, inside a GridUpdateManager scope that suspends the grid and then reapplies
 * the current column, current row and selection by id. Data source messages trigger a full rebuild
 * or a rows-only refresh, while grid events write column widths, order and visibility back into
 * GridSettings. Selection and focus are mirrored between entity ids and row objects through paired
 * dependency properties whose change callbacks update each other until the values agree. New and
 * edited rows go through the TableViewEx edit form and reach the data source through UpdateSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using DevExpress.Xpf.Grid;
using Melnotro.ExtensibleLibraries.Abstractions;
using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Controls;
using Melnotro.Infrastructure.Wpf.Dialogs;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.Infrastructure.Wpf.Windows;
using Melnotro.Infrastructure.Validation;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    [TemplatePart(Name = nameof(GrigPartName), Type = typeof(GridControl))]
    public partial class EntityGrid : DIControl, IStateManager
    {
        /// <summary>
        /// Name of the template part that must be a GridControl; OnApplyTemplate looks it up, and
        /// without it Grid stays null and CheckDependenciesSatisfiedCore reports the dependencies
        /// as unmet.
        /// </summary>
        public const string GrigPartName = "PART_Grid";

        /// <summary>
        /// Every property registered with OnEnvironmentChanged hands its change to the instance
        /// OnEnvironmentChanged of the base class; TypeId instead has its own callback that reloads
        /// from source.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(nameof(DataSource), typeof(IExtensibleLibraryDataSource), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty DefaultSourceNameProperty = DependencyProperty.Register(nameof(DefaultSourceName), typeof(string), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));

        /// <summary>
        /// Identifies the entity type shown; changing it reloads settings, columns and rows, and
        /// while it equals Guid.Empty SettingsSectionId yields null.
        /// </summary>
        public static readonly DependencyProperty TypeIdProperty = DependencyProperty.Register(nameof(TypeId), typeof(Guid), typeof(EntityGrid), new PropertyMetadata(Guid.Empty, OnTypeIdChanged));

        public static readonly DependencyProperty SettingsKeyProperty = DependencyProperty.Register(nameof(SettingsKey), typeof(string), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty SettingsIdProviderProperty = DependencyProperty.Register(nameof(SettingsIdProvider), typeof(IEntityGridSettingsIdProvider), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));

        public static readonly DependencyProperty AttachedPropertiesProviderProperty = DependencyProperty.Register(nameof(AttachedPropertiesProvider), typeof(IAttachedPropertiesProvider), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty PropertyVisualMetadataProviderProperty = DependencyProperty.Register(nameof(PropertyVisualMetadataProvider), typeof(IPropertyVisualMetadataProvider), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty ColumnsProviderProperty = DependencyProperty.Register(nameof(ColumnsProvider), typeof(IColumnsProvider), typeof(EntityGrid), new PropertyMetadata(null, OnEnvironmentChanged));

        /// <summary>
        /// Registered without a change callback, unlike the providers above, so setting it triggers
        /// no reload.
        /// </summary>
        public static readonly DependencyProperty EntityLibraryUIProviderProperty = DependencyProperty.Register(nameof(EntityLibraryUIProvider), typeof(IEntityLibraryUIProvider), typeof(EntityGrid));

        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register(nameof(ShowBorder), typeof(bool), typeof(EntityGrid), new PropertyMetadata(true));

        public static readonly DependencyProperty ColumnStyleProperty = DependencyProperty.Register(nameof(ColumnStyle), typeof(Style), typeof(EntityGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty ColumnTemplateSelectorProperty = DependencyProperty.Register(nameof(ColumnTemplateSelector), typeof(DataTemplateSelector), typeof(EntityGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty CellTemplateSelectorProperty = DependencyProperty.Register(nameof(CellTemplateSelector), typeof(DataTemplateSelector), typeof(EntityGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty RowStyleProperty = DependencyProperty.Register(nameof(RowStyle), typeof(Style), typeof(EntityGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty RowTemplateSelectorProperty = DependencyProperty.Register(nameof(RowTemplateSelector), typeof(DataTemplateSelector), typeof(EntityGrid), new PropertyMetadata(null));

        /// <summary>
        /// The selection is held four ways (one id, an id array, one row, a row list) and focus two
        /// ways each (entity id and row, property name and column); every change callback derives
        /// the partner values, and the guards in those callbacks stop the chain once the values
        /// agree.
        /// </summary>
        public static readonly DependencyProperty SelectedEntityIdProperty = DependencyProperty.Register(nameof(SelectedEntityId), typeof(Guid?), typeof(EntityGrid), new PropertyMetadata(null, OnSelectedEntityIdChanged));
        public static readonly DependencyProperty SelectedEntityIdsProperty = DependencyProperty.Register(nameof(SelectedEntityIds), typeof(Guid[]), typeof(EntityGrid), new PropertyMetadata(null, OnSelectedEntityIdsChanged));

        public static readonly DependencyProperty SelectedRowProperty = DependencyProperty.Register(nameof(SelectedRow), typeof(EntityGridRow), typeof(EntityGrid), new PropertyMetadata(null, OnSelectedRowChanged));
        public static readonly DependencyProperty SelectedRowsProperty = DependencyProperty.Register(nameof(SelectedRows), typeof(IList), typeof(EntityGrid), new PropertyMetadata(null, OnSelectedRowsChanged));

        public static readonly DependencyProperty CurrentEntityIdProperty = DependencyProperty.Register(nameof(CurrentEntityId), typeof(Guid?), typeof(EntityGrid), new PropertyMetadata(null, OnCurrentEntityIdChanged));

        public static readonly DependencyProperty CurrentRowProperty = DependencyProperty.Register(nameof(CurrentRow), typeof(EntityGridRow), typeof(EntityGrid), new PropertyMetadata(null, OnCurrentRowChanged));

        public static readonly DependencyProperty CurrentPropertyNameProperty = DependencyProperty.Register(nameof(CurrentPropertyName), typeof(string), typeof(EntityGrid), new PropertyMetadata(null, OnCurrentPropertyNameChanged));

        public static readonly DependencyProperty CurrentColumnProperty = DependencyProperty.Register(nameof(CurrentColumn), typeof(ColumnBase), typeof(EntityGrid), new PropertyMetadata(null, OnCurrentColumnChanged));

        /// <summary>
        /// IsEditMode and IsNotEditMode are kept as opposites: each change callback sets the other
        /// to the negation, and because WPF calls a change callback only when the value really
        /// changes, the pair settles after one round trip.
        /// </summary>
        private static readonly DependencyPropertyKey isEditModePropertyKey = DependencyProperty.RegisterReadOnly(nameof(IsEditMode), typeof(bool), typeof(EntityGrid), new PropertyMetadata(false, OnIsEditModeChanged));
        public static readonly DependencyProperty IsEditModeProperty = isEditModePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey isNotEditModePropertyKey = DependencyProperty.RegisterReadOnly(nameof(IsNotEditMode), typeof(bool), typeof(EntityGrid), new PropertyMetadata(true, OnIsNotEditModeChanged));
        public static readonly DependencyProperty IsNotEditModeProperty = isNotEditModePropertyKey.DependencyProperty;

        /// <summary>
        /// Read-only to callers; the constructor fills Columns and Rows with ObservableList
        /// instances and only this class can replace them through the private keys.
        /// </summary>
        private static readonly DependencyPropertyKey columnsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(Columns), typeof(ObservableCollection<EntityGridColumn>), typeof(EntityGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty ColumnsProperty = columnsPropertyKey.DependencyProperty;
        private static readonly DependencyPropertyKey rowsPropertyKey = DependencyProperty.RegisterReadOnly(nameof(Rows), typeof(ObservableCollection<EntityGridRow>), typeof(EntityGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty RowsProperty = rowsPropertyKey.DependencyProperty;

        /// <summary>
        /// Routed commands bound in the constructor; each CanExecute handler marks its event
        /// handled, so the enabling decision is made here.
        /// </summary>
        public static readonly RoutedCommand AddEntityCommand = new RoutedCommand("AddEntity", typeof(EntityGrid));
        public static readonly RoutedCommand EditEntityCommand = new RoutedCommand("EditEntity", typeof(EntityGrid));
        public static readonly RoutedCommand DeleteEntityCommand = new RoutedCommand("DeleteEntity", typeof(EntityGrid));
        public static readonly RoutedCommand CommitChangesCommand = new RoutedCommand("CommitChanges", typeof(EntityGrid));

        /// <summary>
        /// True until the first sort finishes; OnGridEndSorting then selects the top row once, and
        /// OnStopRunning sets it back so the next run does the same.
        /// </summary>
        private bool firstSorting = true;
        /// <summary>
        /// Set while a freshly added row is being edited so that OnGridCustomColumnSort reports
        /// every pair as equal; OnTableViewEditFormClosed clears it.
        /// </summary>
        private bool preventSorting;
        /// <summary>
        /// Row captured when the edit form opens; the close handlers use it to add or update the
        /// entity, to drop a row that is still new, and to reselect the row by entity id.
        /// </summary>
        private EntityGridRow currentlyEditingRow;
        /// <summary>
        /// Navigation style saved when the edit form opens, because navigation is switched off
        /// while the form is shown and has to be put back on close.
        /// </summary>
        private GridViewNavigationStyle prevNavigationStyle;

        static EntityGrid()
        {
            // Makes the control look up its default style and template under the EntityGrid type
            // key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EntityGrid), new FrameworkPropertyMetadata(typeof(EntityGrid)));
        }

        public EntityGrid()
        {
            // Rows and Columns exist from construction, so OnStopRunning and the lookup code can
            // use them before any data is loaded.
            Columns = new ObservableList<EntityGridColumn>();
            Rows = new ObservableList<EntityGridRow>();
            // The two callbacks bracket batched changes: one records the current column name,
            // current entity id and selected ids and then suspends the grid with BeginDataUpdate;
            // the other resumes it with EndDataUpdate first, so grid lookups such as GetRow(0) see
            // the updated data, and only then looks columns and rows up again by the recorded
            // values.
            GridUpdateManager = new NestedScopeManager<GridUpdateScope>(
                scope =>
                {
                    Grid.EndDataUpdate();
                    // Reapplies the column first, then the focused row, then the selection; each
                    // falls back to the first column or to the row with handle 0 when the recorded
                    // value no longer resolves.
                    SetCurrentColumnByProperyNameOrDefault(scope.CurrentPropertyName);
                    SetCurrentRowByEntityIdOrDefault(scope.CurrentEntityId);
                    SetSelectedRowsByEntityIdsOrDefault(scope.SelectedEntityIds);
                },
                null,
                null,
                scope =>
                {
                    scope.CurrentPropertyName = CurrentPropertyName;
                    scope.CurrentEntityId = CurrentEntityId;
                    scope.SelectedEntityIds = SelectedEntityIds;
                    Grid.BeginDataUpdate();
                },
                null);

            CommandBindings.Add(new CommandBinding(AddEntityCommand, AddEntityExecuted, AddEntityCanExecute));
            CommandBindings.Add(new CommandBinding(EditEntityCommand, EditEntityExecuted, EditEntityCanExecute));
            CommandBindings.Add(new CommandBinding(DeleteEntityCommand, DeleteEntityExecuted, DeleteEntityCanExecute));
            CommandBindings.Add(new CommandBinding(CommitChangesCommand, CommitChangesExecuted, CommitChangesCanExecute));

            // Listens for the window's closing as a routed event so unsaved changes can be
            // committed or the close cancelled in OnWindowClosing.
            AddHandler(WindowEvents.WindowClosingEvent, new WindowClosingEventHandler(OnWindowClosing));
            // Shift plus wheel is turned into horizontal scrolling by GridOnPreviewMouseWheel.
            PreviewMouseWheel += GridOnPreviewMouseWheel;
        }

        /// <summary>
        /// Creates settings for columns that have none yet; it is handed to
        /// ColumnsProvider.GetColumns in UpdateColumnsFromSource.
        /// </summary>
        private IDefaultColumnSettingsFactory DefaultColumnSettingsFactory { get; } = new DefaultColumnSettingsFactory();

        public event EventHandler ColumnsChanged;
        /// <summary>
        /// Raised by the commit command just before CommitChanges, so listeners can act on the data
        /// first.
        /// </summary>
        public event EventHandler BeforeCommit;

        /// <summary>
        /// Custom comparer for sorted columns: values whose runtime type is IComparable go through
        /// Comparer.Default, which places null before any value, and Color, which is not
        /// comparable, is ranked by a weighted sum of its scRGB channels. The type is taken from
        /// whichever value is non-null, so a null compared with a Color is treated as a default
        /// color with every channel zero.
        /// </summary>
        private void OnGridCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            try
            {
                if (preventSorting)
                {
                    // While a new row is being edited every pair compares equal, so comparisons
                    // never move rows around.
                    e.Result = 0;
                }
                else
                {
                    Type typeToCompare = e.Value1?.GetType() ?? e.Value2?.GetType();
                    if (typeToCompare != null)
                    {
                        if (typeof(IComparable).IsAssignableFrom(typeToCompare))
                        {
                            e.Result = Comparer.Default.Compare(e.Value1, e.Value2);
                        }
                        else if (typeToCompare == typeof(Color))
                        {
                            Color c1 = e.Value1 as Color? ?? default(Color);
                            Color c2 = e.Value2 as Color? ?? default(Color);

                            // Alpha weighs most, then blue, green, red. Example: opaque red (ScA
                            // 1, ScR 1) sums to 5 and opaque blue (ScA 1, ScB 1) to 7, so red
                            // sorts before blue in ascending order; colors with equal sums compare
                            // as equal.
                            float c1sum = c1.ScA * 4 + c1.ScB * 3 + c1.ScG * 2 + c1.ScR;
                            float c2sum = c2.ScA * 4 + c2.ScB * 3 + c2.ScG * 2 + c2.ScR;

                            e.Result = Comparer<float>.Default.Compare(c1sum, c2sum);
                        }
                    }
                }
                // Handled is set for every value type, so the grid takes e.Result instead of
                // running its own comparison.
                e.Handled = true;
            }
            catch
            {
                // do nothing
            }
        }

        private void OnGridEndSorting(object sender, RoutedEventArgs e)
        {
            if (firstSorting)
            {
                // Posting to the synchronization context defers the selection until the current
                // dispatch finishes, so the top row is taken from the sorted order; firstSorting
                // is cleared at once so later sorts keep the user's selection.
                SynchronizationContext.Current.Post(_ =>
                {
                    Grid.SelectedItem = Grid.GetRow(0);
                }, null);

                firstSorting = false;
            }
        }

        /// <summary>
        /// Rows still marked new are forced visible whatever filter is active, so a row being added
        /// does not vanish under a filter it does not yet satisfy; other rows are left to the
        /// normal filter because Handled stays false for them.
        /// </summary>
        private void OnGridCustomRowFilter(object sender, RowFilterEventArgs e)
        {
            IList rows = Grid.ItemsSource as IList;
            if (rows != null)
            {
                // ListSourceRowIndex indexes the ItemsSource list; out-of-range indices are
                // skipped.
                if (e.ListSourceRowIndex >= 0 && e.ListSourceRowIndex < rows.Count)
                {
                    EntityGridRow row = rows[e.ListSourceRowIndex] as EntityGridRow;
                    if (row != null)
                    {
                        if (row.IsNew)
                        {
                            e.Visible = true;
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        private void OnGridLayoutUpdated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Paste is allowed only when the focused row and column form an editable cell under
        /// CanEditCell and the clipboard holds non-empty text; the text is returned through the out
        /// parameter, or an empty string when the result is false.
        /// </summary>
        private bool CanPasteFromClipboard(out string text)
        {
            var row = Grid.GetFocusedRow() as EntityGridRow;
            var column = Grid.CurrentColumn?.DataContext as EntityGridColumn;
            if (CanEditCell(column, row))
            {
                text = Clipboard.GetText();
                if (!string.IsNullOrEmpty(text))
                {
                    return true;
                }
            }
            text = string.Empty;
            return false;
        }

        /// <summary>
        /// Writes the clipboard text into the focused cell through its editor. When no editor is
        /// open, one is shown for the paste and then posted and closed so the value is committed
        /// like a normal edit; an editor the user already had open is left open holding the new
        /// value.
        /// </summary>
        private void PasteFromClipboard()
        {
            if (CanPasteFromClipboard(out string value))
            {
                bool hasActiveEditor = Grid.View.ActiveEditor != null;
                if (!hasActiveEditor)
                {
                    Grid.View.ShowEditor();
                }
                // Only text-based editors receive the value; for any other editor type the paste
                // does nothing beyond opening and closing the editor.
                TextEditBase editor = Grid.View.ActiveEditor as TextEditBase;
                if (editor != null)
                {
                    // Guid properties need a typed value; text that does not parse as a Guid is
                    // dropped and the cell keeps its old value.
                    if (GetCurrentPropertyType() == typeof(Guid))
                    {
                        // Convert for Guid properties
                        if (Guid.TryParse(value, out Guid valueGuid))
                        {
                            editor.EditValue = valueGuid;
                        }
                    }
                    else
                    {
                        // Generic case
                        editor.EditValue = value;
                    }
                }
                if (!hasActiveEditor)
                {
                    Grid.View.PostEditor();
                    Grid.View.CloseEditor();
                }
            }
        }

        /// <summary>
        /// Resolves the CLR type of the focused column's property: only field names that
        /// CollectionHelper recognises as an indexer are looked up in ColumnsInfo and in the
        /// extended property for the current Type; any miss along that chain, and any non-indexer
        /// field, gives string.
        /// </summary>
        private Type GetCurrentPropertyType()
        {
            if (CollectionHelper.PropertyIsIndexer(Grid.CurrentColumn.FieldName, out string propertyName))
            {
                return ColumnsInfo.Dictionary.GetOrDefault(propertyName)?.GetExtendedPropertyForType(Type)?.Metadata?.PropertyType ?? typeof(string);
            }
            else
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Copies only the focused cell's value as text; a null or empty value leaves the clipboard
        /// unchanged but still suppresses the grid's own copy.
        /// </summary>
        protected virtual void OnGridCopyingToClipboard(object sender, CopyingToClipboardEventArgs e)
        {
            string value = Grid.GetFocusedValue()?.ToString();
            if (!string.IsNullOrEmpty(value))
            {
                Clipboard.SetDataObject(value);
            }
            // prevent standard behavior: Copies cell and column content to the Clipboard as text with tab- and newline-separated values.
            e.Handled = true;
        }

        /// <summary>
        /// While the edit form is visible the event stays unhandled, so the form's own editors deal
        /// with the paste.
        /// </summary>
        protected virtual void OnGridPastingFromClipboard(object sender, PastingFromClipboardEventArgs e)
        {
            if (!Grid.View.IsEditFormVisible)
            {
                PasteFromClipboard();
                e.Handled = true;
            }
        }

        /// <summary>
        /// An editor opens only for an EntityGridRow that CanEdit and whose cell passes
        /// CanEditCell; any other row cancels the editor.
        /// </summary>
        protected virtual void OnTableViewShowingEditor(object sender, ShowingEditorEventArgs e)
        {
            var row = e.Row as EntityGridRow;
            e.Cancel = row == null || !row.CanEdit || !CanEditCell(e.Column.DataContext as EntityGridColumn, row);
        }

        /// <summary>
        /// Editability is decided per property: GridHelper resolves the property metadata behind
        /// the cell, and the row's CanEditProperty answers for that PropertyId. A missing column,
        /// row or metadata all mean read-only.
        /// </summary>
        protected virtual bool CanEditCell(EntityGridColumn column, EntityGridRow row)
        {
            if (column == null || row == null)
                return false;

            PropertyMetadataEx pm = GridHelper.GetPropertyMetadataFromCell(column, row);
            if (pm == null)
                return false;

            return row.CanEditProperty(pm.PropertyId);
        }

        /// <summary>
        /// Entering the edit form flags edit mode, records which row is edited and turns grid
        /// navigation off until OnTableViewEditFormClosed restores the saved style.
        /// </summary>
        private void OnTableViewEditFormOpened(object sender, EventArgs e)
        {
            IsEditMode = true;
            currentlyEditingRow = (EntityGridRow)Grid.CurrentItem;
            prevNavigationStyle = TableView.NavigationStyle;
            TableView.NavigationStyle = GridViewNavigationStyle.None;
        }

        /// <summary>
        /// Saves only on a successful close. A row still flagged new is added to DefaultSourceName
        /// under a label built from its type's display name; an existing row is updated under a
        /// label built from its entity's display name. Both go through UpdateSource with that
        /// label.
        /// </summary>
        private void OnTableViewInlineFormClosed(object sender, InlineFormClosedEventArgs e)
        {
            if (e.Success && currentlyEditingRow != null)
            {
                if (currentlyEditingRow.IsNew)
                {
                    UpdateSource(
                        string.Format(Properties.Resources.UIAction_EntityAdd, currentlyEditingRow.GetDisplayName(currentlyEditingRow.Type)),
                        () => DataSource.AddEntity(currentlyEditingRow, DefaultSourceName)
                    );
                }
                else
                {
                    UpdateSource(
                        string.Format(Properties.Resources.UIAction_EntityUpdate, currentlyEditingRow.Entity.DisplayName),
                        () => DataSource.UpdateEntity(currentlyEditingRow)
                    );
                }
            }
        }

        /// <summary>
        /// Cleans up after the edit form in a fixed order: a row still flagged new is removed from
        /// Rows, edit mode and sorting are restored, navigation returns to the saved style, and
        /// after a layout pass the row with the edited entity id is selected and focused, or the
        /// row with handle 0 if none matches.
        /// </summary>
        private void OnTableViewEditFormClosed(object sender, EventArgs e)
        {
            if (currentlyEditingRow != null && currentlyEditingRow.IsNew)
            {
                Rows.Remove(currentlyEditingRow);
            }

            IsEditMode = false;

            preventSorting = false;

            TableView.NavigationStyle = prevNavigationStyle;

            // The layout pass lets the grid take in the row removal and the navigation change
            // before the selection is set.
            UpdateLayout();
            EntityGridRow row = null;
            if (currentlyEditingRow != null)
            {
                // Searching Rows by entity id, rather than reusing currentlyEditingRow, finds
                // whichever row object now carries that entity.
                row = Rows.Where(r => r.EntityId.Equals(currentlyEditingRow.EntityId)).FirstOrDefault();
            }
            if (row == null)
            {
                row = (EntityGridRow)Grid.GetRow(0);
            }
            Grid.SelectedItem = row;
            Grid.CurrentItem = row;
        }

        /// <summary>
        /// Validates one cell by validating a copy of the whole entity definition with the
        /// candidate value put in, so a rejected value never touches the row itself. Columns backed
        /// by attached property metadata are not checked here.
        /// </summary>
        protected virtual void OnTableViewValidateCell(object sender, GridCellValidationEventArgs e)
        {
            IEntityDefinition definition = e.Row as IEntityDefinition;
            EntityGridColumn column = e.Column.DataContext as EntityGridColumn;
            if (definition == null || column == null)
                return;

            if (column.Info.Properties.Any(p => p.Metadata is IAttachedPropertyMetadata))
                return;

            // Identity and revision fields are copied, then every property value, so rules in the
            // data source that depend on other properties see their current values.
            var newDefinition = new EntityDefinition()
            {
                Id = definition.Id,
                TypeId = definition.TypeId,
                RevisionId = definition.RevisionId,
                RevisionDate = definition.RevisionDate
            };
            foreach (var p in definition.Properties)
            {
                newDefinition.Properties[p.Key] = p.Value;
            }

            var name = column.PropertyName;
            // When the column binding has a converter, the editor's value is converted back to the
            // property type of the column's first property before validation, the way the binding
            // would store it.
            var converter = ColumnBindingHelper.GetConverter(e.Column);
            var converterParameter = ColumnBindingHelper.GetConverterParameter(e.Column);
            var propertyType = column.Info.Properties.FirstOrDefault()?.Metadata?.PropertyType;
            if (converter != null)
            {
                newDefinition.Properties[name] = converter.ConvertBack(e.Value, propertyType, converterParameter, System.Globalization.CultureInfo.CurrentCulture);
            }
            else
            {
                newDefinition.Properties[name] = e.Value;
            }

            var result = DataSource.ValidateEntityDefinition(newDefinition);
            // Only errors for this column's FieldName are reported, joined one per line; an empty
            // result means the cell is accepted.
            var errorString = string.Join(Environment.NewLine, result.GetErrorsForProperty(e.Column.FieldName).Select(a => a.Content));
            if (!string.IsNullOrEmpty(errorString))
            {
                e.SetError(errorString);
            }
        }

        /// <summary>
        /// Row-level check: the row validates itself and is accepted only if it then has no errors.
        /// </summary>
        protected virtual void OnTableViewValidateRow(object sender, GridRowValidationEventArgs e)
        {
            var row = e.Row as EntityGridRow;
            row.Validate();
            e.IsValid = !row.HasErrors;
        }

        private void OnTableViewInvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // NoAction makes the grid show no message and throw nothing when a row fails
            // validation.
            e.ExceptionMode = ExceptionMode.NoAction;
        }

        protected virtual void OnTableViewRowUpdated(object sender, RowEventArgs e)
        {
        }

        /// <summary>
        /// Attached with handledEventsToo, so it also runs after a column-resize drag whose
        /// mouse-up the grid itself handled. Every column's ActualWidth is stored into its
        /// ColumnSettings inside one settings-update scope.
        /// </summary>
        private void OnTableViewAnyMouseUp(object sender, RoutedEventArgs e)
        {
            using (NewUpdateSettingsScope())
            {
                foreach (var columnBase in Grid.Columns)
                {
                    if (columnBase?.DataContext is EntityGridColumn column)
                    {
                        column.ColumnSettings.Width = columnBase.ActualWidth;
                    }
                }
            }
        }

        /// <summary>
        /// Set while UpdateColumnsFromSource rebuilds columns, so visible-column changes caused by
        /// the rebuild are not written back into the settings being loaded.
        /// </summary>
        private bool preventUpdateColumnVisualIndices;

        /// <summary>
        /// Writes the user's column moves and hides into settings: a column's VisualIndex is copied
        /// from the grid's VisibleIndex, and its IsVisible only when the column is configurable.
        /// When anything changed, all column settings are renumbered.
        /// </summary>
        private void OnTableViewVisibleColumnsChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (preventUpdateColumnVisualIndices)
                return;

            using (NewUpdateSettingsScope())
            {
                bool updated = false;

                foreach (var columnBase in Grid.Columns)
                {
                    if (columnBase?.DataContext is EntityGridColumn column)
                    {
                        if (column.ColumnSettings.VisualIndex != columnBase.VisibleIndex)
                        {
                            column.ColumnSettings.VisualIndex = columnBase.VisibleIndex;
                            updated = true;
                        }

                        if (column.ColumnSettings.IsVisible != columnBase.Visible && column.IsConfigurable)
                        {
                            column.ColumnSettings.IsVisible = columnBase.Visible;
                            updated = true;
                        }
                    }
                }

                if (updated)
                {
                    RenumerateColumnSettings();
                }
            }
        }

        /// <summary>
        /// Renumbers every column setting, hidden ones included, into a dense order: sorted by
        /// VisualIndex then Ordering, each gets the next Ordering, while VisualIndex advances only
        /// after visible entries. Example: A (index 0, visible), B (index 2, hidden), C (index 5,
        /// visible) become Ordering 0, 1, 2 and VisualIndex 0, 1, 1.
        /// </summary>
        private void RenumerateColumnSettings()
        {
            int ordering = 0;
            int visualIndex = 0;

            List<ColumnSettings> settings = Settings.ColumnSettings.Values.OrderBy(cs => cs.VisualIndex).ThenBy(cs => cs.Ordering).ToList();
            foreach (ColumnSettings columnSetting in settings)
            {
                columnSetting.Ordering = ordering;
                columnSetting.VisualIndex = visualIndex;
                ordering++;
                if (columnSetting.IsVisible)
                {
                    visualIndex++;
                }
            }
        }

        /// <summary>
        /// Shift plus wheel scrolls horizontally and is marked handled even when no ScrollViewer is
        /// found, so the vertical scroll never happens with Shift held.
        /// </summary>
        private void GridOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                ScrollViewer scrollViewer = Grid?.View?.ScrollContentPresenter?.TemplatedParent as ScrollViewer;
                if (scrollViewer != null)
                {
                    // A standard notch of 120 moves the system's wheel line count of lines. A
                    // positive delta scrolls left.
                    Action action = e.Delta > 0 ? new Action(scrollViewer.LineLeft) : new Action(scrollViewer.LineRight);
                    // Integer arithmetic: with 3 wheel lines and 120 per line, a delta of 120
                    // gives 3 steps left, -240 gives 6 steps right, and 30 gives 90 / 120 = 0
                    // steps.
                    for (int i = 0; i < Math.Abs(e.Delta) * SystemParameters.WheelScrollLines / Mouse.MouseWheelDeltaForOneLine; i++)
                    {
                        action();
                    }
                }
                e.Handled = true;
            }
        }

        protected virtual void OnBeforeCommit()
        {
            BeforeCommit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The base settings object cast to GridSettings; RequiredSettingsType and
        /// CreateDefaultSettings make the base class create and expect that type.
        /// </summary>
        public GridSettings Settings => (GridSettings)base.Settings;

        protected override Type RequiredSettingsType
        {
            get
            {
                return typeof(GridSettings);
            }
        }

        protected override object CreateDefaultSettings()
        {
            return new GridSettings();
        }

        /// <summary>
        /// The section is chosen per SettingsKey and TypeId by SettingsIdProvider; with no TypeId
        /// or no provider it is null.
        /// </summary>
        protected override SettingsSectionId? SettingsSectionId
        {
            get
            {
                return TypeId.Equals(Guid.Empty) ? null : SettingsIdProvider?.GetGridSettingsSectionId(SettingsKey, TypeId);
            }
        }

        /// <summary>
        /// Tracks the grid settings object together with each ColumnSettings value of its
        /// dictionary.
        /// </summary>
        protected override ObjectGraphTracker CreateSettingsTracker()
        {
            return ObjectGraphTracker.Create(Settings,
                gs => gs.ColumnSettings.Select(cs => cs.Value));
        }

        public IMapper Mapper { get; } = EntityGridConfiguration.Mapper;

        [DependencyInjection(true)]
        public IExtensibleLibraryDataSource DataSource
        {
            get { return (IExtensibleLibraryDataSource)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public string DefaultSourceName
        {
            get { return (string)GetValue(DefaultSourceNameProperty); }
            set { SetValue(DefaultSourceNameProperty, value); }
        }

        public Guid TypeId
        {
            get { return (Guid)GetValue(TypeIdProperty); }
            set { SetValue(TypeIdProperty, value); }
        }

        public string SettingsKey
        {
            get { return (string)GetValue(SettingsKeyProperty); }
            set { SetValue(SettingsKeyProperty, value); }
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

        public IEntityLibraryUIProvider EntityLibraryUIProvider
        {
            get { return (IEntityLibraryUIProvider)GetValue(EntityLibraryUIProviderProperty); }
            set { SetValue(EntityLibraryUIProviderProperty, value); }
        }

        public bool ShowBorder
        {
            get { return (bool)GetValue(ShowBorderProperty); }
            set { SetValue(ShowBorderProperty, value); }
        }

        public Style ColumnStyle
        {
            get { return (Style)GetValue(ColumnStyleProperty); }
            set { SetValue(ColumnStyleProperty, value); }
        }

        public DataTemplateSelector ColumnTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ColumnTemplateSelectorProperty); }
            set { SetValue(ColumnTemplateSelectorProperty, value); }
        }

        public DataTemplateSelector CellTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(CellTemplateSelectorProperty); }
            set { SetValue(CellTemplateSelectorProperty, value); }
        }

        public Style RowStyle
        {
            get { return (Style)GetValue(RowStyleProperty); }
            set { SetValue(RowStyleProperty, value); }
        }
        public DataTemplateSelector RowTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(RowTemplateSelectorProperty); }
            set { SetValue(RowTemplateSelectorProperty, value); }
        }

        public Guid? SelectedEntityId
        {
            get { return (Guid?)GetValue(SelectedEntityIdProperty); }
            set { SetValue(SelectedEntityIdProperty, value); }
        }

        public Guid[] SelectedEntityIds
        {
            get { return (Guid[])GetValue(SelectedEntityIdsProperty); }
            set { SetValue(SelectedEntityIdsProperty, value); }
        }

        public IList SelectedRows
        {
            get { return (IList)GetValue(SelectedRowsProperty); }
            set { SetValue(SelectedRowsProperty, value); }
        }

        public EntityGridRow SelectedRow
        {
            get { return (EntityGridRow)GetValue(SelectedRowProperty); }
            set { SetValue(SelectedRowProperty, value); }
        }

        public Guid? CurrentEntityId
        {
            get { return (Guid?)GetValue(CurrentEntityIdProperty); }
            set { SetValue(CurrentEntityIdProperty, value); }
        }

        public EntityGridRow CurrentRow
        {
            get { return (EntityGridRow)GetValue(CurrentRowProperty); }
            set { SetValue(CurrentRowProperty, value); }
        }

        public string CurrentPropertyName
        {
            get { return (string)GetValue(CurrentPropertyNameProperty); }
            set { SetValue(CurrentPropertyNameProperty, value); }
        }

        public ColumnBase CurrentColumn
        {
            get { return (ColumnBase)GetValue(CurrentColumnProperty); }
            set { SetValue(CurrentColumnProperty, value); }
        }

        public bool IsEditMode
        {
            get { return (bool)GetValue(IsEditModeProperty); }
            private set { SetValue(isEditModePropertyKey, value); }
        }

        public bool IsNotEditMode
        {
            get { return (bool)GetValue(IsNotEditModeProperty); }
            private set { SetValue(isNotEditModePropertyKey, value); }
        }
        public ObservableList<EntityGridColumn> Columns
        {
            get { return (ObservableList<EntityGridColumn>)GetValue(ColumnsProperty); }
            private set { SetValue(columnsPropertyKey, value); }
        }
        public ObservableList<EntityGridRow> Rows
        {
            get { return (ObservableList<EntityGridRow>)GetValue(RowsProperty); }
            private set { SetValue(rowsPropertyKey, value); }
        }

        /// <summary>
        /// Metadata of the shown type, set by UpdateColumnsFromSource; null when the data source
        /// has no type for TypeId, in which case rows load as empty and the add command is
        /// disabled.
        /// </summary>
        protected ITypeMetadata Type { get; private set; }

        /// <summary>
        /// Column infos keyed by property name; rebuilt with the columns and read by
        /// GetCurrentPropertyType.
        /// </summary>
        public IReadOnlyHashedList<string, IColumnInfo> ColumnsInfo { get; private set; }

        /// <summary>
        /// Opened around every batch of Rows or Columns changes in this class, so the grid is
        /// suspended during the batch and focus and selection are reapplied after it.
        /// </summary>
        private NestedScopeManager<GridUpdateScope> GridUpdateManager { get; }

        /// <summary>
        /// Template parts; null until OnApplyTemplate finds them, and TableViewEx is null when the
        /// view is a plain TableView, in which case the edit-form handlers are not attached.
        /// </summary>
        protected GridControl Grid { get; private set; }
        protected TableView TableView { get; private set; }
        protected TableViewEx TableViewEx { get; private set; }

        private DependencyPropertyChangeNotifier VisibleColumnsChangedNotifier { get; set; }

        /// <summary>
        /// Wires the template's grid and view to this control's handlers. Each group is attached
        /// only if its part exists, so a template without a TableViewEx still sorts, filters,
        /// copies and pastes but gets no edit-form handling.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Grid = GetTemplateChild(GrigPartName) as GridControl;
            TableView = Grid?.View as TableView;
            TableViewEx = TableView as TableViewEx;

            if (Grid != null)
            {
                Grid.CustomColumnSort += OnGridCustomColumnSort;
                Grid.CustomRowFilter += OnGridCustomRowFilter;
                Grid.EndSorting += OnGridEndSorting;
                Grid.LayoutUpdated += OnGridLayoutUpdated;

                Grid.CopyingToClipboard += OnGridCopyingToClipboard;
                Grid.PastingFromClipboard += OnGridPastingFromClipboard;

                // Paste is also bound as a command on the grid, so keyboard or menu paste runs the
                // same clipboard logic as the grid's paste event.
                Grid.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, PasteExecute, CanPasteExecute));
            }

            if (TableView != null)
            {
                TableView.ShowingEditor += OnTableViewShowingEditor;
                TableView.ValidateCell += OnTableViewValidateCell;
                TableView.ValidateRow += OnTableViewValidateRow;
                TableView.InvalidRowException += OnTableViewInvalidRowException;
                TableView.RowUpdated += OnTableViewRowUpdated;

                TableView.AddHandler(UIElement.MouseUpEvent, new RoutedEventHandler(OnTableViewAnyMouseUp), true);

                // A notifier watches the VisibleColumns dependency property and calls
                // OnTableViewVisibleColumnsChanged whenever its value changes.
                VisibleColumnsChangedNotifier = new DependencyPropertyChangeNotifier(TableView, GridViewBase.VisibleColumnsProperty);
                VisibleColumnsChangedNotifier.ValueChanged += OnTableViewVisibleColumnsChanged;
            }

            if (TableViewEx != null)
            {
                TableViewEx.EditFormOpened += OnTableViewEditFormOpened;
                TableViewEx.EditFormClosed += OnTableViewEditFormClosed;
                TableViewEx.InlineFormClosed += OnTableViewInlineFormClosed;
                TableViewEx.FocusedRowChanging += TableViewEx_FocusedRowChanging;
            }
        }

        /// <summary>
        /// Before focus leaves a row, any open editor's value is posted; if that leaves a
        /// validation error, the move is cancelled so the user stays on the faulty row.
        /// </summary>
        private void TableViewEx_FocusedRowChanging(object sender, CanceledEventArgs e)
        {
            if (TableView.ActiveEditor == null)
            {
                return;
            }
            // commit to row's input value
            TableView.PostEditor();
            // see DevExpress path: Docs -> WPF Controls -> Grid Control\Grid Control Fundamentals\How to: Validate a Row to Prevent its Modification or to Revert Changes
            if (TableView.HasValidationError)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Both paste handlers step aside while the edit form is visible, leaving the event
        /// unhandled so the form's own paste applies.
        /// </summary>
        private void CanPasteExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!Grid.View.IsEditFormVisible)
            {
                e.CanExecute = CanPasteFromClipboard(out _);
                e.Handled = true;
            }
        }

        private void PasteExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (!Grid.View.IsEditFormVisible)
            {
                PasteFromClipboard();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The static callbacks only forward to instance methods, casting the old and new values to
        /// the property's type.
        /// </summary>
        private static void OnEnvironmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnEnvironmentChanged();
        }

        private static void OnTypeIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnTypeIdChanged((Guid)e.OldValue, (Guid)e.NewValue);
        }

        private static void OnSelectedEntityIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnSelectedEntityIdChanged((Guid?)e.OldValue, (Guid?)e.NewValue);
        }

        private static void OnSelectedEntityIdsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnSelectedEntityIdsChanged((Guid[])e.OldValue, (Guid[])e.NewValue);
        }

        private static void OnSelectedRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnSelectedRowChanged((EntityGridRow)e.OldValue, (EntityGridRow)e.NewValue);
        }

        private static void OnSelectedRowsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnSelectedRowsChanged((IList)e.OldValue, (IList)e.NewValue);
        }

        private static void OnCurrentEntityIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnCurrentEntityIdChanged((Guid?)e.OldValue, (Guid?)e.NewValue);
        }

        private static void OnCurrentRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnCurrentRowChanged((EntityGridRow)e.OldValue, (EntityGridRow)e.NewValue);
        }

        private static void OnCurrentPropertyNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnCurrentPropertyNameChanged((string)e.OldValue, (string)e.NewValue);
        }

        private static void OnCurrentColumnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((EntityGrid)d).OnCurrentColumnChanged((ColumnBase)e.OldValue, (ColumnBase)e.NewValue);
        }

        private static void OnIsEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.SetValue(isNotEditModePropertyKey, !(bool)e.NewValue);
        }

        private static void OnIsNotEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.SetValue(isEditModePropertyKey, !(bool)e.NewValue);
        }

        /// <summary>
        /// A new TypeId reloads settings, columns and rows.
        /// </summary>
        private void OnTypeIdChanged(Guid oldValue, Guid newValue)
        {
            UpdateFromSource();
        }

        /// <summary>
        /// Keeps SelectedRow and SelectedEntityIds in line with the single id. If the id is already
        /// part of the multi-selection that selection is kept; otherwise it becomes just this id.
        /// Example: ids [A, B] and new id B keep [A, B]; new id C gives [C]. A null id clears
        /// SelectedRow and empties a non-empty id array.
        /// </summary>
        protected virtual void OnSelectedEntityIdChanged(Guid? oldValue, Guid? newValue)
        {
            if (newValue != null)
            {
                // SelectedRow becomes null when no row carries that id.
                SelectedRow = Rows.Where(r => r.EntityId.Equals(newValue.Value)).FirstOrDefault();

                if (SelectedEntityIds is null || SelectedEntityIds.Length < 1 || !SelectedEntityIds.Contains(newValue.Value))
                {
                    SelectedEntityIds = new Guid[] { newValue.Value };
                }
            }
            else
            {
                SelectedRow = null;
                if (SelectedEntityIds != null && SelectedEntityIds.Length != 0)
                {
                    SelectedEntityIds = new Guid[] { };
                }
            }
        }

        /// <summary>
        /// Derives the single id and the row list from the id array. The single id is kept if it is
        /// in the array, otherwise the first id is used. Ids with no row in Rows are dropped, rows
        /// follow the array's order, and SelectedRows is replaced only when that sequence differs.
        /// A null or empty array clears both.
        /// </summary>
        protected virtual void OnSelectedEntityIdsChanged(Guid[] oldValue, Guid[] newValue)
        {
            if (newValue != null && newValue.Length != 0)
            {
                if (SelectedEntityId == null || !newValue.Contains(SelectedEntityId.Value))
                {
                    SelectedEntityId = newValue[0];
                }

                List<EntityGridRow> selectedRows = newValue.Select(id => Rows.Where(r => r.EntityId.Equals(id)).FirstOrDefault()).Where(r => r != null).ToList();
                if (SelectedRows == null || !SelectedRows.Cast<EntityGridRow>().SequenceEqual(selectedRows))
                {
                    SelectedRows = selectedRows;
                }
            }
            else
            {
                SelectedEntityId = null;
                if (SelectedRows != null && SelectedRows.Count > 0)
                {
                    SelectedRows = new List<EntityGridRow>();
                }
            }
        }

        /// <summary>
        /// A selected row sets the single id; if the row is not already in SelectedRows, the grid's
        /// own SelectedItems becomes the list, so a click that changes the row also brings in the
        /// grid's multi-selection.
        /// </summary>
        private void OnSelectedRowChanged(EntityGridRow oldValue, EntityGridRow newValue)
        {
            if (newValue != null)
            {
                SelectedEntityId = newValue.EntityId;
                if (SelectedRows is null || !SelectedRows.Contains(newValue))
                {
                    SelectedRows = Grid.SelectedItems;
                }
            }
            else
            {
                SelectedEntityId = null;
                if (SelectedRows != null && SelectedRows.Count > 0)
                {
                    SelectedRows = new List<EntityGridRow>();
                }
            }
        }

        /// <summary>
        /// Maps the rows to their entity ids in list order, skipping items that are not
        /// EntityGridRow, and writes SelectedEntityIds only when the sequence differs, which ends
        /// the chain of callbacks.
        /// </summary>
        private void OnSelectedRowsChanged(IList oldValue, IList newValue)
        {
            Guid[] newIds = newValue?.OfType<EntityGridRow>().Select(r => r.EntityId).ToArray();
            if (SelectedEntityIds is null || !SelectedEntityIds.SequenceEqual(newIds))
            {
                SelectedEntityIds = newIds;
            }
        }

        /// <summary>
        /// Focus is mirrored without guards: the id sets CurrentRow here and OnCurrentRowChanged
        /// writes the row's id back, which is the same value and raises nothing more. An id with no
        /// matching row sets CurrentRow to null, which can in turn reset CurrentEntityId to null.
        /// </summary>
        private void OnCurrentEntityIdChanged(Guid? oldValue, Guid? newValue)
        {
            if (newValue != null)
            {
                CurrentRow = Rows.Where(r => r.EntityId.Equals(newValue.Value)).FirstOrDefault();
            }
            else
            {
                CurrentRow = null;
            }
        }

        private void OnCurrentRowChanged(EntityGridRow oldValue, EntityGridRow newValue)
        {
            CurrentEntityId = newValue?.EntityId;
        }

        /// <summary>
        /// Column focus by property name picks the first grid column whose EntityGridColumn has
        /// that PropertyName; an unknown name gives null, which can in turn reset
        /// CurrentPropertyName through OnCurrentColumnChanged.
        /// </summary>
        private void OnCurrentPropertyNameChanged(string oldValue, string newValue)
        {
            if (!string.IsNullOrEmpty(newValue))
            {
                CurrentColumn = Grid.Columns.Where(c => (c.DataContext as EntityGridColumn)?.PropertyName == newValue).FirstOrDefault();
            }
            else
            {
                CurrentColumn = null;
            }
        }

        private void OnCurrentColumnChanged(ColumnBase oldValue, ColumnBase newValue)
        {
            CurrentPropertyName = (newValue?.DataContext as EntityGridColumn)?.PropertyName;
        }

        /// <summary>
        /// Registers for aggregated data-source messages in addition to whatever the base
        /// subscribes; UnsubscribeMessenger removes the same handler.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
        }

        /// <summary>
        /// Reacts only to messages from its own DataSource. Type, property-collection or
        /// property-metadata changes touching the shown type, with IsTypeOfType comparing each
        /// message's type against TypeId, rebuild everything; otherwise entity adds, removes or
        /// type changes for matching types refresh only the rows, and any other message changes
        /// nothing.
        /// </summary>
        private void OnExtensibleLibrariesDataSourceAggregatedMessage(ExtensibleLibrariesDataSourceAggregatedMessage message)
        {
            if (!ReferenceEquals(message.Sender, DataSource))
            {
                return;
            }

            bool typeMessagesUpdateColumns = message.GetTypeMessages<TypeAddedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId))
                                            || message.GetTypeMessages<TypeChangedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId))
                                            || message.GetTypeMessages<TypeRemovedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId))
                                            || message.GetTypeMessages<TypePropertyCollectionChangedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId))
                                            || (Type != null && Type.Properties.Dictionary.Keys.Any(pid => message.GetPropertyMessages<PropertyMetadataChangedMessage>().ContainsKey(pid)));

            // A type change counts if either the new or the old type matches, so an entity moving
            // out of the shown type is dropped just as one moving in is added.
            bool entityMessagesUpdateRows =  message.GetEntityMessages<EntityAddedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId))
                                        || message.GetEntityMessages<EntityRemovedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId))
                                        || message.GetEntityMessages<EntityTypeChangedMessage>().Any(m => DataSource.IsTypeOfType(m.TypeId, TypeId) || DataSource.IsTypeOfType(m.OldTypeId, TypeId));
            if (typeMessagesUpdateColumns)
            {
                ClearAndUpdateFromSource();
            }
            else if (entityMessagesUpdateRows)
            {
                UpdateRowsFromSource();
            }
        }

        /// <summary>
        /// Beyond the base checks, running needs a data source, a columns provider and the
        /// template's grid and table view.
        /// </summary>
        protected override bool CheckDependenciesSatisfiedCore()
        {
            return base.CheckDependenciesSatisfiedCore()
                && DataSource != null
                && ColumnsProvider != null
                && Grid != null
                && TableView != null;
        }

        /// <summary>
        /// While running, the grid takes part in undo and redo through GetState and RestoreState.
        /// </summary>
        protected override void OnStartRunning()
        {
            base.OnStartRunning();
            UndoRecorder?.RegisterStateManager(this);
        }

        /// <summary>
        /// Stopping disposes all rows and columns and re-arms the first-sort selection.
        /// </summary>
        protected override void OnStopRunning()
        {
            base.OnStopRunning();
            UndoRecorder?.UnregisterStateManager(this);
            Rows.ClearAndDispose();
            Columns.ClearAndDispose();
            firstSorting = true;
        }

        /// <summary>
        /// A new settings instance rebuilds the columns so that widths, order and visibility come
        /// from it.
        /// </summary>
        protected override void OnSettingsInstanceChanged()
        {
            base.OnSettingsInstanceChanged();
            UpdateColumnsFromSource();
        }

        protected override void UpdateFromSourceCore()
        {
            base.UpdateFromSourceCore();

            // Settings come first because GetColumns reads Settings.ColumnSettings; columns come
            // before rows because UpdateColumnsFromSource sets Type, which UpdateRowsFromSource
            // needs to fetch entities.
            using (GridUpdateManager.NewScope())
            {
                // this order!
                UpdateSettingsFromSource();
                UpdateColumnsFromSource();
                UpdateRowsFromSource();
            }
        }

        /// <summary>
        /// Full rebuild after type-level changes: rows are disposed first so every row is recreated
        /// against the new type and columns instead of being matched to old ones. Like the other
        /// update methods it does nothing unless running.
        /// </summary>
        private void ClearAndUpdateFromSource()
        {
            if (!IsRunning)
                return;

            using (NewUpdateFromSourceScope())
            {
                using (GridUpdateManager.NewScope())
                {
                    Rows.ClearAndDispose();
                    UpdateSettingsFromSource();
                    UpdateColumnsFromSource();
                    UpdateRowsFromSource();
                }
            }
        }

        /// <summary>
        /// Resolves Type from TypeId, asks ColumnsProvider for column infos or uses an empty list
        /// when the type is unknown, copies each info's settings into Settings.ColumnSettings, and
        /// syncs Columns with the visible infos. The finally block clears the write-back guard even
        /// when loading throws.
        /// </summary>
        protected virtual void UpdateColumnsFromSource()
        {
            if (!IsRunning)
                return;

            preventUpdateColumnVisualIndices = true;
            try
            {
                using (NewUpdateFromSourceScope())
                {
                    Type = DataSource.GetTypeMetadata(TypeId);
                    if (Type == null)
                    {
                        ColumnsInfo = new HashedList<string, IColumnInfo>(ci => ci.PropertyName);
                    }
                    else
                    {
                        ColumnsInfo = ColumnsProvider.GetColumns(DataSource, Type, AttachedPropertiesProvider, PropertyVisualMetadataProvider, Settings.ColumnSettings, DefaultColumnSettingsFactory, DefaultSourceName);
                    }

                    // Merge missing column settings from column infos
                    foreach (IColumnInfo columnInfo in ColumnsInfo)
                    {
                        // Assigns by property name, so an existing entry is replaced by the info's
                        // settings object and a missing one is added.
                        Settings.ColumnSettings[columnInfo.PropertyName] = columnInfo.Settings;
                    }

                    using (GridUpdateManager.NewScope())
                    {
                        // The match callback returns false for every pair, so no existing column
                        // counts as matching a column info and CreateColumn builds columns from
                        // the visible infos; ColumnsChanged fires only when the sync reports a
                        // change.
                        if (Columns.SynchronizeVMWith(
                            ColumnsInfo.Where(ci => ci.Settings.IsVisible),
                            (src, dst) => false,
                            (src) => CreateColumn(src),
                            null,
                            null,
                            null
                        ))
                        {
                            ColumnsChanged?.Invoke(this, new EventArgs());
                        }
                    }
                }
            }
            finally
            {
                preventUpdateColumnVisualIndices = false;
            }
        }

        /// <summary>
        /// Syncs Rows with the entities of the shown type, matching through RowEqualityComparer and
        /// creating rows with CreateRow; with no Type the source is empty.
        /// OnAfterRowsUpdatedFromSource runs inside the grid update scope.
        /// </summary>
        protected void UpdateRowsFromSource()
        {
            if (!IsRunning)
                return;

            using (NewUpdateFromSourceScope())
            {
                var sourceRows = (Type != null) ? GetSourceEntities() : Enumerable.Empty<IEntity>();
                using (GridUpdateManager.NewScope())
                {
                    Rows.SynchronizeVMWith(
                        sourceRows,
                        (src, dst) => RowEqualityComparer(src, dst),
                        (src) => CreateRow(src),
                        null,
                        null,
                        null);

                    // AFTER ALL
                    OnAfterRowsUpdatedFromSource();
                }

            }
        }

        protected virtual void OnAfterRowsUpdatedFromSource() { }

        /// <summary>
        /// A row still flagged new never matches an entity; any other row matches the entity whose
        /// Id equals its EntityId.
        /// </summary>
        protected virtual bool RowEqualityComparer(IEntity entity, EntityGridRow row)
        {
            return row.IsNew ? false : entity.Id.Equals(row.EntityId);
        }

        /// <summary>
        /// An empty name falls back to the grid's first column; a name with no column gives null.
        /// </summary>
        private void SetCurrentColumnByProperyNameOrDefault(string propertyName)
        {
            CurrentColumn = !string.IsNullOrEmpty(propertyName) ? Grid.Columns.Where(c => (c.DataContext as EntityGridColumn)?.PropertyName == propertyName).FirstOrDefault() : Grid.Columns.FirstOrDefault();
        }

        private void SetCurrentRowByEntityIdOrDefault(Guid? entityId)
        {
            EntityGridRow row = entityId != null ? Rows.Where(r => r.EntityId.Equals(entityId.Value)).FirstOrDefault() : null;
            if (row != null)
            {
                CurrentRow = row;
            }
            else
            {
                CurrentRow = Grid.GetRow(0) as EntityGridRow;
            }
        }

        /// <summary>
        /// Selects the rows whose ids are listed, in Rows order rather than id order; when none
        /// match or the ids are null the row with handle 0 is selected, and with an empty grid the
        /// list stays empty.
        /// </summary>
        private void SetSelectedRowsByEntityIdsOrDefault(Guid[] entityIds)
        {
            List<EntityGridRow> rows = entityIds != null ? Rows.Where(r => entityIds.Contains(r.EntityId)).ToList() : new List<EntityGridRow>();
            if (rows.Count == 0)
            {
                EntityGridRow firstRow = Grid.GetRow(0) as EntityGridRow;
                if (firstRow != null)
                {
                    rows.Add(firstRow);
                }
            }
            SelectedRows = rows;
        }

        /// <summary>
        /// Factory hooks for derived grids; CreateNewRow builds an unsaved row for Type in the
        /// given source.
        /// </summary>
        protected virtual EntityGridColumn CreateColumn(IColumnInfo columnInfo)
        {
            return new EntityGridColumn(this, columnInfo);
        }

        protected virtual EntityGridRow CreateRow(IEntity entity)
        {
            return new EntityGridRow(this, entity);
        }

        protected virtual EntityGridRow CreateNewRow(string source)
        {
            return new EntityGridRow(this, Type, source);
        }

        /// <summary>
        /// Override point for which entities are listed; the default takes all entities of TypeId
        /// from the data source.
        /// </summary>
        protected virtual IEnumerable<IEntity> GetSourceEntities()
        {
            return DataSource.GetEntitiesOfType(TypeId);
        }

        /// <summary>
        /// Adds an unsaved row and opens the edit form on it. With no source name and no
        /// DefaultSourceName nothing happens. Sorting is frozen before the row is added so it stays
        /// in place while edited, and the layout pass lets the grid create the row before it is
        /// selected.
        /// </summary>
        private void AddRow(string source = null)
        {
            if (string.IsNullOrEmpty(source))
            {
                source = DefaultSourceName;
            }
            if (string.IsNullOrEmpty(source))
            {
                return;
            }

            var row = CreateNewRow(source);
            row.Initialize();
            preventSorting = true;
            Rows.Add(row);
            UpdateLayout();
            EditRow(row);
        }

        /// <summary>
        /// Selects and focuses the row, lets the grid lay out, then opens the edit form;
        /// OnTableViewEditFormOpened records the grid's current item as the edited row, so the
        /// current item must be set first.
        /// </summary>
        private void EditRow(EntityGridRow row)
        {
            Grid.SelectedItem = row;
            Grid.CurrentItem = row;
            UpdateLayout();
            TableView.ShowEditForm();
        }

        /// <summary>
        /// Removes the rows from the grid and the data source as one UpdateSource action labelled
        /// with a single or plural message. Removals run in a TransactionScope completed only after
        /// the loop, so an exception leaves it uncompleted and its disposal rolls back work
        /// enlisted in the transaction.
        /// </summary>
        private void DeleteRows(IReadOnlyCollection<EntityGridRow> rows)
        {
            var confirmation = rows.Count == 1
                ? string.Format(Properties.Resources.UIAction_EntityDeleteSingle)
                : string.Format(Properties.Resources.UIAction_EntityDeleteMany, rows.Count);

            UpdateSource(confirmation, () =>
            {
                // The edit form is closed first so no form stays open on a row being removed.
                TableView.HideEditForm();
                using (var scope = new TransactionScope())
                {
                    foreach (var row in rows)
                    {
                        Rows.Remove(row);
                        DataSource.RemoveEntity(row.EntityId);
                    }
                    scope.Complete();
                }
            });
        }

        /// <summary>
        /// False when no data source is set; otherwise the data source decides.
        /// </summary>
        public bool HaveModifiedProperties()
        {
            if (DataSource is null)
            {
                return false;
            }
            else
            {
                return DataSource.HaveModifiedProperties();
            }
        }

        /// <summary>
        /// Commits data and, when both a settings data source and a settings id provider exist,
        /// first moves column settings of renamed properties to their new names. For each rename
        /// the declaring type and its derived types are visited, the HashSet dropping duplicates;
        /// where a type has the property, its section's entry under the old name moves to the new
        /// name and is saved. Example: renaming Len to Length on T with subtype U moves the Len
        /// entry in both sections.
        /// </summary>
        private void CommitChanges()
        {
            if (SettingsDataSource != null && SettingsIdProvider != null)
            {
                // This renaming of column settings should be a part of the renaming of properties, not here,
                // but since we are doing it all now it should be ok I think
                using (var scope = new SuppressUndoTransactionScope())
                {
                    foreach (var kv in DataSource.GetRenamedProperties())
                    {
                        // We also need to update descendent types
                        HashSet<ITypeMetadata> types = new HashSet<ITypeMetadata>
                            {
                                DataSource.GetTypeMetadata(kv.Key.TypeId)
                            };
                        types.UnionWith(DataSource.GetDerivedTypes(kv.Key.TypeId));

                        foreach (var type in types)
                        {
                            // Check that the type even has this property
                            if (type.DefaultProperties.Any(p => p.Id.Equals(kv.Key)))
                            {
                                SettingsSectionId settingsId = SettingsIdProvider.GetGridSettingsSectionId(SettingsKey, type.Id);
                                var settingsSection = SettingsDataSource.GetSection<GridSettings>(settingsId);
                                if (settingsSection != null)
                                {
                                    var columnSettings = settingsSection.Data.ColumnSettings.GetOrDefault(kv.Key.Name);
                                    if (columnSettings != null)
                                    {
                                        settingsSection.Data.ColumnSettings.Remove(kv.Key.Name);
                                        settingsSection.Data.ColumnSettings[kv.Value] = columnSettings;
                                        SettingsDataSource.UpdateSection(settingsSection);
                                    }
                                }
                            }
                        }
                    }

                    // Settings are committed inside the SuppressUndoTransactionScope, and the
                    // scope is completed only after that commit; CommitChangesToSources below runs
                    // whether or not this block ran.
                    SettingsDataSource.CommitChanges();

                    scope.Complete();
                }
            }
            DataSource.CommitChangesToSources();
        }

        /// <summary>
        /// Snapshot for undo and redo made of ids and a property name rather than row objects, so
        /// it still applies after rows are recreated.
        /// </summary>
        object IStateManager.GetState()
        {
            return new EntityGridState()
            {
                SelectedEntityIds = SelectedEntityIds,
                CurrentEntityId = CurrentEntityId,
                CurrentPropertyName = CurrentPropertyName,
            };
        }

        /// <summary>
        /// Any other state object is ignored. The id array is applied before the focused id and
        /// property name.
        /// </summary>
        void IStateManager.RestoreState(object state)
        {
            if (state is EntityGridState s)
            {
                SelectedEntityIds = s.SelectedEntityIds;
                CurrentEntityId = s.CurrentEntityId;
                CurrentPropertyName = s.CurrentPropertyName;
            }
        }

        /// <summary>
        /// Holds the focus and selection values recorded by the GridUpdateManager callbacks so they
        /// can be reapplied after the grid's data update ends.
        /// </summary>
        private class GridUpdateScope : NestedScope
        {
            public string CurrentPropertyName { get; set; }
            public Guid? CurrentEntityId { get; set; }
            public Guid[] SelectedEntityIds { get; set; }
        }

        private class EntityGridState
        {
            public Guid[] SelectedEntityIds { get; set; }
            public Guid? CurrentEntityId { get; set; }
            public string CurrentPropertyName { get; set; }
        }

        private void AddEntityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                AddRow(DefaultSourceName);
            });
        }

        /// <summary>
        /// Adding needs a default source and a known, non-abstract type; an unknown type counts as
        /// abstract.
        /// </summary>
        private void AddEntityCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                e.CanExecute = !string.IsNullOrEmpty(DefaultSourceName) && !(Type?.IsAbstract ?? true);
                e.Handled = true;
            });
        }

        private void EditEntityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                EditRow(CurrentRow);
            });
        }

        /// <summary>
        /// Editing needs a current row that allows it.
        /// </summary>
        private void EditEntityCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                e.CanExecute = CurrentRow?.CanEdit ?? false;
                e.Handled = true;
            });
        }

        /// <summary>
        /// The confirmation defaults to No and only Yes deletes; all selected rows are deleted
        /// together.
        /// </summary>
        private void DeleteEntityExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                var selectedRows = ((IList)SelectedRows).Cast<EntityGridRow>().ToList();
                string message = selectedRows.Count == 1
                    ? string.Format(Properties.Resources.Confirmation_DeleteSingleEntity)
                    : string.Format(Properties.Resources.Confirmation_DeleteManyEntities, selectedRows.Count);
                var result = UIService.DialogService.ShowConfirmation(message, DialogButtons.YesNo, DialogButton.No);
                if (result == DialogResult.Yes)
                {
                    DeleteRows(selectedRows);
                }
            });
        }

        /// <summary>
        /// Enabled only when at least one row is selected and every selected row allows deletion.
        /// </summary>
        private void DeleteEntityCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                e.CanExecute = SelectedRows != null && SelectedRows.Count > 0 && ((IList)SelectedRows).Cast<EntityGridRow>().All(r => r.CanDelete);
                e.Handled = true;
            });
        }

        /// <summary>
        /// BeforeCommit listeners run before anything is committed.
        /// </summary>
        private void CommitChangesExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                OnBeforeCommit();
                CommitChanges();
            });
        }

        /// <summary>
        /// Enabled while the data source reports unsaved changes; no data source disables it.
        /// </summary>
        private void CommitChangesCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                e.CanExecute = DataSource?.HasChanges ?? false;
                e.Handled = true;
            });
        }

        /// <summary>
        /// With data changes the user picks Yes to commit, No to close without committing, or
        /// Cancel to keep the window open. Without data changes no prompt is shown, but pending
        /// settings changes, such as column visibility, are still committed.
        /// </summary>
        private void OnWindowClosing(object sender, WindowClosingEventArgs e)
        {
            UIService.ExceptionBarrier(() =>
            {
                // Show prompt
                var result = (DataSource.HasChanges) ? UIService.DialogService.ShowConfirmation(Properties.Resources.Confirmation_SaveChangesOnWindowClosing, DialogButtons.YesNoCancel, DialogButton.Yes) : DialogResult.None;

                // If we still have property visibility changes, as is possible and intended, save them as well
                if ((DataSource.HasChanges && result == DialogResult.Yes) || (!DataSource.HasChanges && SettingsDataSource?.HasChanges == true))
                {
                    CommitChanges();
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    e.Handled = true;
                }
                else if (result == DialogResult.Retry)
                {
                    DataSource.RefreshSources();
                }
            });
        }
    }
}
