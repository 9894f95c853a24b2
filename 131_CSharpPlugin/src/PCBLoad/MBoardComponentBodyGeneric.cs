using SharpDX;


namespace CSharpPlugin.PCBLoad
{
	// тело компонента из 3D-модели
	public class MBoardComponentBodyGeneric
	{
		// идентификатор 3D-модели
		public uint ModelID { get; set; }
		// матрица преобразования
		public Matrix Transform { get; set; }


		/// <summary>
		/// Model ID must match a key in the part's C3DData or STEPData to stay loaded.
		/// </summary>
		public MBoardComponentBodyGeneric()
		{ }
	}
}
