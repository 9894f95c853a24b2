/*
 * Code-behind for the pin mapper dialog. It binds the view model and, whenever the view model
 * reports new ExternalPinData, rebuilds the columns of the external band while paused inside a
 * data-update block. Those columns are unbound: their values come from
 * OnPinListCustomUnboundColumnData, which strips a field-name prefix to find the source field in
 * each row's external record. Sorting on every column goes through a custom handler. When the view
 * model asks to keep sorting, the current sort state is captured by field name before the rebuild
 * and restored after it.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.UI.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.XtraGrid;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using FPGA.PinMapper.ViewModel.Comparers;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.WpfView
{
    public partial class PinMapperDialog
    {
        /// <summary>
        /// Marks columns generated from external data. For example, field "Bank" gets column field
        /// name "ExternalPinData_Bank", and the prefix is stripped again when cell data is
        /// requested.
        /// </summary>
        private const string ExternalPinDataFieldPrefix = "ExternalPinData_";

        private readonly IComparer comparer = new AlphaNumericComparator();

        /// <summary>
        /// A rebuild is scheduled only while this scheduler reports IsEmpty. A burst of
        /// ExternalPinData notifications therefore queues a single rebuild.
        /// </summary>
        private readonly CurrentContextActionScheduler recreateExternalPinDataColumnsScheduler =
            new CurrentContextActionScheduler();

        /// <summary>
        /// This is read by RecreateExternalPinDataColumns and set only when a rebuild is scheduled.
        /// It stays false for the constructor's first build, so that build applies the default
        /// sort.
        /// </summary>
        private bool keepFieldsSorting;
        private ControlTemplate colorMarkedDataTemplate;

        public PinMapperDialog(PinMapperViewModel viewModel)
        {
            InitializeComponent();

            this.DataContext = viewModel;
            viewModel.PropertyChanged += this.OnViewModelPropertyChanged;

            // Builds the external band once for whatever data the view model already holds. Later
            // rebuilds come only from property-change notifications.
            this.RecreateExternalPinDataColumns();
        }

        private PinMapperViewModel ViewModel
            { get { return (PinMapperViewModel) this.DataContext; } }


        private static string GetExternalPinDataColumnFieldName(string fieldName)
        {
            return ExternalPinDataFieldPrefix + fieldName;
        }

        /// <summary>
        /// Returns null for empty names and for columns without the prefix, such as the fixed pin,
        /// net and sync columns. The unbound-data handler then leaves those cells alone.
        /// </summary>
        private static string GetExternalPinDataFieldName(string columnFieldName)
        {
            if (string.IsNullOrEmpty(columnFieldName) || !columnFieldName.StartsWith(ExternalPinDataFieldPrefix))
            {
                return null;
            }

            return columnFieldName.Substring(ExternalPinDataFieldPrefix.Length);
        }


        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property changes other than ExternalPinData do not affect the columns and are
            // ignored.
            if (e.PropertyName == nameof(this.ViewModel.ExternalPinData))
            {
                if (this.recreateExternalPinDataColumnsScheduler.IsEmpty)
                {
                    keepFieldsSorting = ViewModel?.KeepFieldsSorting ?? false;
                    this.recreateExternalPinDataColumnsScheduler.Schedule(this.RecreateExternalPinDataColumns);
                }

                return;
            }
        }

        /// <summary>
        /// Pin captions and sync status have their own comparers, which receive the sort direction.
        /// Every other column, including the generated external columns whose SortMode is Custom,
        /// uses the alphanumeric comparer.
        /// </summary>
        private void OnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column == this.Column_PinCaption)
            {
                e.Result = PinComparer.CompareCaptions((string) e.Value1, (string) e.Value2,
                    e.SortOrder == ColumnSortOrder.Ascending);
                e.Handled = true;
            }
            else if (e.Column == this.Column_Sync)
            {
                // The casts assume every sync cell value is a PinRecordStatusDetails, and any
                // other value throws here.
                e.Result = PinRecordStatusComparer.Compare(((PinRecordStatusDetails) e.Value1).Status,
                    ((PinRecordStatusDetails) e.Value2).Status, e.SortOrder == ColumnSortOrder.Ascending);
                e.Handled = true;
            }
            else
            {
                e.Result = this.comparer.Compare(e.Value1, e.Value2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The template is looked up once in the resources and then cached. A missing resource
        /// makes FindResource throw.
        /// </summary>
        private ControlTemplate ColorMarkedDataTemplate
        {
            get
            {
                if (colorMarkedDataTemplate == null)
                {
                    colorMarkedDataTemplate = (ControlTemplate) this.FindResource("ColorMarkedDataTemplate");
                }

                return colorMarkedDataTemplate;
            }
        }


        private void RecreateExternalPinDataColumns()
        {
            // Grid updates are suspended while columns change, and the finally block ensures
            // EndDataUpdate runs even if the rebuild throws.
            PinTable.BeginDataUpdate();

            try
            {
                (string fieldName, int sortIndex, ColumnSortOrder sortOrder)[] savedSorting = keepFieldsSorting ? 
                    PinTable.Bands.SelectMany(band => band.Columns).Where(column => column.SortIndex >= 0)
                        .OrderBy(column => column.SortIndex)
                        .Select(column => (column.FieldName, column.SortIndex, column.SortOrder)).ToArray() : null;

                this.Band_External.Columns.Clear();

                PinTable externalPinData = this.ViewModel?.ExternalPinData;
                if (externalPinData == null)
                {
                    // With no external data, a single empty placeholder column keeps the band from
                    // being empty.
                    this.Band_External.Columns.Add(new GridColumn());
                }
                else
                {
                    // The field of Pin kind is the one drawn with the colour-marked template.
                    // Every other field is plain text.
                    PinTableField colorMarkedField = externalPinData.GetField(TPinReportFileFieldKind.Pin);
                    foreach (PinTableField field in externalPinData.Fields)
                    {
                        GridColumn column = new GridColumn
                        {
                            Header = field.FieldName,
                            ReadOnly = true,
                            UnboundType = UnboundColumnType.String,
                            FieldName = GetExternalPinDataColumnFieldName(field.FieldName),
                            SortMode = ColumnSortMode.Custom,
                        };

                        if (field == colorMarkedField)
                        {
                            column.DisplayTemplate = this.ColorMarkedDataTemplate;
                            column.EditTemplate = this.ColorMarkedDataTemplate;
                        }

                        this.Band_External.Columns.Add(column);
                    }
                }

                this.Column_PinCaption.AllowSorting = DevExpress.Utils.DefaultBoolean.True;
                this.Column_NetName.AllowSorting = DevExpress.Utils.DefaultBoolean.True;
                this.Column_Sync.AllowSorting = DevExpress.Utils.DefaultBoolean.True;

                // Restoring by field name lets columns for the same external field pick up their
                // earlier sort after being recreated.
                if (savedSorting != null)
                {
                    this.SortPinTable(savedSorting);
                }
                else
                {
                    this.SortPinTableByDefault();
                }
            }
            finally
            {
                PinTable.EndDataUpdate();
            }
        }

        public void OnPinListCustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
        {
            // Only reads are handled, because all generated columns are read-only.
            if (e.IsGetData)
            {
                string fieldName = GetExternalPinDataFieldName(e.Column.FieldName);
                if (string.IsNullOrEmpty(fieldName))
                {
                    return;
                }

                // Rows are looked up by list-source index in ItemsSource, which must be a
                // Collection<PinRecordViewModel>.
                PinRecordViewModel row = ((Collection<PinRecordViewModel>) e.Source.ItemsSource)[e.ListSourceRowIndex];
                PinTableRecord record = row.ExternalData;
                if (record == null)
                {
                    e.Value = null;
                    return;
                }

                // The column's field name is resolved to a field of this record, and its
                // FieldIndex is used to read the cell text.
                PinTableField field = record.GetField(fieldName);
                string text = record[field.FieldIndex];

                PinTableField colorMarkedField = record.GetField(TPinReportFileFieldKind.Pin);
                // The Pin field cell carries the row's bank colour, or transparent when the row
                // has none. ColorMarkedDataTemplate can then draw the mark.
                if (field == colorMarkedField)
                {
                    e.Value = new ColorMarkedValue(text,
                        new System.Windows.Media.SolidColorBrush(row.BankColor ?? System.Windows.Media.Colors.Transparent));
                }
                else
                {
                    e.Value = text;
                }
            }
        }


        /// <summary>
        /// Sorts by sync status first, then pin caption. Sort order is not set here, so each column
        /// keeps its current SortOrder.
        /// </summary>
        private void SortPinTableByDefault()
        {
            this.Column_Sync.SortIndex = 0;
            this.Column_PinCaption.SortIndex = 1;
        }

        private void SortPinTable((string fieldName, int sortIndex, ColumnSortOrder sortOrder)[] savedSorting)
        {
            // Searches all bands for the first column with exactly this field name. A saved field
            // whose column no longer exists gives null and is skipped.
            GridColumn findColumn(string fieldName)
            {
                return this.PinTable.Bands.SelectMany(f => f.Columns).FirstOrDefault(i => string.Equals(i.FieldName, fieldName));
            }

            foreach (var savedSortItem in savedSorting)
            {
                GridColumn column = findColumn(savedSortItem.fieldName);
                if (column != null)
                {
                    column.SortIndex = savedSortItem.sortIndex;
                    column.SortOrder = savedSortItem.sortOrder;
                }
            }
        }
    }
}
