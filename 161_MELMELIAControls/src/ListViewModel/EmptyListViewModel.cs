/*
 * List model with no rows and no columns. Its events accept subscribers, but nothing here raises
 * them, so a bound view stays empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls.ListViewModel
{
    public class EmptyListViewModel : IListViewModel
    {
        public IEnumerable<IListViewRow> Rows
        {
            get { yield break; }
        }

        public IEnumerable<IListViewColumn> Columns => Enumerable.Empty<IListViewColumn>();

        public event System.EventHandler<RowsAddedEventArgs> RowsAdded;

        public event System.EventHandler<RowsRemovedEventArgs> RowsRemoved;

        public event System.EventHandler<RowsModifiedEventArgs> RowsModified;

        public event System.EventHandler Reload;
    }
}
