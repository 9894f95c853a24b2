/*
 * Value record pairing a segment name, length, cell table and line.
 */
namespace MELMELIA.Bsdl.Parser
{
	internal readonly record struct BoundarySegment(string Name, uint Length, CellTable Cells, int LineNo = 0)
	{
		/// <summary>
		/// Unnamed segment with zero length and line number.
		/// </summary>
		public static BoundarySegment CreateSingle(CellTable cells) => new BoundarySegment("", 0, cells);
	}
}
