using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.Bsdl
{
	/// <summary>
	/// Ordered list which enforces uniqueness.
	/// </summary>
	internal class UniqueOrderedList<T> : IReadOnlyList<T> where T : System.IEquatable<T>
	{
		// Use both an array + hash set to give approximately O(1) access and checking for existence.
		private readonly List<T> m_items = new List<T>();
		/// <summary>
		/// Hash codes act as a fast pre-check; equal hashes still need the full list search to
		/// confirm a duplicate.
		/// </summary>
		private readonly HashSet<int> m_hashes = new HashSet<int>();

		public UniqueOrderedList() { }

		public T this[int index] => m_items[index];

		public int Count => m_items.Count;

		public void Add(T item)
		{
			// A hash miss skips the linear Contains, so most new items are added without a scan; a
			// collision still costs a list search.
			if (m_hashes.Contains(item.GetHashCode()) && m_items.Contains(item))
				return;      // Item already present in list

			m_hashes.Add(item.GetHashCode());
			m_items.Add(item);
		}

		public void AddRange(IEnumerable<T> items)
		{
			// Duplicates inside the input, or items already present, are silently dropped and the
			// first occurrence keeps its position.
			foreach (T item in items)
				Add(item);
		}

		public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
	}
}
