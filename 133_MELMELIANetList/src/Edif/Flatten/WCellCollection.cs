/*
 * Stores child cells keyed by instance name plus both indices, so each element of an instance
 * array is a separate entry. Names compare with ordinal, case-sensitive string equality, unlike
 * FlatPortCollection, and a null name is a valid key. Adding a cell whose key already exists
 * replaces the earlier cell.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.NetList.Edif.Flatten
{
    internal class WCellCollection : IEnumerable<WCell>
    {
        /// <summary>
        /// Value key; non-array instances use -1 for both indices, matching the defaults of Rename
        /// and GetChild.
        /// </summary>
        private struct Key : IEquatable<Key>
        {
            private readonly string m_name;
            private readonly int m_index1;
            private readonly int m_index2;

            public Key(string name, int index1, int index2)
            {
                m_name = name;
                m_index1 = index1;
                m_index2 = index2;
            }

            public Key(WCell cell)
            {
                m_name = cell.InstanceName;
                m_index1 = cell.Index1;
                m_index2 = cell.Index2;
            }

            public bool Equals(Key other)
            {
                return m_name == other.m_name && m_index1 == other.m_index1 && m_index2 == other.m_index2;
            }

            public override bool Equals(object obj)
            {
                if (obj is Key key)
                {
                    return Equals(key);
                }

                return false;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(m_name, m_index1, m_index2);
            }
        }

        private readonly IDictionary<Key, WCell> m_cells = new Dictionary<Key, WCell>();

        public int Count => m_cells.Count;

        public bool TryGetValue(string name, int index1, int index2, out WCell cell)
        {
            return m_cells.TryGetValue(new Key(name, index1, index2), out cell);
        }

        public void Add(WCell cell)
        {
            // The key is read from the cell at this moment; a later Rename does not move the
            // entry.
            m_cells[new Key(cell)] = cell;
        }

        public void AddRange(IEnumerable<WCell> cells)
        {
            foreach (var cell in cells)
            {
                Add(cell);
            }
        }

        public IEnumerator<WCell> GetEnumerator() => m_cells.Values.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
