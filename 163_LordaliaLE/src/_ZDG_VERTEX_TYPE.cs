/*
 * Vertex kinds: 0 marks a plain point, 1 an arc.
 */
namespace Lordalia.LE
{
	public enum _ZDG_VERTEX_TYPE
	{
		ZDG_VERTEX_POINT = 0,
		ZDG_VERTEX_ARC = 1
	}
}
