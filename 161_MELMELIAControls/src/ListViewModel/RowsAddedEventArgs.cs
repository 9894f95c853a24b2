/*
 * Carries the rows added to a list model; the single-row constructor wraps the row in a
 * one-element array.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Controls.ListViewModel
{
    public class RowsAddedEventArgs : EventArgs
    {
        public IEnumerable<IListViewRow> Rows { get; }

        public RowsAddedEventArgs(IEnumerable<IListViewRow> rows)
        {
            Rows = rows;
        }

        public RowsAddedEventArgs(IListViewRow row) : this(new[] { row })
        {
        }
    }
}
