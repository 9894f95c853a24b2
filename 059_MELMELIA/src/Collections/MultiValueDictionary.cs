/*
 * Maps each key to a list of values and exposes them as an ILookup. Add appends to the key's
 * existing list or creates one, while the indexer setter and Replace overwrite the whole list with
 * a copy of the given values. Reading the indexer or enumerating hands out the stored lists
 * themselves, so later Adds show up in sequences obtained earlier.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Collections
{
	public class MultiValueDictionary<TKey, TValue> : ILookup<TKey, TValue>
	{
		#region Constants

		/// <summary>
		/// Initial bucket capacity for the inner dictionary when the caller gives none.
		/// </summary>
		private const int DefaultCapacity = 64;

		#endregion

		#region Members

		private readonly Dictionary<TKey, List<TValue>> m_collection;

		#endregion

		#region Indexers
		public IEnumerable<TValue> this[TKey key]
		{
			get
			{
				if (m_collection.TryGetValue(key, out List<TValue> collection))
				{
					// Returns the live stored list, not a copy.
					return collection;
				}

				return Enumerable.Empty<TValue>();
			}
			// Copies the values into a new list, replacing any list already stored under the key.
			set => m_collection[key] = value.ToList();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Counts keys, not values: Add("a",1) then Add("a",2) leaves Count at 1.
		/// </summary>
		public int Count => m_collection.Count;

		public IEnumerable<TKey> Keys => m_collection.Keys;

		#endregion

		#region Constructors
		public MultiValueDictionary() : this(DefaultCapacity)
		{
		}

		public MultiValueDictionary(int capacity)
		{
			m_collection = new Dictionary<TKey, List<TValue>>(capacity);
		}

		public MultiValueDictionary(IEqualityComparer<TKey> comparer) : this(DefaultCapacity, comparer)
		{
		}

		public MultiValueDictionary(int capacity, IEqualityComparer<TKey> comparer)
		{
			m_collection = new Dictionary<TKey, List<TValue>>(capacity, comparer);
		}
		#endregion

		#region Methods

		public void Add(TKey key, TValue value)
		{
			if (m_collection.TryGetValue(key, out List<TValue> list))
			{
				list.Add(value);
			}
			else
			{
				// Starts a capacity-1 list because only one value is known at this point.
				m_collection[key] = new List<TValue>(1) { value };
			}
		}

		public void Add(TKey key, IEnumerable<TValue> values)
		{
			if (m_collection.TryGetValue(key, out List<TValue> list))
			{
				list.AddRange(values);
			}
			else
			{
				m_collection[key] = new List<TValue>(values);
			}
		}

		public void Replace(TKey key, IEnumerable<TValue> values)
		{
			m_collection[key] = values.ToList();
		}

		public bool Contains(TKey key)
		{
			return m_collection.ContainsKey(key);
		}

		/// <summary>
		/// Drops the key with all its values; a missing key is ignored.
		/// </summary>
		public void Remove(TKey key)
		{
			m_collection.Remove(key);
		}

		public void Clear()
		{
			m_collection.Clear();
		}

		#endregion

		#region IEnumerable<TKey, TValue> Implementation
		/// <summary>
		/// Each Grouping wraps the stored list directly, without copying it.
		/// </summary>
		public IEnumerator<IGrouping<TKey, TValue>> GetEnumerator() => m_collection.Select(kvp => new Grouping(kvp.Key, kvp.Value)).GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

		#endregion

		#region Nested Types

		private class Grouping : IGrouping<TKey, TValue>, IEnumerable<TValue>
		{
			private readonly List<TValue> m_values;

			public TKey Key { get; }

			public Grouping(TKey key, List<TValue> values)
			{
				Key = key;
				m_values = values;
			}

			System.Collections.Generic.IEnumerator<TValue> System.Collections.Generic.IEnumerable<TValue>.GetEnumerator() => GetEnumerator();
			IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
			/// <summary>
			/// The public struct enumerator lets foreach over a Grouping avoid boxing; both
			/// interface versions route here.
			/// </summary>
			public List<TValue>.Enumerator GetEnumerator() => m_values.GetEnumerator();
		}

		#endregion
	}
}
