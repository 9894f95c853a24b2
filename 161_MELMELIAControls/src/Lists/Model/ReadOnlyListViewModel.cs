/*
 * Base for models whose rows never change. Add, remove and modify subscriptions are discarded, and
 * only Reload is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls.Lists.Model
{
    public abstract class ReadOnlyListViewModel : IListViewModel
    {
        public abstract IEnumerable<IListViewRow> Rows { get; }

        public event System.EventHandler<RowsAddedEventArgs> RowsAdded
        {
            // The accessors are empty, so subscribing and unsubscribing do nothing and these
            // events never fire.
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

        public virtual IEnumerable<IListViewColumn> Columns
        {
            get { return Enumerable.Empty<IListViewColumn>(); }
        }

        /// <summary>
        /// Derived models call this to signal that the whole row set should be read again.
        /// </summary>
        protected virtual void OnReload()
        {
            Reload?.Invoke(this, EventArgs.Empty);
        }
    }
}
