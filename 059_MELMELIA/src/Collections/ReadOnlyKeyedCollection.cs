/*
 * Wraps a KeyedCollection, passing lookups, counts and enumeration straight to it and throwing
 * NotSupportedException from Add, Clear and Remove. It holds a reference rather than a copy, so
 * later changes to the wrapped collection show through. Instances come only from inside the
 * assembly through the internal constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.Collections
{
	public class ReadOnlyKeyedCollection<TKey, TValue> : IEnumerable<TValue>, ICollection<TValue>
	{
		private KeyedCollection<TKey, TValue> m_col;

		internal ReadOnlyKeyedCollection(KeyedCollection<TKey, TValue> col)
		{
			m_col = col;
		}

		/// <summary>
		/// Return the 'Value' from the dictionary. If value not present return default(TValue)
		/// </summary>
		public virtual TValue this[TKey key]
		{
			// A missing key yields default(TValue) rather than throwing.
			get { return m_col[key]; }
		}

		#region IEnumerable<TValue> Members
		public IEnumerator<TValue> GetEnumerator()
		{
			return m_col.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_col.GetEnumerator();
		}
		#endregion

		#region ICollection<TValue> Members
		public void Add(TValue item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(TValue item)
		{
			return m_col.Contains(item);
		}

		public void CopyTo(TValue[] array, int arrayIndex)
		{
			m_col.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return m_col.Count; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public bool Remove(TValue item)
		{
			throw new NotSupportedException();
		}
        #endregion

        public virtual bool TryGetValue(TKey key, out TValue value)
        {
            return m_col.TryGetValue(key, out value);
        }
    }
}
