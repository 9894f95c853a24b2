/*
 * Keeps boards in a string-keyed collection. Lookup by name, membership tests, the count and
 * enumeration are public, but only code in the same assembly can add, remove or clear. Each of
 * those changes raises Changed after the underlying collection has been updated, so handlers
 * already see the new contents.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;

namespace MELMELIA.NetClasses
{
    public class BoardCollection : IEnumerable<NCBoard>
    {
        /// <summary>
        /// Raised with EventArgs.Empty, so subscribers learn only that something changed and must
        /// read the collection again to see what.
        /// </summary>
        public event EventHandler Changed;

        public NCBoard this[string name]
        {
            get { return m_boards[name]; }
        }

        public int Count
        {
            get { return m_boards.Count; }
        }

        private readonly StringKeyCollection<NCBoard> m_boards = new StringKeyCollection<NCBoard>();

        public bool Contains(NCBoard board)
        {
            return m_boards.Contains(board);
        }

        public bool Contains(string name)
        {
            return m_boards.ContainsKey(name);
        }

        internal void Add(NCBoard board)
        {
            m_boards.Add(board);
            // The null check skips raising the event when there are no subscribers, because
            // invoking a null delegate would throw.
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        internal void Remove(NCBoard board)
        {
            m_boards.Remove(board);
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        internal void Clear()
        {
            m_boards.Clear();
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        #region IEnumerable<NCBoard> Members

        /// <summary>
        /// Both enumerators hand out the underlying collection's enumerator, so iteration order is
        /// whatever StringKeyCollection gives.
        /// </summary>
        public IEnumerator<NCBoard> GetEnumerator()
        {
            return m_boards.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_boards.GetEnumerator();
        }

        #endregion
    }
}
