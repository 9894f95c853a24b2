/*
 * Holds one settable Geometry value whose type T must be a struct.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
	public class GeometryBehaviour<T> where T : struct
	{
		public T Geometry { get; set; }
	}
}
