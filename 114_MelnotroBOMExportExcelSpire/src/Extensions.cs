/*
 * Converts a Spire cell range's one-based first and last row and column into a PageColRow value
 * that bounds one page.
 */
using Spire.Xls;

namespace Melnotro.BOM.Export.Excel.Spire
{
	internal static class Extensions
	{
		public static PageColRow ToPageColRow(this CellRange range) => new PageColRow
		{
			StartRow = range.Row,
			EndRow = range.LastRow,
			StartCol = range.Column,
			EndCol = range.LastColumn,
		};
	}
}
