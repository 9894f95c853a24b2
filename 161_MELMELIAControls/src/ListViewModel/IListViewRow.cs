using System.Collections.Generic;

namespace MELMELIA.Controls.ListViewModel
{
    /// <summary>
    /// RowData holds one string per cell. ToolTips is expected to line up with it by index.
    /// </summary>
    public interface IListViewRow
    {
        /// <summary>
        /// Gets an unique identifier for the row.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets an enumeration of strings representing the value of each cell in the row.
        /// </summary>
        IEnumerable<string> RowData { get; }

        /// <summary>
        /// Gets an enumeration of strings representing the tooltip for each cell in the row.
        /// </summary>
        IEnumerable<string> ToolTips { get; }

        /// <summary>
        /// Gets a reference to data associated with this IListViewRow.
        /// </summary>
        object Tag { get; }

        /// <summary>
        /// Gets or sets a reference to data associated with this IListViewRow.
        /// This is not used as part of checking for changes in membership in list or modification to an existing row.
        /// </summary>
        string DataValue { get; set; }

        /// <summary>
        /// Read-only here; ListViewRow exposes setters.
        /// </summary>
        bool FlagItem { get; }
        bool DimItem { get; }

        /// <summary>
        /// Gets or set the check state of the item.
        /// This is not used as part of checking for changes in membership in list or modification to an existing row.
        /// </summary>
        bool? Checked { get; set; }


        /// <summary>
        /// Sets the tool tip for a specific cell.
        /// </summary>
        /// <param name="index">The zero based index of the cell</param>
        /// <param name="text">The text of the tool tip</param>
        void SetToolTip(int index, string text);

        /// <summary>
        /// Sets the tool tips for the entire row.  This will override all of the tool tips for the entire row.
        /// </summary>
        /// <param name="allToolTips">A sequence of strings, one for each cell in the row</param>
        void SetAllToolTips(IEnumerable<string> allToolTips);
    }
}
