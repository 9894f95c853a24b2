/*
 * Gives each SourceGrid column header a comparer that sorts by that column first and then by every
 * other column, left to right, as tie-breakers. Column comparers come from one shared dictionary,
 * and columns without an entry get a DisplayStringCellComparer added the first time they are
 * needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SourceGrid;
using SourceGrid.Cells;
using MELMELIA.Collections;

namespace MELMELIA.Controls
{
	public static class GridExtensions
	{
		/// <summary>
		/// Sets all cell comparers to the default one which uses the strings that are being displayed.
		/// </summary>
		public static void SetDefaultCellComparers(this SourceGrid.Grid grid)
		{
			// A null map makes every column use the display-string comparer.
			grid.SetCellComparers(null);
		}

		public static void SetCellComparers(this SourceGrid.Grid grid, Dictionary<int, IComparer> cellComparers)
		{
			if (cellComparers == null)
			{
				cellComparers = new Dictionary<int, IComparer>();
			}

			// Only row 0 cells that are ColumnHeader instances get a comparer.
			foreach (int col in Enumerable.Range(0, grid.ColumnsCount))
			{
				var header = grid[0, col] as ColumnHeader;
				if (header != null)
				{
					// Every header shares the same dictionary, including the caller's own, so
					// default comparers added lazily become visible to all columns.
					header.SortComparer = new GridCellComparer(grid, col, cellComparers);
				}
			}
		}

		private class GridCellComparer : IComparer
		{
			private readonly int m_column;

			private readonly Grid m_grid;

			private readonly Dictionary<int, IComparer> m_cellComparers;

			public GridCellComparer(Grid grid, int column, Dictionary<int, IComparer> cellComparers)
			{
				m_column = column;
				m_grid = grid;
				m_cellComparers = cellComparers;
			}

			private IEnumerable<int> Columns()
			{
				// Puts the sort column first and keeps the others in order; with 4 columns and
				// m_column 2, the order is 2, 0, 1, 3.
				return Enumerable.Range(0, m_grid.ColumnsCount).Except(m_column).Prepend(m_column);
			}

			private IComparer GetCellComparer(int column)
			{
				if (!m_cellComparers.ContainsKey(column))
				{
					m_cellComparers[column] = new DisplayStringCellComparer();
				}
				return m_cellComparers[column];
			}

			int IComparer.Compare(object x, object y)
			{
				// x and y are cells, and only their row indexes are used to look up cells in the
				// other columns.
				int xRow = (x as Cell).Row.Index;
				int yRow = (y as Cell).Row.Index;

				// Attempts to compare cells in each column in turn, processing the primary column first
				foreach (int i in Columns())
				{
					// The first column where the two rows differ decides the order; if every
					// column ties, the result is 0.
					int result = GetCellComparer(i).Compare(m_grid[xRow, i], m_grid[yRow, i]);
					if (result != 0)
					{
						return result;
					}
				}

				return 0;
			}
		}
	}
}
