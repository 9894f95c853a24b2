using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Common
{
    /// <summary>
    /// this class provides the base functionality for all decendant truth tables (normal TT, internal test only TT, etc)
    /// </summary>
    public abstract class TruthTable
    {

        #region Properties

        /// <summary>
        /// Rows by pins, with spare rows beyond m_numRows; only rows below m_numRows hold data.
        /// </summary>
        protected TruthTableValue[,] m_table;
        protected List<string> m_pins = new List<string>();
        protected int m_numRows;

        /// <summary>
        /// number of pins table is set up with
        /// </summary>
        public int NumPins
        {
            get { return m_pins.Count; }
        }

        /// <summary>
        /// key (boundary_reg for TT, name for internal test)
        /// </summary>
        public string Key { get; set; }

        protected internal TruthTableValue this[int row, int col]
        {
            get { return m_table[row, col]; }
            set { m_table[row, col] = value; }
        }

        /// <summary>
        /// readonly collection of the table's pins
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> Pins
        {
            get { return m_pins.AsReadOnly(); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// sets key
        /// </summary>
        public TruthTable(string key)
        {
            this.Key = key;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Allocated rows, which can be more than NumRows; it is 0 until the first row is added.
        /// </summary>
        protected int RowCapacity
		{
			get
			{
                if (m_table != null)
                {
                    return m_table.GetLength(0);
                }
                return 0;
			}
		}

		/// <summary>
		/// total number of rows in table (SET externally)
		/// </summary>
		public int NumRows
		{
			get { return m_numRows;}
		}

		#endregion

		#region Public Methods
		
		/// <summary>
		/// return a copy of a row from the truth table
		/// </summary>
		protected internal virtual TruthTableValue[] GetRow(int index)
		{
			if (m_table == null || NumRows == 0 )
			{
                throw new ArgumentException("TruthTable is not initialised or is empty");
			}

            // Negative indexes are not checked here and fail in the array access.
            if (index >= m_numRows)
            {
                throw new IndexOutOfRangeException("row does not exist");
            }

            int numPins = NumPins;
            TruthTableValue[] result = new TruthTableValue[numPins];
            for (int ind = 0; ind < numPins; ind++)
            {
                // The row array is new but its elements are the stored instances, so changing an
                // element's Value changes the table.
                result[ind] = m_table[index, ind];
            }
            return result;
        }

        /// <summary>
        /// Add a pin to this truth table.  (Users should not call this on TruthTable i.e. abstract class, but implementations should do)
        /// </summary>
        public void AddPin(string name)
		{
            // Before any row exists, a duplicate pin name throws; once rows exist, it is accepted
            // silently.
            if (m_table == null)
            {
                // we can now set up pins, but no rows yet.
                if (!m_pins.Contains(name))
                {
                    m_pins.Add(name);
                }
                else
                {
					throw new ArgumentException("The pin name already exists in this truth table");
				}
            }
            else
            {
                int oldNumPins = NumPins;
                if (!m_pins.Contains(name)) //Can end up here by adding a spurious pin with unused test.
                {
                    m_pins.Add(name);
				}
				// note on thread-safety - this will remain OK, because only one thread can be producing vectors at 
				// a time, and they will not be producing vectors until this method has been called.
				TruthTableValue[,] oldTable = m_table;
                // The table is widened by one column; if the name was already present, the width
                // stays the same and every column is copied.
                m_table = new TruthTableValue[RowCapacity, NumPins];
                for (int row = 0; row < NumRows; row++)
                {
                    // The new pin's column stays null for the existing rows until something fills
                    // it.
                    for (int pin = 0; pin < oldNumPins; pin++) // a new pin's element not set.
                    {
						m_table[row, pin] = oldTable[row, pin];
					}
                }
            }
		}

		/// <summary>
		/// Add a row of values to this truth table
		/// </summary>
		public virtual int AddTruthTableRow(TruthTableValue[] row) 
		{
			// Nb. as far as possible, make this thread safe, i.e. if only one thread is using 
			// it to generate vectors at a time, multiple threads can produce vectors from it.
			// Therefore what we do here is:
			// 1) Set up the m_table array
			// 2) Copy the old array over
			// 3) Actually set the row

			if (NumPins == 0) // must set up pins first
			{
				throw new ArgumentOutOfRangeException("Initialise pins before setting truth table");
            }
			else if (row.Length != NumPins)
			{
				throw new ArgumentException(string.Format("row has {0} pins but truth table should have {1} pins", row.Length, m_pins.Count));
			}

            // The new row takes index m_numRows, which is also the return value.
            int newIndex = m_numRows;
			int newSize = newIndex + 1;
            var oldTable = m_table;
			// check if we need a new array to hold all the rows
			if (RowCapacity == m_numRows)
            {
                int newCapacity = RowCapacity;
                // Growth example: capacity 0 becomes 10, 20, and so on up to 50; after that, 60
                // becomes 90.
                if (m_numRows < 50) //Small table, do little or granular growth to prevent excess RAM usage where many TTs are employed.
                {
                    newCapacity += 10;
                }
                else //Normal table growth.
                {
                    newCapacity += RowCapacity / 2;
                }
                // The rows are copied into a new array, so the old array stays whole for any
                // reader still holding it.
                m_table = new TruthTableValue[newCapacity, NumPins];
                // copy across
				CopyOldTableRowsIntoTable(0, newIndex - 1, oldTable, 0);
            }

			// add the row 
            m_numRows++;
			for (int pin = 0; pin < NumPins; pin++)
			{
                m_table[newIndex, pin] = row[pin];
			}
            return newIndex;
		}

		/// <summary>
		/// Remove a row from the table
		/// </summary>
		public virtual void RemoveTruthTableRow(int index)
		{
			// like adding (see comment there), thread safety can be achieved by copying rows into 
			// a new array before we set it to the m_table variable.
			if (NumPins == 0 || NumRows == 0)
			{
				throw new InvalidOperationException("Truth table does not seem to be initialised");
			}
            if (index >= m_numRows)
            {
                throw new ArgumentOutOfRangeException(string.Format("row index {0} does not exist in truth table", index));
            }
            // The array is not reallocated here, so rows are shifted down within the same array.
            TruthTableValue[,] tempArray = m_table;
            int lastIndex = m_numRows;
            int numPins = m_table.GetLength(1);
			m_numRows--;
            // Index 0 gives endrow -1, so this copy does nothing.
            CopyOldTableRowsIntoTable(0, index - 1, tempArray, 0);
            if (index < lastIndex - 1)
                CopyOldTableRowsIntoTable(index, m_numRows - 1, tempArray, index + 1);
			
			// clear the last row we originally set
			for (int pin = 0; pin < NumPins; pin++)
			{
                // The old last row is nulled so no stale references stay beyond NumRows.
                m_table[lastIndex - 1, pin] = null;
            }
		}

        public virtual void RemoveTruthTableRows(IEnumerable<int> indices)
        {
            // like adding (see comment there), thread safety can be achieved by copying rows into 
            // a new array before we set it to the m_table variable.
            if (NumPins == 0 || NumRows == 0)
                throw new InvalidOperationException("Truth table does not seem to be initialised");
            // Each index must be in the range 0 to NumRows-1; out-of-range indexes throw.
            bool[] rowsToRemove = new bool[NumRows];
            foreach (int index in indices)
                rowsToRemove[index] = true;
            TruthTableValue[,] oldTable = m_table;
            int oldNumRows = m_numRows;
            int rowLength = m_table.GetLength(1);
            // The count comes from the indices themselves, so a repeated index lowers NumRows more
            // than the number of rows actually removed.
            m_numRows -= indices.Count();
            int newTableRowNum = 0;
            for (int oldTableRowNum = 0; oldTableRowNum < oldNumRows; oldTableRowNum++)
            {
                if (rowsToRemove[oldTableRowNum]) continue;

                // Array.Copy treats the 2-D array as flat in row-major order, so row r of width w
                // starts at r*w.
                Array.Copy(oldTable, rowLength * oldTableRowNum, m_table, rowLength * newTableRowNum, rowLength);
                newTableRowNum++;
            }
            // clear the last rows we originally set
            Array.Clear(m_table, newTableRowNum * rowLength, (oldNumRows - newTableRowNum) * rowLength);
        }


        /// <summary>
        /// Helper method to copy rows between arrays.
        /// </summary>
        protected void CopyOldTableRowsIntoTable(int startrow, int endrow, TruthTableValue[,] oldTable, int oldTableStartRow)
        {
            int row = startrow;
            int oldRow = oldTableStartRow;
			while (row <= endrow)
			{
                int numPins = NumPins;
                // The flat offsets use NumPins as the row width, which must equal the array's
                // second dimension.
                Array.Copy(oldTable, oldRow * numPins, m_table, row * numPins, numPins);

				// go to next row
				row++;
                oldRow++;
			}
		}

        /// <summary>
        /// Remove a pin from the truth table
        /// </summary>
        public void RemovePin(string name)
		{
			if (NumPins == 0)
			{
                throw new ArgumentException("Truth table does not seem to be initialised");
			}
            if (!m_pins.Contains(name))
            {
                throw new ArgumentOutOfRangeException(string.Format("pin {0} does not exist in truth table", name));
            }
            // With no rows, the table is dropped, so IsInitialised becomes false and pins can
            // again be added freely.
            if (NumRows == 0)
            {
                m_pins.Remove(name);
                m_table = null;
                return;
            }
            TruthTableValue[,] oldTable = m_table;
            int oldpinsnum = m_pins.Count;
            // Rows keep their capacity; only the removed pin's column is left out of the copy.
            m_table = new TruthTableValue[RowCapacity, oldpinsnum - 1];
            int newtablepinindex = 0;
            for (int oldpinindex = 0; oldpinindex < oldpinsnum; oldpinindex++)
            {
                if (oldpinindex != m_pins.IndexOf(name))
                {
                    for (int rowindex = 0; rowindex < NumRows; rowindex++)
                        m_table[rowindex, newtablepinindex] = oldTable[rowindex, oldpinindex];
                    newtablepinindex++;
                }
            }
            // delete from our pins list 
            m_pins.Remove(name);
        }
        #endregion

        #region Public Members

        /// <summary>
        /// true if truth table has been initialised 
        /// </summary>
        public bool IsInitialised { get { return m_table != null; } }

        /// <summary>
        /// Is the value in any row of a column an input
        /// </summary>
        public bool PinIsInput(int index)
        {
            // A negative index, such as -1 from an unknown name, is not checked here and fails in
            // the array access.
            if (m_table == null || index >= NumPins) return false;
            int numrows = NumRows;
            for (int i = 0; i < numrows; i++)
                if (this[i, index].IsInput)
                    return true;
            return false;
        }
        internal bool PinIsInput(string name)
        {
            int index = m_pins.IndexOf(name);
            return PinIsInput(index);
        }

        /// <summary>
        /// Returns the indices of all pins that are inputs
        /// </summary>
        public IEnumerable<int> InputPinIndices
        {
            get
            {
                IEnumerable<int> pinRange = Enumerable.Range(0, NumPins);
                // Lazily evaluated, so it reflects the table at the time it is enumerated.
                return pinRange.Where(i => PinIsInput(i));
            }
        }


        /// <summary>
        /// Is the value in any row of a column an output
        /// </summary>
        public bool PinIsOutput(int index)
		{
			if (m_table == null || index >= NumPins) return false;
            int numrows = NumRows;
            for (int i = 0; i < numrows; i++)
                if (this[i, index].IsOutput)
                    return true;
            return false;
		}
        internal bool PinIsOutput(string name)
        {
            int index = m_pins.IndexOf(name);
            return PinIsOutput(index);
        }

        /// <summary>
        /// Return a copy of a row for inspection 
        /// </summary>
        public TruthTableValue[] GetCopyOfRow(int index)
        {
            TruthTableValue[] rowOriginal = GetRow(index);
			TruthTableValue[] copy = new TruthTableValue[rowOriginal.Length];
            for (int n = 0; n < rowOriginal.Length; n++)
				copy[n] = new TruthTableValue(rowOriginal[n].Value);
            return copy;
        }

        /// <summary>
        /// change one value at rowNo and nodeindex to pinVal 
        /// </summary>
        public void OverwriteTruthTableElement(int rowNo, int nodeindex, TTPinVal pinVal)
        {
            // Changes the shared instance in place, so every row holding that object sees the new
            // value.
            this[rowNo, nodeindex].Value = pinVal;
        }
        #endregion
    }

    /// <summary>
    /// Compares rows by their pin values, not by the object references.
    /// </summary>
    public sealed class TruthTableRowEqualityComparer : IEqualityComparer<TruthTableValue[]>
    {
        public static TruthTableRowEqualityComparer Instance { get; } = new TruthTableRowEqualityComparer();

        private TruthTableRowEqualityComparer()
        {
        }

        public bool Equals(TruthTableValue[] x, TruthTableValue[] y)
        {
            if(x == null && y == null)
            {
                return true;
            }
            if(x == null && y != null)
            {
                return false;
            }
            if(y == null && x != null)
            {
                return false;
            }
            if(x.Length != y.Length)
            {
                return false;
            }

            int numPins = x.Length;
            for(int pinIndex = 0; pinIndex < numPins; pinIndex++)
            {
                // Null elements are not handled and throw.
                if (x[pinIndex].Value != y[pinIndex].Value)
                {
                    return false;
                }
            }

            return true;
        }

        public int GetHashCode(TruthTableValue[] row)
        {
            HashCode hash = new HashCode();
            for (int i = 0; i < row.Length; ++i)
            {
                hash.Add(row[i].Value.GetHashCode());
            }
            return hash.ToHashCode();
        }
    }
}
