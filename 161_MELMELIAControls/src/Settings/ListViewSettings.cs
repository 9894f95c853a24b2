using System;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Controls.Lists;
using MELMELIA.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Settings
{
    /// <summary>
    /// Details of a listview's current settings, mostly combined so that they can apply to any listview
    /// </summary>
    public class ListViewSettings
    {
        #region Private fields

        /// <summary>
        /// Used for a hidden column when no stored width is available, so a revealed column does
        /// not come back zero wide.
        /// </summary>
        private const int DefaultColumnWidth = 60;

        #endregion

        #region Public properties

        /// <summary>
        /// Maintains the column width of every column, for every type of listview
        /// </summary>
        [XmlArray]
        public int[] ColumnWidths { get; set; }

        /// <summary>
        /// Column indices of columns that are hidden from view in a listview
        /// </summary>
        [XmlElement]
        public SerializableList<int> HiddenColumns { get; set; }

        /// <summary>
        /// Current listview sorting order, which determines how all listviews will be sorted going forward
        /// </summary>
        [XmlElement("SortingInformation")]
        public ListViewSortOrder SortOrder { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new 'ListViewSettings' object
        /// </summary>
        public ListViewSettings()
        {
        }

        /// <summary>
        /// Instatiates a new 'ListViewSettings' object based on another listview settings object
        /// </summary>
        /// <param name="other"></param>
        public ListViewSettings(ListViewSettings other)
        {
            // This copies references, not contents, so the copy and the source share the same
            // width array, hidden list and sort order object. Remap on either one changes the
            // shared sort order in place.
            ColumnWidths = other.ColumnWidths;
            HiddenColumns = other.HiddenColumns;
            SortOrder = other.SortOrder;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Applies the settings contained in this listview settings to the given listview
        /// </summary>
        /// <param name="listView"></param>
        public void ApplyTo(Lists.MELMELIAListView listView)
        {
            // Widths are applied before hiding. Hiding records the stored width of each hidden
            // column and then sets that column's width to zero.
            ApplyColumnWidths(listView);
            ApplyHiddenColumns(listView);
            ApplyColumnSorting(listView);
        }

        /// <summary>
        /// Reads the current settings from the given listview, and returns them wrapped in a new
        /// listview settings object
        /// </summary>
        /// <param name="listView"></param>
        /// <returns></returns>
        public static ListViewSettings Read(Lists.MELMELIAListView listView)
        {
            // The array has one slot per column index. A slot left at zero means no width is
            // stored, and ApplyColumnWidths skips it.
            var settings = new ListViewSettings
            {
                ColumnWidths = new int[listView.Columns.Count],
                HiddenColumns = new SerializableList<int>(listView.HiddenColumns.ToIndexCollection()),
                SortOrder = listView.SortOrder
            };

            foreach (ColumnHeader column in listView.Columns)
            {
                int actualWidth = 0;

                // A zero width means the column is hidden, so its width from before it was hidden
                // is saved instead. That lets the column come back at that size after a reload.
                if (column.Width == 0)
                {
                    var hiddenColumn = listView.HiddenColumns[column.Index];
                    if (hiddenColumn != null)
                    {
                        actualWidth = hiddenColumn.Width;
                    }
                }
                else if (listView.UserResizedColumn(column.Index))
                {
                    // Only widths the user changed are stored. Columns at their default width keep
                    // zero, so later defaults still apply to them.
                    actualWidth = column.Width;
                }
                settings.ColumnWidths[column.Index] = actualWidth;
            }

            return settings;
        }

        public static ListViewSettings FromXElement(XElement settings)
        {
            // A null element gives null settings rather than throwing.
            return settings?.Deserialize<ListViewSettings>();
        }

        /// <summary>
        /// Remaps a set of indices to a different set of indices based on a caller provided mapping function.
        /// </summary>
        /// <param name="map">Function that can modify each index.  Return null to erase current information for this index.</param>
        public void Remap(Func<int, int?> map)
        {
            // Hidden columns that the map drops (returns null for) are removed from the list.
            if (HiddenColumns != null)
            {
                var hiddenColumns = new SerializableList<int>();
                foreach (int i in HiddenColumns)
                {
                    int? val = map(i);
                    if (val.HasValue)
                        hiddenColumns.Add(val.GetValueOrDefault());
                }

                HiddenColumns = hiddenColumns;
            }

            if (ColumnWidths != null)
            {
                var columnWidths = new List<int>();
                // Every stored width moves to its mapped index, and the array grows to fit the
                // largest one. Example: with widths [50,70] and a map of 0→3, 1→null, the result
                // is [0,0,0,50].
                for (int i = 0; i < ColumnWidths.Length; ++i)
                {
                    int? newIndex = map(i);

                    // Don't remap columns that were not in the model
                    if (newIndex.HasValue)
                    {
                        int modelIndex = newIndex.GetValueOrDefault();

                        // Pad out the array if it's not big enough.  But don't pad any more than this.
                        while (columnWidths.Count <= modelIndex)
                            columnWidths.Add(0);

                        columnWidths[modelIndex] = ColumnWidths[i];
                    }
                }

                ColumnWidths = columnWidths.ToArray();
            }

            if (SortOrder == null)
                return;

            // Remap the sort order (either column could disappear).
            SortOrder.Column1 = map(SortOrder.Column1) ?? -1;
            // A dropped sort column becomes -1. The code below then moves the secondary sort key
            // up into the primary slot.
            SortOrder.Column2 = map(SortOrder.Column2) ?? -1;

            // Move column 2 -> 1 if needed
            if (SortOrder.Column1 < 0)
            {
                SortOrder.Column1 = SortOrder.Column2;
                SortOrder.Ascending1 = SortOrder.Ascending2;
                SortOrder.Column2 = -1;
            }

            // If both unknown, set null order
            if (SortOrder.Column1 < 0)
                SortOrder = new ListViewSortOrder();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Applies the current column widths to the given listview, but only for those columns that
        /// have predefined information regarding their width.
        /// </summary>
        /// <param name="listView"></param>
        private void ApplyColumnWidths(Lists.MELMELIAListView listView)
        {
            foreach (ColumnHeader column in listView.Columns)
            {
                // A width of -1 or 0 leaves the list view's current width alone.
                int width = -1;
                if (ColumnWidths != null && column.Index < ColumnWidths.Length)
                {
                    width = ColumnWidths[column.Index];
                }

                if (width > 0)
                {
                    listView.SetColumnWidth(column.Index, width);
                }
            }
        }

        /// <summary>
        /// Applies the current set of hidden columns to the given list view, using predefined information
        /// on the last width of a column before it was hidden to display it correctly if it is later revealed.
        /// </summary>
        /// <param name="listView"></param>
        private void ApplyHiddenColumns(Lists.MELMELIAListView listView)
        {
            if (HiddenColumns == null)
            {
                // Null means no hidden-column data was stored, so the current hidden columns are
                // left as they are.
                return;
            }

            // Clear and completely rebuild the collection of hidden columns each time, since we want to 
            // wipe out any previous ones (ie. from the last load) first.
            listView.HiddenColumns.Clear();

            foreach (int i in HiddenColumns)
            {
                // Negative indices can come from stored data and are skipped.
                if (i < 0)
                {
                    continue;
                }
                // Indices that are past the end of the columns, or past the end of ColumnWidths,
                // throw ArgumentOutOfRangeException and are skipped.
                try
                {
                    var header = listView.Columns[i];
                    // If ColumnWidths is null, the default width is stored as the reveal width.
                    listView.HiddenColumns.Add(new HiddenColumn(i, ColumnWidths?[i] ?? DefaultColumnWidth));
                    header.Width = 0;
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }
        }

        /// <summary>
        /// Applies the current column sorting order to the given listview
        /// </summary>
        /// <param name="listView"></param>
        private void ApplyColumnSorting(Lists.MELMELIAListView listView)
        {
            if (SortOrder == null)
            {
                // With no stored sort order, the list view keeps its current sorting.
                return;
            }

            listView.SortOrder = SortOrder;
        }

        #endregion
    }
}
