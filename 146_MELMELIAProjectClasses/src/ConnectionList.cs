/*
 * Holds connection items in a HashSet, so membership and duplicates follow each item's Equals and
 * GetHashCode. For example, two ConnectDevices with the same endpoints and NoWarn collapse to one
 * entry. The isOnBoard flag decides whether lookups by a plain reference string are allowed.
 */
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Contains all the <see cref="ConnectDevices"/>
	/// and <see cref="ConnectPDD"/> created by the user
	/// within a given <see cref="Board"/>
	/// </summary>
	public class ConnectionList : IEnumerable<IConnectionListItem>
	{
		private readonly HashSet<IConnectionListItem> m_items = new HashSet<IConnectionListItem>();

		public int Count => m_items.Count;

        private readonly bool m_isOnBoard;

		public ConnectionList(bool isOnBoard)
		{
			m_isOnBoard = isOnBoard;
		}

		public void Add(IConnectionListItem item)
		{
			m_items.Add(item);
		}

		public bool Remove(IConnectionListItem item)
		{
			return m_items.Remove(item);
		}

		/// <summary>
		/// A HashSet files each item under the hash it had when inserted. Re-adding everything
		/// makes the set use current hashes after a stored item's endpoints change, and items that
		/// have become equal then merge into one.
		/// </summary>
		internal void RefreshKeys()
		{
			var items = m_items.ToList();
			m_items.Clear();
			m_items.AddRange(items);
		}

		public bool ContainsConnectPddDevice(DeviceRef devRef)
		{
			return m_items.OfType<ConnectPDD>().Any(pdd => pdd.Reference.Equals(devRef));
		}

		public bool ContainsConnectPddDevice(string reference)
		{
			if (!m_isOnBoard)
			{
				// A bare reference string names no board, so this lookup is refused when the list
				// is not attached to one.
				throw new System.InvalidOperationException("Cannot search using a devices reference when " +
					                                           "the collection is not attached to a board");
			}

			return m_items.OfType<ConnectPDD>().Any(pdd => pdd.Reference.Reference.Equals(reference));
		}

		public bool Contains(IConnectionListItem item)
		{
			return m_items.Contains(item);
		}

		/// <summary>
		/// Counts must agree, then each list must contain every item of the other, using the items'
		/// own equality.
		/// </summary>
		public bool DeepEquals(ConnectionList other)
		{
			if (this == null && other == null) return true;
			if (this == null || other == null) return false;
			if (Count != other.Count) return false;

			foreach (IConnectionListItem item in this)
			{
				if (!other.Contains(item))
				{
					return false;
				}
			}
			foreach (IConnectionListItem item in other)
			{
				if (!Contains(item))
				{
					return false;
				}
			}
			return true;
		}

		#region IEnumerable implementation

		public IEnumerator<IConnectionListItem> GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
