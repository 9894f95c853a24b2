using RT_PCB;


namespace CSharpPlugin.PCBLoad
{
	// сегмент контура тела Extruded
	public class MBoardComponentBodyExtrudedShapeSegment
	{
		// тип сегмента
		public TPolySegmentType Kind { get; set; }


		// координаты вершины
		public int Vx { get; set; }
		public int Vy { get; set; }


		// параметры дуги
		public int Cx { get; set; }
		public int Cy { get; set; }
		public int Radius { get; set; }
		public float Angle1 { get; set; }
		public float Angle2 { get; set; }


		/// <summary>
		/// Vx and Vy hold the vertex; the centre, radius and angles are used only for arc segments,
		/// according to Kind.
		/// </summary>
		public MBoardComponentBodyExtrudedShapeSegment()
		{ }
	}
}
