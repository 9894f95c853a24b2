/*
 * An ObservableCollection that can replace its whole contents, optionally sorted, while raising a
 * single Reset collection change instead of one per item. The suppressNotification flag gates
 * OnCollectionChanged during the bulk work and is cleared in a finally block. Property change
 * notifications for Count and the indexer are still raised per item, because only
 * OnCollectionChanged is overridden. Sorting reorders items in place through Move calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        private bool suppressNotification;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!suppressNotification)
            {
                base.OnCollectionChanged(e);
            }
        }

        /// <summary>
        /// A null list just empties the collection. If enumerating the list throws, the flag is
        /// still cleared, but no Reset is raised.
        /// </summary>
        public void ClearAndAddRange(IEnumerable<T> list)
        {
            try
            {
                suppressNotification = true;
                Clear();

                if (list != null)
                {
                    foreach (var item in list)
                    {
                        Add(item);
                    }
                }
            }
            finally
            {
                suppressNotification = false;
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void ClearAndAddRange<TKey>(IEnumerable<T> list, Func<T, TKey> keySelector, ListSortDirection direction)
        {
            try
            {
                suppressNotification = true;
                Clear();

                if (list != null)
                {
                    foreach (var item in list)
                    {
                        Add(item);
                    }
                }

                // Sorting happens while notifications are still suppressed, so its Move calls
                // raise no collection changes.
                this.Sort(keySelector, direction);
            }
            finally
            {
                suppressNotification = false;
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void ClearAndAddRange<TKey>(IEnumerable<T> list, Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            try
            {
                suppressNotification = true;
                Clear();

                if (list != null)
                {
                    foreach (var item in list)
                    {
                        Add(item);
                    }
                }

                // A null comparer leaves the items in list order. Calling Sort directly instead
                // passes null to OrderBy, which then uses the default comparer.
                if (comparer != null)
                {
                    Sort(keySelector, comparer);
                }
            }
            finally
            {
                suppressNotification = false;
            }

            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Called outside ClearAndAddRange, each Move raises its own notification. A direction
        /// value other than the two enum members does nothing.
        /// </summary>
        public void Sort<TKey>(Func<T, TKey> keySelector, ListSortDirection direction)
        {
            switch (direction)
            {
                case ListSortDirection.Ascending:
                    this.ApplySort(Items.OrderBy(keySelector));
                    break;
                case ListSortDirection.Descending:
                    this.ApplySort(Items.OrderByDescending(keySelector));
                    break;
            }
        }

        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            ApplySort(Items.OrderBy(keySelector, comparer));
        }

        /// <summary>
        /// The sorted order is materialised first because Move changes Items, which the lazy
        /// OrderBy reads. Items are placed in sorted order, so each move fixes one more leading
        /// slot. For example, [C, A, B] becomes [A, C, B] after moving A, then [A, B, C] after
        /// moving B, and C is already in place.
        /// </summary>
        private void ApplySort(IEnumerable<T> sortedItems)
        {
            var sortedItemsList = sortedItems.ToList();

            foreach (var item in sortedItemsList)
            {
                Move(IndexOf(item), sortedItemsList.IndexOf(item));
            }
        }
    }
}
