using System.Collections.Generic;
using System.Windows.Forms;

namespace MELMELIA.Controls;

/// <summary>
/// <see cref="DataGridView"/> helper methods
/// </summary>
public static class DataGridViewExtensions
{
	/// <summary>
	/// Get an index of a column with a specific header text, or -1 if not found
	/// </summary>
	public static int GetColumnIndexWithHeader( this DataGridView gridView, string headerText )
	{
		// The first match in column-collection order wins when headers repeat.
		foreach( DataGridViewColumn col in gridView.Columns )
		{
			if( col.HeaderText == headerText )
			{
				return col.Index;
			}
		}

		return -1;
	}

	public static IEnumerable<int> GetRowsContaining( this DataGridView grid, int colIdx, object value )
	{
		// An index past the last column yields nothing; a negative index is not checked.
		if( colIdx < grid.ColumnCount )
		{
			for( int r = 0; r < grid.Rows.Count; r++ )
			{
				// object.Equals is used, so boxed values compare by value, but an int never equals
				// a long.
				if( Equals( grid.Rows[ r ].Cells[ colIdx ].Value, value ) )
				{
					yield return r;
				}
			}
		}
	}
}
