using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.Infrastructure.Collections
{
    /// <summary>
    /// A read-only collection of items, each found by a key taken from the item.
    /// </summary>
    public interface IReadOnlyHashedCollection<TKey, TValue> : IReadOnlyCollection<TValue>
    {
        IReadOnlyDictionary<TKey, TValue> Dictionary { get; }
        IEnumerable<TKey> Keys { get; }
        /// <summary>Gets the item of the key; throws <see cref="KeyNotFoundException"/> when there is none.</summary>
        TValue this[TKey key] { get; }
        bool ContainsKey(TKey key);
        bool TryGetByKey(TKey key, out TValue value);
        /// <summary>Gets the item of the key; throws <see cref="KeyNotFoundException"/> when there is none.</summary>
        TValue GetByKey(TKey key);
        /// <summary>The position of the item of the key, or -1.</summary>
        int IndexByKey(TKey key);
    }

    /// <summary>
    /// A read-only ordered list of items, each found by a key taken from the item.
    /// </summary>
    public interface IReadOnlyHashedList<TKey, TValue> : IReadOnlyHashedCollection<TKey, TValue>, IReadOnlyList<TValue>
    {
        int IndexOf(TValue item);
    }

    /// <summary>
    /// Lets change trackers take and restore the contents of a collection.
    /// </summary>
    internal interface IRestorableCollection
    {
        /// <summary>Raised before each change of the contents.</summary>
        event EventHandler Changing;
        IList<object> TakeSnapshot();
        void RestoreSnapshot(IList<object> items);
    }

    /// <summary>
    /// An ordered collection of items kept with a dictionary by a key taken from each item.
    /// Keys are unique: adding an item with a key already present throws.
    /// </summary>
    [Serializable]
    public class HashedCollection<TKey, TValue> : IReadOnlyHashedCollection<TKey, TValue>, ICollection<TValue>, IList, IRestorableCollection
    {
        private readonly Dictionary<TKey, TValue> dictionary;
        private readonly List<TValue> items = new List<TValue>();

        public HashedCollection(Func<TValue, TKey> keySelector)
            : this(keySelector, null, null)
        {
        }

        public HashedCollection(Func<TValue, TKey> keySelector, IEqualityComparer<TKey> comparer)
            : this(keySelector, null, comparer)
        {
        }

        public HashedCollection(Func<TValue, TKey> keySelector, IEnumerable<TValue> collection, IEqualityComparer<TKey> comparer = null)
        {
            KeySelector = keySelector ?? throw new ArgumentNullException(nameof(keySelector));
            dictionary = new Dictionary<TKey, TValue>(comparer ?? EqualityComparer<TKey>.Default);
            if (collection != null)
            {
                foreach (var item in collection)
                    AddItem(item);
            }
        }

        public Func<TValue, TKey> KeySelector { get; }

        protected List<TValue> Items => items;

        public IReadOnlyDictionary<TKey, TValue> Dictionary => dictionary;
        public IEnumerable<TKey> Keys => items.Select(KeySelector);
        public int Count => items.Count;
        public bool IsReadOnly => false;

        public TValue this[int index] => items[index];
        public TValue this[TKey key] => dictionary[key];

        public bool ContainsKey(TKey key) => key != null && dictionary.ContainsKey(key);
        public bool TryGetByKey(TKey key, out TValue value)
        {
            if (key == null)
            {
                value = default(TValue);
                return false;
            }
            return dictionary.TryGetValue(key, out value);
        }
        public TValue GetByKey(TKey key) => dictionary[key];
        public bool TryGetValue(TKey key, out TValue value) => TryGetByKey(key, out value);
        public int IndexByKey(TKey key) => TryGetByKey(key, out var item) ? items.IndexOf(item) : -1;
        public TValue GetOrDefault(TKey key) => TryGetByKey(key, out var value) ? value : default(TValue);
        public bool Contains(TValue item) => item != null && dictionary.TryGetValue(KeySelector(item), out var existing) && Equals(existing, item);
        public int IndexOf(TValue item) => items.IndexOf(item);

        public void Add(TValue item) => InsertItem(items.Count, item);

        public void AddRange(IEnumerable<TValue> collection)
        {
            foreach (var item in collection.ToList())
                Add(item);
        }

        /// <summary>Adds the item, or replaces (at its place) the item with the same key.</summary>
        public void AddOrReplace(TValue item)
        {
            var key = KeySelector(item);
            if (dictionary.TryGetValue(key, out var existing))
                SetItem(items.IndexOf(existing), item);
            else
                Add(item);
        }

        public void Insert(int index, TValue item) => InsertItem(index, item);

        /// <summary>Removes the item with the key of the given item.</summary>
        public bool Remove(TValue item)
        {
            int index = item == null ? -1 : IndexByKey(KeySelector(item));
            if (index < 0)
                return false;
            RemoveItem(index);
            return true;
        }

        public bool RemoveByKey(TKey key)
        {
            if (!TryGetByKey(key, out var item))
                return false;
            RemoveItem(items.IndexOf(item));
            return true;
        }

        public void RemoveAt(int index) => RemoveItem(index);

        public void Move(int oldIndex, int newIndex) => MoveItem(oldIndex, newIndex);

        /// <summary>
        /// Moves the item of the key before or after the item of the reference key; false when
        /// either is missing or the item is already there.
        /// </summary>
        public bool Move(TKey key, TKey refKey, bool insertBefore)
        {
            if (!TryGetByKey(key, out var item) || !TryGetByKey(refKey, out var refItem) || ReferenceEquals(item, refItem) || Equals(item, refItem))
                return false;
            int oldIndex = items.IndexOf(item);
            int newIndex = items.IndexOf(refItem) + (insertBefore ? 0 : 1);
            if (oldIndex < newIndex)
                newIndex--;
            if (newIndex == oldIndex)
                return false;
            MoveItem(oldIndex, newIndex);
            return true;
        }

        public void Clear() => ClearItems();

        public void CopyTo(TValue[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public IEnumerator<TValue> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void AddItem(TValue item)
        {
            dictionary.Add(KeySelector(item), item);
            items.Add(item);
        }

        [field: NonSerialized]
        private event EventHandler changing;

        event EventHandler IRestorableCollection.Changing
        {
            add => changing += value;
            remove => changing -= value;
        }

        /// <summary>Tells change trackers that the contents are about to change.</summary>
        protected void OnChanging() => changing?.Invoke(this, EventArgs.Empty);

        protected virtual void InsertItem(int index, TValue item)
        {
            OnChanging();
            dictionary.Add(KeySelector(item), item);
            items.Insert(index, item);
        }

        protected virtual void SetItem(int index, TValue item)
        {
            var old = items[index];
            var oldKey = KeySelector(old);
            var key = KeySelector(item);
            if (!dictionary.Comparer.Equals(oldKey, key) && dictionary.ContainsKey(key))
                throw new ArgumentException($"An item with the key '{key}' is already in the collection.");
            OnChanging();
            dictionary.Remove(oldKey);
            dictionary.Add(key, item);
            items[index] = item;
        }

        protected virtual void RemoveItem(int index)
        {
            var item = items[index];
            OnChanging();
            dictionary.Remove(KeySelector(item));
            items.RemoveAt(index);
        }

        protected virtual void MoveItem(int oldIndex, int newIndex)
        {
            var item = items[oldIndex];
            OnChanging();
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, item);
        }

        protected virtual void ClearItems()
        {
            if (items.Count > 0)
                OnChanging();
            dictionary.Clear();
            items.Clear();
        }

        IList<object> IRestorableCollection.TakeSnapshot() => items.Cast<object>().ToList();

        void IRestorableCollection.RestoreSnapshot(IList<object> snapshot)
        {
            ClearItems();
            foreach (var item in snapshot)
                InsertItem(items.Count, (TValue)item);
        }

        /// <summary>Removes the items that match.</summary>
        public int RemoveAll(Func<TValue, bool> predicate)
        {
            var toRemove = items.Where(predicate).ToList();
            foreach (var item in toRemove)
                Remove(item);
            return toRemove.Count;
        }

        #region IList (for binding)

        object IList.this[int index] { get => items[index]; set => SetItem(index, (TValue)value); }
        bool IList.IsFixedSize => false;
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        int IList.Add(object value) { Add((TValue)value); return items.Count - 1; }
        bool IList.Contains(object value) => value is TValue v && Contains(v);
        int IList.IndexOf(object value) => value is TValue v ? IndexOf(v) : -1;
        void IList.Insert(int index, object value) => Insert(index, (TValue)value);
        void IList.Remove(object value) { if (value is TValue v) Remove(v); }
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

        #endregion
    }

    /// <summary>
    /// A <see cref="HashedCollection{TKey,TValue}"/> whose order is significant (index access, moves).
    /// </summary>
    [Serializable]
    public class HashedList<TKey, TValue> : HashedCollection<TKey, TValue>, IReadOnlyHashedList<TKey, TValue>
    {
        public HashedList(Func<TValue, TKey> keySelector)
            : base(keySelector)
        {
        }

        public HashedList(Func<TValue, TKey> keySelector, IEnumerable<TValue> collection, IEqualityComparer<TKey> comparer = null)
            : base(keySelector, collection, comparer)
        {
        }
    }

    /// <summary>
    /// A hashed collection that raises collection and property change notifications.
    /// </summary>
    [Serializable]
    public class ObservableHashedCollection<TKey, TValue> : HashedCollection<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        public ObservableHashedCollection(Func<TValue, TKey> keySelector)
            : base(keySelector)
        {
        }

        public ObservableHashedCollection(Func<TValue, TKey> keySelector, IEnumerable<TValue> collection, IEqualityComparer<TKey> comparer = null)
            : base(keySelector, collection, comparer)
        {
        }

        [field: NonSerialized]
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected override void InsertItem(int index, TValue item)
        {
            base.InsertItem(index, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        protected override void SetItem(int index, TValue item)
        {
            var old = this[index];
            base.SetItem(index, item);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, old, index));
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            var item = this[oldIndex];
            base.MoveItem(oldIndex, newIndex);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex));
        }

        protected override void ClearItems()
        {
            if (Count == 0)
                return;
            base.ClearItems();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
            OnPropertyChanged(nameof(Count));
            OnPropertyChanged("Item[]");
        }

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// An ordered observable hashed collection.
    /// </summary>
    [Serializable]
    public class ObservableHashedList<TKey, TValue> : ObservableHashedCollection<TKey, TValue>, IReadOnlyHashedList<TKey, TValue>
    {
        public ObservableHashedList(Func<TValue, TKey> keySelector)
            : base(keySelector)
        {
        }

        public ObservableHashedList(Func<TValue, TKey> keySelector, IEnumerable<TValue> collection, IEqualityComparer<TKey> comparer = null)
            : base(keySelector, collection, comparer)
        {
        }
    }
}
