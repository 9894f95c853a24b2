using SharpDX;
using System.Collections.Generic;


namespace CSharpPlugin.PCBLoad
{
	// тело компонента Extruded
	public class MBoardComponentBodyExtruded
	{
		// сегменты контура
		public List<MBoardComponentBodyExtrudedShapeSegment> Segments { get; set; }


		// диапазон по Z
		public int MinZ { get; set; }
		public int MaxZ { get; set; }


		// цвет тела
		public uint Color { get; set; }
		public float Opacity { get; set; }

		// матрица преобразования
		public Matrix Transform { get; set; }


		/// <summary>
		/// Segments is left null here; MinZ and MaxZ give the extrusion height range.
		/// </summary>
		public MBoardComponentBodyExtruded()
		{ ; }
	}
}
