/*
 * Extends ObservableCollection with bulk add, remove and replace operations that raise one Reset
 * notification per call instead of one per item. Each bulk method edits the underlying Items list
 * directly, then raises Count and indexer property changes followed by a single Reset, so bound
 * views reload the whole list once.
 */
namespace Melnotro.Designer.SystemDesign.UI.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        /// <summary>
        /// Appends all items in order. A null argument throws before anything changes, and an empty
        /// sequence still raises Reset.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            foreach (var i in collection)
            {
                // Items is written directly; change notifications are raised once below.
                this.Items.Add(i);
            }

            // The notifications come after the loop, so listeners see the finished list and never
            // an intermediate state.
            this.OnCountAndIndexerChanged();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Removes each given item once. Items that are not present are skipped, and Reset is
        /// raised even if nothing was removed.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            foreach (var i in collection)
            {
                // List Remove deletes only the first equal occurrence. Listing a value twice
                // removes two copies.
                this.Items.Remove(i);
            }

            this.OnCountAndIndexerChanged();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Leaves the collection holding exactly this one item.
        /// </summary>
        public void Replace(T item)
        {
            this.ReplaceRange(new [] { item });
        }

        /// <summary>
        /// Swaps the entire contents for the given sequence. A null argument throws before the
        /// existing items are cleared.
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            // Clearing happens without its own notification; only the single Reset below reports
            // the change.
            this.Items.Clear();

            foreach (var i in collection)
            {
                this.Items.Add(i);
            }

            this.OnCountAndIndexerChanged();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// "Item[]" is the property name that bindings use for the indexer, so indexed bindings
        /// refresh as well.
        /// </summary>
        private void OnCountAndIndexerChanged()
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        }
    }
}
