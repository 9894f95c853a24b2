/*
 * Keeps two observable collections in step: when either changes, the other is rebuilt from it
 * through the matching conversion function. The rebuild is queued on a
 * CurrentContextActionScheduler, so it runs later on the current synchronization context rather
 * than inside the change event.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Melnotro.Controls.Wpf;

namespace FPGA.PinMapper.Infrastructure
{
    public class ListsBulkSynchronizer<TItem1, TItem2>
    {
        private readonly CurrentContextActionScheduler scheduler;
        private readonly ObservableCollectionEx<TItem1> collection1;
        private readonly ObservableCollectionEx<TItem2> collection2;

        private readonly Func<IEnumerable<TItem2>, IEnumerable<TItem1>> getItems1;
        private readonly Func<IEnumerable<TItem1>, IEnumerable<TItem2>> getItems2;

        

        public ListsBulkSynchronizer(ObservableCollectionEx<TItem1> collection1, ObservableCollectionEx<TItem2> collection2, Func<IEnumerable<TItem2>, IEnumerable<TItem1>> getItems1, Func<IEnumerable<TItem1>, IEnumerable<TItem2>> getItems2)
        {
            scheduler = new CurrentContextActionScheduler();
            this.collection1 = collection1;
            this.collection2 = collection2;
            this.getItems1 = getItems1;
            this.getItems2 = getItems2;

            collection1.CollectionChanged += OnCollectionChanged1;
            collection2.CollectionChanged += OnCollectionChanged2;
        }
        private bool isSyncing;

        /// <summary>
        /// Sync skips the action if one is already running, so a replace that raises change events
        /// can't start the reverse replace.
        /// </summary>
        private void Sync(Action action)
        {
            if (isSyncing) return;
            isSyncing = true;
            try
            {
                action();
            }
            finally
            {
                isSyncing = false;
            }
        }

        private void OnCollectionChanged1(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While a rebuild is queued or running, the queue is not empty, so further changes in
            // either collection are ignored; a burst of ten edits yields one rebuild, taken from
            // the collection's state when it runs.
            if (!scheduler.IsEmpty) return;

            scheduler.Schedule(() => Sync(() => collection2.ReplaceAllSuppressChangeEvents(getItems2(collection1))));
        }

        private void OnCollectionChanged2(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!scheduler.IsEmpty) return;

            scheduler.Schedule(() => Sync(() => collection1.ReplaceAllSuppressChangeEvents(getItems1(collection2))));
        }
    }
}
