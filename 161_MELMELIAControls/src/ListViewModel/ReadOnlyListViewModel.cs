/*
 * Base list model whose rows come from a subclass and whose only working event is Reload.
 * Subscriptions to RowsAdded, RowsRemoved and RowsModified are silently discarded, so a subclass
 * signals changes by calling OnReload.
 */
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls.ListViewModel
{
    public abstract class ReadOnlyListViewModel : IListViewModel
    {
        public abstract IEnumerable<IListViewRow> Rows { get; }

        public event System.EventHandler<RowsAddedEventArgs> RowsAdded
        {
            // The empty accessors drop the handler; it is never stored or called.
            add { }
            remove { }
        }

        public event System.EventHandler<RowsRemovedEventArgs> RowsRemoved
        {
            add { }
            remove { }
        }

        public event System.EventHandler<RowsModifiedEventArgs> RowsModified
        {
            add { }
            remove { }
        }

        public event System.EventHandler Reload;

        public IEnumerable<IListViewColumn> Columns => Enumerable.Empty<IListViewColumn>();

        protected virtual void OnReload()
        {
            Reload?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
