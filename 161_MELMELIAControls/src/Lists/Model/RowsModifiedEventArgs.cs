/*
 * Carries the modified rows, each pairing a name with its replacement row, either as a sequence or
 * singly.
 */
using System.Collections.Generic;

namespace MELMELIA.Controls.Lists.Model
{
    public class RowsModifiedEventArgs : System.EventArgs
    {
        public IEnumerable<ModifiedListViewRow> Rows { get; }

        public RowsModifiedEventArgs(IEnumerable<ModifiedListViewRow> rows)
        {
            Rows = rows;
        }

        public RowsModifiedEventArgs(ModifiedListViewRow row)
        {
            Rows = new[] {row};
        }
    }
}
