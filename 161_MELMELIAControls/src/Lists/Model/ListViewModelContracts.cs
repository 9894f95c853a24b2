using System;
using System.Collections.Generic;

namespace MELMELIA.Controls.Lists.Model
{
    /// <summary>Rows and columns shown by a model-driven list view, with change notifications.</summary>
    public interface IListViewModel
    {
        event EventHandler<RowsAddedEventArgs> RowsAdded;
        event EventHandler<RowsRemovedEventArgs> RowsRemoved;
        event EventHandler<RowsModifiedEventArgs> RowsModified;
        event EventHandler Reload;

        IEnumerable<IListViewRow> Rows { get; }
        IEnumerable<IListViewColumn> Columns { get; }
    }

    public interface IListViewColumn
    {
        string Name { get; }
        object Tag { get; }
    }

    /// <summary>One row: its cell texts and tool tips, the value it stands for and how it is shown.</summary>
    public interface IListViewRow
    {
        string Name { get; }

        IEnumerable<string> RowData { get; }

        IEnumerable<string> ToolTips { get; }

        object Tag { get; }

        string DataValue { get; set; }

        bool FlagItem { get; }

        bool DimItem { get; }

        /// <summary>Null means the row has no check box state.</summary>
        bool? Checked { get; set; }

        void SetToolTip(int index, string text);

        void SetAllToolTips(IEnumerable<string> allToolTips);
    }
}
