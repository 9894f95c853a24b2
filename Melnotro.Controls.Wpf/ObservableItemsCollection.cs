using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.Controls.Wpf
{
    public class ItemPropertyChangedEventArgs<T> : PropertyChangedEventArgs
    {
        public ItemPropertyChangedEventArgs(T item, string propertyName)
            : base(propertyName)
        {
            Item = item;
        }

        public T Item { get; }
    }

    /// <summary>
    /// An observable collection that also reports property changes of the items it holds.
    /// </summary>
    public class ObservableItemsCollection<T> : ObservableCollectionEx<T>
    {
        private readonly List<INotifyPropertyChanged> subscribed = new List<INotifyPropertyChanged>();

        public ObservableItemsCollection()
        {
        }

        public ObservableItemsCollection(IEnumerable<T> collection)
            : base(collection)
        {
            Resubscribe();
        }

        public event EventHandler<ItemPropertyChangedEventArgs<T>> ItemChanged;

        public bool IsNotEmpty => Count > 0;

        /// <summary>Makes room for that many items at once (before a large fill).</summary>
        public void SetCapacity(int capacity)
        {
            if (Items is List<T> list && list.Capacity < capacity)
                list.Capacity = capacity;
        }

        public void SortBy<TKey>(Func<T, TKey> keySelector)
        {
            var sorted = this.OrderBy(keySelector).ToList();
            if (!sorted.SequenceEqual(this))
                Reset(sorted);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            Resubscribe();
            base.OnCollectionChanged(e);
        }

        protected virtual void OnItemChanged(T item, string propertyName)
        {
            ItemChanged?.Invoke(this, new ItemPropertyChangedEventArgs<T>(item, propertyName));
        }

        private void Resubscribe()
        {
            foreach (var item in subscribed)
                item.PropertyChanged -= OnItemPropertyChanged;
            subscribed.Clear();
            foreach (var item in Items.OfType<INotifyPropertyChanged>())
            {
                item.PropertyChanged += OnItemPropertyChanged;
                subscribed.Add(item);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnItemChanged((T)sender, e.PropertyName);
        }
    }
}
