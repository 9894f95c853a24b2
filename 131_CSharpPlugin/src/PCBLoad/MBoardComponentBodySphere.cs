using SharpDX;


namespace CSharpPlugin.PCBLoad
{
	/// <summary>
	/// Radius is an integer in board units; the body is placed by Transform.
	/// </summary>
	public class MBoardComponentBodySphere
	{
		// радиус 3D-сферы
		public int Radius { get; set; }

		// цвет 3D-сферы
		public uint Color { get; set; }
		public float Opacity { get; set; }

		// матрица преобразования тела
		public Matrix Transform { get; set; }


		public MBoardComponentBodySphere() { }
	}
}
