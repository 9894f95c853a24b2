using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace MELMELIA.Collections
{
	/// <summary>
	/// A collection that provides a single dictionary index to each item
	/// to access it directly via the key. Used when it is required that items
	/// are keyed on a value that can be derived from the items themselves.
	/// e.g. Name property of a node
	/// </summary>
	/// <remarks>
	/// Derive from this class and set the key selector delegate in the derived constructor.
	/// An example can be seen in the <see cref="BoardNodeCollection">Board node collection</see>.
	/// Similar to System.Collections.ObjectModel.KeyedCollection but:
	/// generic types can be used as keys
	/// implements IList
	/// </remarks>
	/// <typeparam name="TKey"></typeparam>
	/// <typeparam name="TValue"></typeparam>
	[ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
	public class KeyedCollection<TKey, TValue> : IEnumerable<TValue>, ICollection<TValue>, IKeyedCollection<TKey, TValue>
	{
		/// <summary>
		/// Keys are derived from the items by SelectKey; the dictionary holds at most one item per
		/// derived key.
		/// </summary>
		private readonly Dictionary<TKey, TValue> m_dict;
		private Converter<TValue,TKey> m_selector;

		/// <summary>
		/// Used by derived classes to define how the <c>Key</c> is selected.
		/// <para>Can only be set once</para>
		/// </summary>
		protected Converter<TValue,TKey> SelectKey
		{
			get { return m_selector; }
			set
			{
				// The selector may be assigned once only, so keys already stored cannot silently
				// stop matching a new selector.
				if (m_selector != null) throw new InvalidOperationException("Selector already set");
				if (value == null) throw new ArgumentNullException();
				m_selector = value;
			}
		}

		#region Public Methods
		public int Count
		{
			get { return m_dict.Count; }
		}

		public IEnumerable<TKey> Keys
		{
			get { return m_dict.Keys; }
		}

		/// <summary>
		/// Return the 'Value' from the dictionary. If value not present return default(TValue)
		/// </summary>
		public virtual TValue this[TKey key]
		{
			get
			{
				// A missing key gives default(TValue), so for value types a missing entry cannot
				// be told apart from a stored default; use TryGetValue to tell them apart.
				if (!TryGetValue(key, out TValue val))
					return default(TValue);
				return val;
			}
		}

		#endregion

		#region Constructors

		// Added to support deserialisation while Selectkey property is read-only.
		protected KeyedCollection() : this((IEqualityComparer<TKey>) null)
		{
		}

		/// <summary>
		/// Chains to the protected constructor, which builds the dictionary with a null comparer,
		/// so keys use the default equality of TKey.
		/// </summary>
		public KeyedCollection(Converter<TValue,TKey> selector)
            : this()
		{
			SelectKey = selector;
		}

		public KeyedCollection(IEqualityComparer<TKey> keyComparer)
		{
			m_dict = new Dictionary<TKey, TValue>(keyComparer);
		}

		public KeyedCollection(Converter<TValue,TKey> selector, IEqualityComparer<TKey> keyComparer)
            : this(keyComparer)
		{
			SelectKey = selector;
		}

		#endregion

		#region IEnumerable<Value> Members
		/// <summary>
		/// Cycles through the values in the collection
		/// </summary>
		/// <returns></returns>
		public IEnumerator<TValue> GetEnumerator()
		{
			return m_dict.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		#region ICollection<Value> Members

		/// <summary>
		/// Dictionary.Add throws ArgumentException when the derived key is already present, so a
		/// second item with the same key is rejected rather than overwriting the first.
		/// </summary>
		public virtual void Add(TValue item)
		{
            // Nope, cannot allow duplicate key collection
            m_dict.Add(SelectKey(item), item);
        }

		public virtual void Clear()
		{
			m_dict.Clear();
		}

		public bool Contains(TValue item)
		{
			return ContainsKey(SelectKey(item));
		}

		public void CopyTo(TValue[] array, int arrayIndex)
		{
			if (array == null) throw new ArgumentNullException("array");
			if (arrayIndex < 0) throw new ArgumentOutOfRangeException("arrayIndex");
			// Checked before the empty case, so an empty collection still rejects an arrayIndex
			// beyond the array length.
			if (arrayIndex + Count > array.Length) throw new ArgumentOutOfRangeException("arrayIndex");
			if (Count == 0)
				return;
			// Reached only when Count is at least 1, and the check above already guarantees
			// arrayIndex + Count <= array.Length, so this never throws.
			if (arrayIndex >= array.Length) throw new ArgumentException("arrayIndex");

			foreach (TValue val in m_dict.Values)
				array[arrayIndex++] = val;
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(TValue value)
		{
			// Removes whatever item is stored under the item's key, which may be a different
			// instance that merely has an equal key.
			return RemoveKey(SelectKey(value));
		}
		#endregion

        /// <summary>
        /// Re-hashes all items into the collection where the key is the result of the item's selector delegate.
        /// This is only useful when used in conjunction with this class' indexer, or when the <c>RemoveKey(TKey)</c>
        /// methods are used. Otherwise there is no advantage as all methods are by item rather than by key.
        /// </summary>
        public virtual void RefreshKeys()
        {
            // The copy is taken before Clear because enumeration reads the dictionary being
            // emptied; if two items now share a key, Add throws partway through and the items not
            // yet re-added are lost.
            List<TValue> list = new List<TValue>(this);
            Clear();
            AddRange(list);
        }
        #region Additional public methods

        public ReadOnlyKeyedCollection<TKey, TValue> AsReadOnly()
        {
            return new ReadOnlyKeyedCollection<TKey, TValue>(this);
        }

		public void AddRange(IEnumerable<TValue> items)
		{
            foreach (TValue item in items)
                Add(item);
		}

		public virtual bool ContainsKey(TKey key)
		{
			return m_dict.ContainsKey(key);
		}

		public virtual bool RemoveKey(TKey key)
		{
			return m_dict.Remove(key);
		}

		public virtual bool TryGetValue(TKey key, out TValue value)
		{
			return m_dict.TryGetValue(key, out value);
		}
		#endregion
	}
}
