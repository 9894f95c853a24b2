namespace ClipperLib
{
	/// <summary>
	/// Declaration order gives the numeric values, so inserting members shifts every later value.
	/// </summary>
	public enum PolyFillType { pftEvenOdd, pftNonZero, pftPositive, pftNegative };
	public enum ClipType { ctIntersection, ctUnion, ctDifference, ctXor };
	public enum PolyType { ptSubject, ptClip };
	//By far the most widely used winding rules for polygon filling are EvenOdd & NonZero (GDI, GDI+, XLib, OpenGL, Cairo, AGG, Quartz, SVG, Gr32)
	//Others rules include Positive, Negative and ABS_GTR_EQ_TWO (only in OpenGL)
	//see http://glprogramming.com/red/chapter11.html
  
	enum Direction { dRightToLeft, dLeftToRight };
	/// <summary>
	/// Internal enums are used only within the clipping library and stay out of its public surface.
	/// </summary>
	enum EdgeSide { esLeft, esRight };

	/// <summary>
	/// JoinType shapes corners when offsetting; EndType chooses whether paths are closed and how
	/// open ends are capped.
	/// </summary>
	public enum JoinType { jtSquare, jtRound, jtMiter };
	public enum EndType { etClosedPolygon, etClosedLine, etOpenButt, etOpenSquare, etOpenRound };
}
