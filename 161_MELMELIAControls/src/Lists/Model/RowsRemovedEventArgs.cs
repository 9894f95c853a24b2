/*
 * Carries the names of the rows removed from a list view model.
 */
using System.Collections.Generic;

namespace MELMELIA.Controls.Lists.Model
{
    public class RowsRemovedEventArgs : System.EventArgs
    {
        public IEnumerable<string> RowNames { get; }

        public RowsRemovedEventArgs(IEnumerable<string> rowNames) => RowNames = rowNames;
    }
}
