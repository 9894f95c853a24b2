/*
 * Carries the rows added to a list view model, either as a sequence or as a single row.
 */
using System.Collections.Generic;

namespace MELMELIA.Controls.Lists.Model
{
    public class RowsAddedEventArgs : System.EventArgs
    {
        public IEnumerable<IListViewRow> Rows { get; }

        public RowsAddedEventArgs(IEnumerable<IListViewRow> rows)
        {
            Rows = rows;
        }

        public RowsAddedEventArgs(IListViewRow row)
        {
            // A single row is wrapped in a one-element array.
            Rows = new[] {row};
        }
    }
}
