/*
 * Records which columns are hidden, by index, each with the width to restore, keeping at most one
 * entry per index. Every lookup goes through the indexer, which scans the list and yields null for
 * an unknown index, and Add, Remove and Contains are all built on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Immutable pair; ToString gives, for example, "#3 Width=120".
    /// </summary>
    public class HiddenColumn
    {
        public int Index { get; }

        public int Width { get; }

        public HiddenColumn(int index, int width)
        {
            this.Index = index;
            this.Width = width;
        }

        public override string ToString()
        {
            return string.Format("#{0} Width={1}", Index, Width);
        }
    }

    public class HiddenColumns : IEnumerable<HiddenColumn>
    {
        private List<HiddenColumn> m_list = new List<HiddenColumn>();

        /// <summary>
        /// A linear scan of the list, returning null when no entry has that index.
        /// </summary>
        public HiddenColumn this[int columnIndex]
        {
            get
            {
                // Don't use local (ie DataGridView[string name]) because we use the column index
                // to get the column from the list - i.e. we store layout independent of names.
                return m_list.Where(hc => hc.Index == columnIndex).FirstOrDefault();
            }
        }

        public int Count
        {
            get
            {
                return m_list.Count;
            }
        }

        /// <summary>
        /// A duplicate index throws InvalidOperationException rather than replacing the stored
        /// width.
        /// </summary>
        public void Add(HiddenColumn column)
        {
            if (this[column.Index] == null)
            {
                m_list.Add(column);
            }
            else
            {
                throw new InvalidOperationException(string.Format("A column with index {0} already exists in the collection", column.Index));
            }
        }

        /// <summary>
        /// An unknown index is ignored.
        /// </summary>
        public void Remove(int columnIndex)
        {
            HiddenColumn column = this[columnIndex];
            if (column == null)
            {
                return;
            }
            m_list.Remove(column);
        }

        public void Clear()
        {
            m_list.Clear();
        }

        public bool Contains(int columnIndex)
        {
            return this[columnIndex] != null;
        }

        /// <summary>
        /// Lazy: the projection runs when enumerated, so it reflects Adds and Removes made after
        /// this call.
        /// </summary>
        public IEnumerable<int> ToIndexCollection()
        {
            return m_list.Select(c => c.Index);
        }

        #region IEnumerable

        /// <summary>
        /// Yields entries in the order they were added, not sorted by index.
        /// </summary>
        public IEnumerator<HiddenColumn> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
    }
}
