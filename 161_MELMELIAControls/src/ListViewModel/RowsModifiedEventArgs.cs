/*
 * Carries the name and replacement pairs for modified rows. The sequence is kept as passed, and a
 * single pair is wrapped in an array.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Controls.ListViewModel
{
    public class RowsModifiedEventArgs : EventArgs
    {
        public IEnumerable<ModifiedListViewRow> Rows { get; }

        public RowsModifiedEventArgs(IEnumerable<ModifiedListViewRow> rows)
        {
            Rows = rows;
        }

        public RowsModifiedEventArgs(ModifiedListViewRow row) : this(new[] { row })
        {
        }
    }
}
