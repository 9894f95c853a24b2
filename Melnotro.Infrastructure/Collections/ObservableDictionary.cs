using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.Infrastructure.Collections
{
    public enum DictionaryChangedAction
    {
        Add,
        Replace,
        Remove,
        Reset,
    }

    public class DictionaryChangedEventArgs : EventArgs
    {
        public DictionaryChangedEventArgs(DictionaryChangedAction action, object key, object oldValue, object newValue)
        {
            Action = action;
            Key = key;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public DictionaryChangedAction Action { get; }
        /// <summary>The key of the changed entry; null on reset.</summary>
        public object Key { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public delegate void DictionaryChangedEventHandler(object sender, DictionaryChangedEventArgs e);

    /// <summary>
    /// Raised by dictionaries when an entry is added, replaced or removed.
    /// </summary>
    public interface INotifyDictionaryChanged
    {
        event DictionaryChangedEventHandler DictionaryChanged;
    }

    /// <summary>
    /// A dictionary that keeps the order of insertion and raises dictionary, collection and
    /// property change notifications.
    /// </summary>
    [Serializable]
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>,
        INotifyDictionaryChanged, INotifyCollectionChanged, INotifyPropertyChanged, IRestorableCollection
    {
        private readonly Dictionary<TKey, TValue> dictionary;
        private readonly List<TKey> keys = new List<TKey>();

        public ObservableDictionary()
            : this((IEqualityComparer<TKey>)null)
        {
        }

        public ObservableDictionary(IEqualityComparer<TKey> comparer)
        {
            dictionary = new Dictionary<TKey, TValue>(comparer ?? EqualityComparer<TKey>.Default);
        }

        public ObservableDictionary(IEnumerable<KeyValuePair<TKey, TValue>> collection, IEqualityComparer<TKey> comparer = null)
            : this(comparer)
        {
            foreach (var pair in collection)
            {
                dictionary.Add(pair.Key, pair.Value);
                keys.Add(pair.Key);
            }
        }

        [field: NonSerialized] public event DictionaryChangedEventHandler DictionaryChanged;
        [field: NonSerialized] public event NotifyCollectionChangedEventHandler CollectionChanged;
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

        [field: NonSerialized]
        private event EventHandler changing;

        event EventHandler IRestorableCollection.Changing
        {
            add => changing += value;
            remove => changing -= value;
        }

        private void OnChanging() => changing?.Invoke(this, EventArgs.Empty);

        public int Count => dictionary.Count;
        public bool IsReadOnly => false;
        public ICollection<TKey> Keys => keys.ToList();
        public ICollection<TValue> Values => keys.Select(k => dictionary[k]).ToList();
        IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys => Keys;
        IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values => Values;

        public TValue this[TKey key]
        {
            get => dictionary[key];
            set
            {
                if (dictionary.TryGetValue(key, out var old))
                {
                    if (Equals(old, value))
                        return;
                    OnChanging();
                    dictionary[key] = value;
                    OnChanged(DictionaryChangedAction.Replace, key, old, value,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                            new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, old), keys.IndexOf(key)));
                }
                else
                {
                    Add(key, value);
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
                throw new ArgumentException($"An item with the key '{key}' is already in the dictionary.");
            OnChanging();
            dictionary.Add(key, value);
            keys.Add(key);
            OnChanged(DictionaryChangedAction.Add, key, default(TValue), value,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value), keys.Count - 1));
        }

        public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

        public void AddRange(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            foreach (var pair in items.ToList())
                Add(pair.Key, pair.Value);
        }

        public bool Remove(TKey key)
        {
            if (!dictionary.TryGetValue(key, out var old))
                return false;
            int index = keys.IndexOf(key);
            OnChanging();
            dictionary.Remove(key);
            keys.RemoveAt(index);
            OnChanged(DictionaryChangedAction.Remove, key, old, default(TValue),
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new KeyValuePair<TKey, TValue>(key, old), index));
            return true;
        }

        public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

        public void Clear()
        {
            if (dictionary.Count == 0)
                return;
            OnChanging();
            dictionary.Clear();
            keys.Clear();
            OnChanged(DictionaryChangedAction.Reset, null, null, null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool ContainsKey(TKey key) => key != null && dictionary.ContainsKey(key);
        public bool TryGetValue(TKey key, out TValue value) => dictionary.TryGetValue(key, out value);
        public TValue GetOrDefault(TKey key, TValue defaultValue = default(TValue)) =>
            key != null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        public bool Contains(KeyValuePair<TKey, TValue> item) => dictionary.TryGetValue(item.Key, out var v) && Equals(v, item.Value);

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) => keys.Select(k => new KeyValuePair<TKey, TValue>(k, dictionary[k])).ToList().CopyTo(array, arrayIndex);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() =>
            keys.Select(k => new KeyValuePair<TKey, TValue>(k, dictionary[k])).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        protected virtual void OnChanged(DictionaryChangedAction action, object key, object oldValue, object newValue, NotifyCollectionChangedEventArgs collectionArgs)
        {
            DictionaryChanged?.Invoke(this, new DictionaryChangedEventArgs(action, key, oldValue, newValue));
            CollectionChanged?.Invoke(this, collectionArgs);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }

        IList<object> IRestorableCollection.TakeSnapshot() => this.Cast<object>().ToList();

        void IRestorableCollection.RestoreSnapshot(IList<object> items)
        {
            dictionary.Clear();
            keys.Clear();
            foreach (KeyValuePair<TKey, TValue> pair in items)
            {
                dictionary.Add(pair.Key, pair.Value);
                keys.Add(pair.Key);
            }
            OnChanged(DictionaryChangedAction.Reset, null, null, null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
