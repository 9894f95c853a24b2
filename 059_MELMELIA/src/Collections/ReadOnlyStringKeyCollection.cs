using System;
using System.Collections;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Collections
{
	/// <summary>
	/// Read only key collection with a string as the key.
	/// </summary>
	/// <typeparam name="T">the type that is referenced by the key</typeparam>
	public class ReadOnlyStringKeyCollection<T> : IKeyedCollection<string, T>
        where T : IHasKey
    {
		/// <summary>
		/// A live view of the wrapped collection; every key lookup goes through m_convertKey first.
		/// </summary>
		private readonly StringKeyCollection<T> m_coll;
		private readonly Func<string, string> m_convertKey;

		internal ReadOnlyStringKeyCollection(StringKeyCollection<T> collection, Func<string, string> convertKey)
		{
			// Both arguments are required, because every key lookup calls m_convertKey.
			if (collection == null || convertKey == null)
				throw new ArgumentNullException();

			m_coll = collection;
			m_convertKey = convertKey;
		}

		/// <summary>
		/// Returns all the keys in the collection
		/// </summary>
		public IEnumerable<string> Keys
		{
			// Keys are returned as stored, already converted, so a key passed in may differ from
			// its listed form.
			get { return m_coll.Keys; }
		}


		/// <summary>
		/// Return the 'Value' from the dictionary. If value not present return default(T)
		/// </summary>
		public T this[string index]
		{
			get
			{
				if (TryGetValue(index, out T val))
					return val;

				return default;
			}
		}

		/// <summary>
		/// Indicates if the collection contains the key
		/// </summary>
		/// <param name="key">The key to find</param>
		/// <returns>true if the key exists</returns>
		public bool ContainsKey(string key)
		{
			// The key is converted before the lookup, so callers may pass keys in unconverted
			// form.
			return m_coll.ContainsKey(m_convertKey(key));
		}

		/// <summary>
		/// Searches for an item based on its key
		/// </summary>
		/// <param name="key">The item's key</param>
		/// <param name="outVal">On return holds the item</param>
		/// <returns>true if the item is found, false if it is not</returns>
		public bool TryGetValue(string key, out T outVal)
		{
			return m_coll.TryGetValue(m_convertKey(key), out outVal);
		}

		#region ICollection<T> Members
		/// <summary>
		/// => NotSupportedException
		/// </summary>
		public void Add(T item)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		/// <summary>
		/// => NotSupportedException
		/// </summary>
		public void Clear()
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		/// <summary>
		/// Determines whether an item is in the collection.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool Contains(T item)
		{
			// Goes to the wrapped collection without applying m_convertKey.
			return m_coll.Contains(item);
		}

		/// <summary>
		/// Copies the array of items to the DESTINATION array.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="arrayIndex"></param>
		public void CopyTo(T[] array, int arrayIndex)
		{
			m_coll.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the Number of items in the collection
		/// </summary>
		public int Count
		{
			get { return m_coll.Count; }
		}


		public bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// => NotSupportedException
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public bool Remove(T item)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}
		#endregion

		#region IEnumerable<T> Members
		/// <summary>
		/// Cycles through the items contained in the collection.
        /// To cycle over the <c>key</c> (identifier) <c>string</c>s, use <see cref="Keys"/>.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<T> GetEnumerator()
		{
			return m_coll.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

	}
}
