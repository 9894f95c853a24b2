using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

using MELMELIA.Collections;
using MELMELIA.Serialization;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Used to save user-interface-specific settings on a per-ListView basis.
    /// These settings include hidden columns, code width, and sort order.
    /// </summary>
    public class ListViewSettings
    {
        /// <summary>
        /// Remembered width for a hidden column when no widths were saved, so it can still be shown
        /// again with a usable size.
        /// </summary>
        private const int DefaultColumnWidth = 60;

        /// <summary>
        /// A list of widths for the columns within this list view. This is
        /// the sort of information that would normally be preserved within
        /// the Windows registry; however, we are taking it upon ourselves
        /// to serialise it into the user's settings file. Note that the
        /// width of 0 indicates that column is hidden. The indexes in this
        /// array correlate to the column indexes.
        /// </summary>
        [XmlArray]
        public int[] ColumnWidths { get; set; }

        /// <summary>
        /// Holds a list of columns that are explicitly hidden by the user
        /// usually by right-clicking the header and selecting the option from
        /// the menu that appears.
        /// </summary>
        [XmlElement]
        public SerializableList<int> HiddenColumns { get; set; }

        /// <summary>
        /// Holds the name of the column by which the current listview is sorted.
        /// </summary>
        [XmlElement("SortingInformation")]
        public ListViewSortOrder SortOrder { get; set; }

        /// <summary>
        /// Parameterless constructor required for serialisation.
        /// </summary>
        public ListViewSettings() { }

        /// <summary>
        /// Copy constructor; performs a "shallow copy" operation on other.
        /// </summary>
        public ListViewSettings(ListViewSettings other) {
            // The array, list and sort order are shared with other. Remap replaces the first two
            // but changes SortOrder in place, so a copy sees those sort changes too.
            ColumnWidths = other.ColumnWidths;
            HiddenColumns = other.HiddenColumns;
            SortOrder = other.SortOrder;
        }

        /// <summary>
        /// Applies the configuration against the specified <see cref="MELMELIAListView"/>.
        /// </summary>
        /// <param name="listView">The <see cref="MELMELIAListView"/> to apply the settings to.</param>
        public void ApplyTo(MELMELIAListView listView)
        {
            // Widths must be applied before hiding. A hidden column's saved width is positive and
            // would otherwise reopen a column that ApplyHiddenColumns had already set to zero.
            ApplyColumnWidths(listView);
            ApplyHiddenColumns(listView);
            ApplyColumnSorting(listView);
        }

        /// <summary>
        /// Creates a <see cref="ListViewSettings"/> object based on the specified listView.
        /// </summary>
        /// <param name="listView">The <see cref="MELMELIAListView"/> to extract the settings from.</param>
        /// <returns>A <see cref="ListViewSettings"/> object.</returns>
        public static ListViewSettings Read(MELMELIAListView listView)
        {
            ListViewSettings result = new ListViewSettings
            {
                ColumnWidths = new int[listView.Columns.Count],
                HiddenColumns = new SerializableList<int>(listView.HiddenColumns.ToIndexCollection()),
                SortOrder = listView.SortOrder
            };

            foreach (System.Windows.Forms.ColumnHeader column in listView.Columns)
            {
                // Zero means no saved width. ApplyColumnWidths skips values that are not positive,
                // so columns the user never resized keep the list view's own width.
                int width = 0; // if not position: 0 will be stored.

                // A zero width may mean the column is hidden, so its width from before hiding is
                // stored instead. A zero-width column that is not in HiddenColumns stays 0.
                if (column.Width == 0) // could be hidden column, so look it up
                {
                    HiddenColumn hiddenColumn = listView.HiddenColumns[column.Index];
                    if (hiddenColumn != null) width = hiddenColumn.Width;
                }
                else if (listView.UserResizedColumn(column.Index))
                {
                    width = column.Width;
                }

                result.ColumnWidths[column.Index] = width;
            }

            return result;
        }

        /// <summary>
        /// Extracts the <see cref="ListViewSettings"/> from the given <see cref="XElement"/>.
        /// </summary>
        /// <param name="settings">The <see cref="XElement"/> to extract settings from.</param>
        /// <returns>A <see cref="ListViewSettings"/> object if successful, otherwise null.</returns>
        public static ListViewSettings FromXElement(XElement settings)
        {
            if (settings == null) return null;
            // A missing element gives null rather than default settings.
            return settings.Deserialize<ListViewSettings>();
        }

        /// <summary>
        /// Re-maps columns, sort order and hidden columns using the provided map. Used when a listview is re-generated primarily to retain hidden columns and
        /// column widths.
        /// </summary>
        /// <param name="map">Maps an old column index to a new one. Returning null will ignore the column.</param>
        public void Remap(Func<int, int?> map)
        {
            // HiddenColumns, ColumnWidths or SortOrder that was not stored (null) stays null. Hidden
            // columns that the map drops are removed.
            if (HiddenColumns != null)
            {
                var newHiddenColumns = new SerializableList<int>();
                foreach (var oldIndex in HiddenColumns)
                {
                    var newIndex = map(oldIndex);
                    if (newIndex != null) newHiddenColumns.Add((int) newIndex);
                }
                HiddenColumns = newHiddenColumns;
            }

            if (ColumnWidths != null)
            {
                var newColumnWidths = new List<int>();
                // Positions that no old column maps to are padded with 0, meaning no saved width.
                // For example, widths [80] with map 0→2 give [0, 0, 80].
                for (int oldIndex = 0; oldIndex < ColumnWidths.Length; ++ oldIndex)
                {
                    var newIndex = map(oldIndex);
                    if(newIndex != null)
                    {
                        int nnewIndex = (int)newIndex;
                        while (newColumnWidths.Count <= nnewIndex) newColumnWidths.Add(0);
                        newColumnWidths[nnewIndex] = ColumnWidths[oldIndex];
                    }
                }
                ColumnWidths = newColumnWidths.ToArray();
            }
            if (SortOrder == null) return;

            // Sort columns the map drops become -1. If the primary is lost, the secondary is
            // promoted; if both are lost, the sort order resets to a new default.
            SortOrder.Column1 = map(SortOrder.Column1) ?? -1;
            SortOrder.Column2 = map(SortOrder.Column2) ?? -1;
            if (SortOrder.Column1 < 0)
            {
                // Shift sort order down a level
                SortOrder.Column1 = SortOrder.Column2;
                SortOrder.Ascending1 = SortOrder.Ascending2;
                SortOrder.Column2 = -1;
            }
            if (SortOrder.Column1 < 0)
            {
                SortOrder = new ListViewSortOrder();
            }
        }

        private void ApplyColumnWidths(MELMELIAListView listView)
        {
            foreach (System.Windows.Forms.ColumnHeader column in listView.Columns)
            {
                int width = -1;
                // A column with no saved entry, or with an entry of 0, keeps its current width.
                if (ColumnWidths != null && column.Index < ColumnWidths.Length)
                {
                    width = ColumnWidths[column.Index];
                }
                if (width > 0) listView.SetColumnWidth(column.Index, width);
            }
        }

        private void ApplyHiddenColumns(MELMELIAListView listView)
        {
            if (HiddenColumns == null) return;

            // The saved list replaces any hidden columns the list view already had.
            listView.HiddenColumns.Clear();
            foreach (int index in HiddenColumns)
            {
                if (index >= 0)
                {
                    try
                    {
                        // An index past the last column throws ArgumentOutOfRangeException here,
                        // before anything is added, so that entry is skipped as a whole.
                        System.Windows.Forms.ColumnHeader hiddenColumn = listView.Columns[index];
                        listView.HiddenColumns.Add(new HiddenColumn(index, ColumnWidths?[index] ?? DefaultColumnWidth));

                        // Set this column as hidden by setting the width to zero.
                        // Note that this column instance gets thrown away when sorting occurs,
                        // ...but the hidden columns object remains
                        hiddenColumn.Width = 0;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // We got an out-of-range exception which means the specified column doesn't exist; could happen if the user edits their settings file by hand.
                    }
                }
            }
        }

        private void ApplyColumnSorting(MELMELIAListView listView)
        {
            if (SortOrder == null) return;
            listView.SortOrder = SortOrder;
        }
    }
}
