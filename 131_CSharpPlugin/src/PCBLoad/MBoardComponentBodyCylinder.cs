using SharpDX;


namespace CSharpPlugin.PCBLoad
{
	/// <summary>
	/// Radius and Height are integers in board units; the body is placed by Transform.
	/// </summary>
	public class MBoardComponentBodyCylinder
	{
		// радиус 3D-Цилиндра
		public int Radius { get; set; }
		// высота 3D-цилиндра
		public int Height { get; set; }

		// цвет 3D-цилиндра
		public uint Color { get; set; }
		public float Opacity { get; set; }

		// матрица преобразования тела
		public Matrix Transform { get; set; }


		public MBoardComponentBodyCylinder() { }
	}
}
