/*
 * Enumerates a snapshot of the source in either direction with one index that runs from -1 (before
 * the first item) to Count (past the last). MoveNext and MovePrevious step onto these end
 * positions and report false there, and Current returns the default value while the index sits on
 * one of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Common
{
	class TwoWayEnumerator<T> : ITwoWayEnumerator<T>
	{
		private List<T> m_objectList;
		private bool m_isDisposed;
		private int m_index = -1;


		public TwoWayEnumerator(IEnumerable<T> collection)
		{
			// Copies the source, so later changes to it don't affect the enumeration.
			m_objectList = collection.ToList<T>();
		}

		public bool MovePrevious()
		{
			if (m_index < 0)
			{
				return false;
			}
			else if (m_index < 1)
			{
				m_index--;
				return false;
			}
			else
			{
				m_index--;
				return true;
			}
		}

		/// <summary>
		/// Puts the index past the last item, so a following MovePrevious lands on the last one;
		/// with 3 items the index goes from 3 to 2 and the call returns true.
		/// </summary>
		public void MoveToEnd()
		{
			m_index = m_objectList.Count;
		}

		#region TwoWayEnumerator<T> Members

		#region IEnumerator<T> Members

		public T Current
		{
			get
			{
				if ((m_index < 0) || (m_index >= m_objectList.Count))
				{
					return default(T);
				}
				else
				{
					return m_objectList[m_index];
				}
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}


		/// <summary>
		/// Clears and drops the snapshot list, and the flag makes repeated calls do nothing more.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					if (m_objectList != null)
					{
						m_objectList.Clear();
					}
					m_objectList = null;
				}
			}

			m_isDisposed = true;
		}

		#endregion

		#region IEnumerator Members

		object System.Collections.IEnumerator.Current
		{
			get { return Current; }
		}

		public bool MoveNext()
		{
			if (m_index >= m_objectList.Count)
			{
				return false;
			}
			else if (m_index >= (m_objectList.Count - 1))
			{
				m_index++;
				return false;
			}
			else
			{
				m_index++;
				return true;
			}
		}

		public void Reset()
		{
			m_index = -1;
		}

		#endregion

		#endregion
	}
}
