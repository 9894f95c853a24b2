using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melnotro.Infrastructure.Collections
{
    /// <summary>
    /// An observable list that can also add items in bulk.
    /// </summary>
    [Serializable]
    public class ObservableList<T> : ObservableCollection<T>, IRestorableCollection
    {
        public ObservableList()
        {
        }

        public ObservableList(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void AddRange(IEnumerable<T> collection)
        {
            foreach (var item in collection.ToList())
                Add(item);
        }

        public void RemoveRange(IEnumerable<T> collection)
        {
            foreach (var item in collection.ToList())
                Remove(item);
        }

        [field: NonSerialized]
        private event EventHandler changing;

        event EventHandler IRestorableCollection.Changing
        {
            add => changing += value;
            remove => changing -= value;
        }

        protected override void InsertItem(int index, T item)
        {
            changing?.Invoke(this, EventArgs.Empty);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            changing?.Invoke(this, EventArgs.Empty);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            changing?.Invoke(this, EventArgs.Empty);
            base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            changing?.Invoke(this, EventArgs.Empty);
            base.MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            if (Count > 0)
                changing?.Invoke(this, EventArgs.Empty);
            base.ClearItems();
        }

        IList<object> IRestorableCollection.TakeSnapshot() => this.Cast<object>().ToList();

        void IRestorableCollection.RestoreSnapshot(IList<object> items)
        {
            Clear();
            foreach (var item in items)
                Add((T)item);
        }
    }
}
