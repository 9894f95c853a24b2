/*
 * Implements the list view model with no rows and no columns. Its change events are declared but
 * never raised here.
 */
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls.Lists.Model
{
    public class EmptyListViewModel : IListViewModel
    {
         public event System.EventHandler<RowsAddedEventArgs> RowsAdded;
        public event System.EventHandler<RowsRemovedEventArgs> RowsRemoved;
        public event System.EventHandler<RowsModifiedEventArgs> RowsModified;
        public event System.EventHandler Reload;

        public IEnumerable<IListViewRow> Rows
        {
            // Yield break returns an empty sequence on every enumeration.
            get { yield break; }
        }

        public IEnumerable<IListViewColumn> Columns => Enumerable.Empty<IListViewColumn>();
    }
}
