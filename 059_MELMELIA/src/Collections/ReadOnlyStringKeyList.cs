/*
 * Read-only view over a StringKeyList that answers indexing, counting, enumeration and membership
 * by key from the wrapped list.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.Collections
{
	public class ReadOnlyStringKeyList<T> : IEnumerable<T> where T : IHasKey
	{
		private readonly StringKeyList<T> m_list;

		internal ReadOnlyStringKeyList(StringKeyList<T> list)
		{
			m_list = list;
		}

		public T this[int idx]
		{
			get
			{
				return m_list[idx];
			}
		}

		public int Count
		{
			get { return m_list.Count; }
		}

		public bool Contains(string key)
		{
			return m_list.Contains(key);
		}

		public bool Contains(T item)
		{
			// Membership is tested by key, so a different object with the same key counts as
			// contained.
			return Contains(item.Key);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	}
}
