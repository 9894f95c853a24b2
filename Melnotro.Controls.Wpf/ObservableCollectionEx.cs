using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// An observable collection that can change many items with one Reset notification.
    /// </summary>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        private int updateCount;
        private bool changedWhileUpdating;

        public ObservableCollectionEx()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> collection)
            : base(collection ?? Enumerable.Empty<T>())
        {
        }

        public bool IsUpdating => updateCount > 0;

        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount == 0)
                return;
            if (--updateCount == 0 && changedWhileUpdating)
            {
                changedWhileUpdating = false;
                RaiseReset();
            }
        }

        /// <summary>Holds change notifications back until the returned object is disposed; then one Reset follows.</summary>
        public IDisposable DeclareSuppressChangeEventsBlock()
        {
            BeginUpdate();
            return new TryFinally(null, EndUpdate);
        }

        /// <summary>Adds the items one by one; each raises its own notification.</summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items?.ToList() ?? new List<T>())
                Add(item);
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            var list = items?.ToList() ?? new List<T>();
            if (list.Count == 0)
                return;
            CheckReentrancy();
            foreach (var item in list)
                Items.Remove(item);
            RaiseReset();
        }

        public int RemoveAll(Func<T, bool> predicate)
        {
            var removed = this.Where(predicate).ToList();
            RemoveRange(removed);
            return removed.Count;
        }

        /// <summary>Replaces the whole content with the given items.</summary>
        public void Reset(IEnumerable<T> items)
        {
            var list = items?.ToList() ?? new List<T>();
            CheckReentrancy();
            Items.Clear();
            foreach (var item in list)
                Items.Add(item);
            RaiseReset();
        }

        public void ReplaceAll(IEnumerable<T> items) => Reset(items);

        /// <summary>Adds the items with one Reset notification.</summary>
        public void AddRangeSuppressChangeEvents(IEnumerable<T> items)
        {
            var list = items?.ToList() ?? new List<T>();
            if (list.Count == 0)
                return;
            CheckReentrancy();
            foreach (var item in list)
                Items.Add(item);
            RaiseReset();
        }

        /// <summary>Replaces the content with one Reset notification.</summary>
        public void ReplaceAllSuppressChangeEvents(IEnumerable<T> items) => Reset(items);

        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            Reset(this.OrderBy(keySelector, comparer ?? Comparer<TKey>.Default).ToList());
        }

        public void Sort(Comparison<T> comparison)
        {
            var list = this.ToList();
            list.Sort(comparison);
            Reset(list);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsUpdating)
            {
                changedWhileUpdating = true;
                return;
            }
            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (IsUpdating)
            {
                changedWhileUpdating = true;
                return;
            }
            base.OnPropertyChanged(e);
        }

        private void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
