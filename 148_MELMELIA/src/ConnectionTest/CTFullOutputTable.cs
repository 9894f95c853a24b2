/*
 * Holds a growable grid of strings, plus one net-link string per used column and lists of error
 * test numbers keyed by column. Columns grow one at a time through AddColumn and rows through
 * SetMinRows, and each growth copies existing cells into a newly allocated array. Column storage
 * doubles, so the allocated width can exceed NumCols, while rows are allocated exactly. NumRows
 * and NumCols report the used size, not the allocated one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.ConnectionTest
{
    public class CTFullOutputTable
    {
        private string[,] m_table = new string[0, 0];
        private int m_rowCount, m_colCount;
        private readonly Dictionary<int, List<int>> m_errors = new Dictionary<int, List<int>>();
        private string[] m_netLinkStrings = Array.Empty<string>();
        /// <summary>
        /// Allocated column width; starts at 1 and doubles, so it is at least NumCols.
        /// </summary>
        private int m_actualColumns = 1;

        public string this[int row, int col]
        {
            get { return m_table[row, col]; }
            set { m_table[row, col] = value; }
        }

        private void IncreaseColCount(int newColCount)
        {
            if (m_colCount < newColCount)
            {
                // Increases the allocated storage for the table
                if (m_actualColumns < newColCount)
                {
                    string[,] oldMatrix = m_table;
                    // Doubling once suffices because AddColumn grows by one column: going from 4
                    // to 5 columns allocates width 8, and columns 6 to 8 then need no
                    // reallocation.
                    m_table = new string[m_rowCount, m_actualColumns * 2];

                    for (int iterRow = 0; iterRow < m_rowCount; iterRow++)
                    {
                        // Only columns below the old used count are copied.
                        for (int iterCol = 0; iterCol < m_colCount; iterCol++)
                        {
                            m_table[iterRow, iterCol] = oldMatrix[iterRow, iterCol];
                        }
                    }

                    m_actualColumns *= 2;
                }

                // Increases the actual "used" size of the table
                string[] oldNetLinkArray = m_netLinkStrings;
                // The link array is sized to the used column count, not the allocated width, so
                // each new column starts with a null link.
                m_netLinkStrings = new string[newColCount];

                for(int i = 0; i < m_colCount; i++)
                {
                    m_netLinkStrings[i] = oldNetLinkArray[i];
                }

                m_colCount = newColCount;
            }
        }

        private void IncreaseRowCount(int newRowCount)
        {
            if (m_rowCount < newRowCount)
            {
                string[,] oldMatrix = m_table;

                // Keeps the allocated width, so spare columns remain available after rows grow.
                m_table = new string[newRowCount, m_actualColumns];

                for (int iterRow = 0; iterRow < m_rowCount; iterRow++)
                {
                    for (int iterCol = 0; iterCol < m_colCount; iterCol++)
                    {
                        m_table[iterRow, iterCol] = oldMatrix[iterRow, iterCol];
                    }
                }
                

                m_rowCount = newRowCount;
            }
        }

        public void AddColumn()
        {
            IncreaseColCount(m_colCount + 1);
        }
        

        /// <summary>
        /// Never shrinks: a min at or below NumRows does nothing.
        /// </summary>
        public void SetMinRows(int min)
        {
            if (m_rowCount < min)
            {
                IncreaseRowCount(min);
            }
        }

        public void SetErrorTests(int column, List<int> errorList)
        {
            // An empty list is stored only if the column already has an entry, replacing its
            // earlier errors; a column that never had errors gets no key.
            if(errorList.Any() || m_errors.ContainsKey(column))
                m_errors[column] = errorList;          
        }

        public void SetNetLinkString(int column, string link)
        {
            // column must be below NumCols, since the array has one slot per used column.
            m_netLinkStrings[column] = link;
        }

        public int NumRows
        {
            get { return m_rowCount; }
        }
        public int NumCols
        {
            get { return m_colCount; }
        }

        public Dictionary<int, List<int>> ErrorTests
        {
            get { return m_errors; }
        }
        /// <summary>
        /// Returns the current array, which AddColumn replaces, so a reference held across
        /// AddColumn no longer reflects later links.
        /// </summary>
        public string[] NetLinkStrings
        {
            get { return m_netLinkStrings; }
        }
    }
}
