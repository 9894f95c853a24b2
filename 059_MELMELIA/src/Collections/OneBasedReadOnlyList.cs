using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace MELMELIA.Collections
{
	/// <summary>
	/// Immutable, read only list that has had its indices adjusted to start at one.
	/// Useful for adapting collections which communicate using one-based indices
	/// (e.g. Connections in the XJDebugger DLL interface).
	/// </summary>
	public class OneBasedReadOnlyList<T> : IReadOnlyList<T>
	{
		private readonly IList<T> m_list;

        #region Properties
        public int Count { get { return m_list.Count; } }

        /// <summary>
        /// Valid indices run from 1 to Count; for three items, [1] returns the first and [3] the
        /// last.
        /// </summary>
        public T this[int index]
        {
            get
            {
                if (index < 1 || index > m_list.Count)
                {
                    throw new IndexOutOfRangeException();
                }
                return m_list[index - 1];
            }
        }
        #endregion

        #region Constructors
        public OneBasedReadOnlyList()
			: this(Enumerable.Empty<T>())
		{ }

		public OneBasedReadOnlyList(IEnumerable<T> items)
		{
			// The items are copied at construction, so later changes to the source do not show
			// here.
			m_list = new List<T>(items);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Enumeration and Contains use the zero-based inner list in its usual order; only the
		/// indexer is one-based.
		/// </summary>
		public bool Contains(T item)
		{
			return m_list.Contains(item);
		}
		#endregion

		#region IReadOnlyList Implementation
		public IEnumerator<T> GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return m_list.GetEnumerator();
		}
		#endregion
	}

	public static class OneBasedReadOnlyList
	{
		public static OneBasedReadOnlyList<T> Create<T>(IEnumerable<T> items)
		{
			return new OneBasedReadOnlyList<T>(items);
		}
	}
}
