using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// Represents a list of BSDL scan cells (<see cref="NCCell"/> instances).
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class supports enumeration through the <see cref="IEnumerable{T}"/> interface
    /// to allow support for iterating over the contained cells using the "foreach" syntax:
    /// e.g.<code>
    /// foreach (NCCell cell in cellList)
    /// {
    ///     // process cell
    /// }
    /// </code>
    /// This class also implements array-like operators for accessing contained cells:
    /// <code>
    /// int someIndex = 7;
    /// Console.WriteLine(cellList.Count);          // -> {count}
    /// Console.WriteLine(cellList[someIndex][7]);  // -> {value of cell at index 7 of cell at someIndex in this cell list}
    /// </code>
    /// These operators are bounds-checked and will throw an <see cref="ArgumentOutOfRangeException"/>
    /// if an invalid index is specified.
    /// </para>
    /// </remarks>
    public class CellList : IEnumerable<NCCell>
    {
        /// <summary>
        /// Slots are addressed by each cell's own Index, so the array can hold null gaps until
        /// every index is filled.
        /// </summary>
        private NCCell[] m_list;

        /// <summary>
        /// Creates size empty slots; Add must then be given cells whose Index is below size.
        /// </summary>
        internal CellList(uint size)
        {
            m_list = new NCCell[size];
        }

        internal CellList(IList<NCCell> cells)
        {
            // Copies the cells so later changes to the source list do not affect this one.
            m_list = cells.ToArray();
        }

        /// <summary>
        /// Get the number of cells in the cell list.
        /// </summary>
        /// <value>An integer indicating the number of contained cells.</value>
        public int Count
        {
            get { return m_list.Length; }
        }

        /// <summary>
        /// Get the cell at the specified index.
        /// </summary>
        /// <param name="index">Index of the cell to retrieve.</param>
        /// <remarks>
        /// This operator does range checking (against the number of contained cells)
        /// and will throw <see cref="ArgumentOutOfRangeException"/> if an invalid index is supplied.
        /// </remarks>
        public NCCell this[int index]
        {
            get
            {
                // Rejects negatives and anything past the last slot; a slot in range may still
                // return null.
                if ((index > Count - 1) || (index < 0))
                {
                    throw new ArgumentOutOfRangeException("NetClasses.CellList.Item: Index not valid.");
                }

                return m_list[index];
            }
        }

        /// <summary>
        /// Gets an enumerator over the contained <see cref="NCCell"/> objects.
        /// </summary>
        /// <returns>An IEnumerator object.</returns>
        public IEnumerator<NCCell> GetEnumerator()
        {
            // Enumerates every slot in index order, including null ones left by Remove or Clear.
            return ((IEnumerable<NCCell>)m_list).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        internal void Add(NCCell cell)
        {
            // Add the cell to the cells array at the offset determined by
            // the cell's index.
            m_list[cell.Index] = cell;
        }

        internal void Remove(NCCell cell)
        {
            if (cell != null)
            {
                // Remove the cell by setting it to null.
                m_list[cell.Index] = null;
            }
        }

        internal void Clear()
        {
            // Empties every slot but keeps the length, so Count does not change.
            for (int i = 0; i <= m_list.GetUpperBound(0); i++)
            {
                m_list[i] = null;
            }
        }

        /// <summary>
        /// Removes the cell at the specified index from the list.
        /// </summary>
        /// <param name="cellIndex">The index of the cell to remove.</param>
        /// <exception cref="IndexOutOfRangeException">Thrown if index is not valid.</exception>
        private void Remove(int cellIndex)
        {
            // If not found, we have an issue.
            if (cellIndex >= Count || cellIndex < 0)
                throw new IndexOutOfRangeException("NetClasses.CellList.Remove: Index not valid.");


            // Remove the value.
            m_list[cellIndex] = null;
        }
    }
}
