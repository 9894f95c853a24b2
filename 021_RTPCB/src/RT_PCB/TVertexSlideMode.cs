/*
 * Names two vertex slide modes and a move mode as byte codes 0 to 2.
 */
namespace RT_PCB
{
    public enum TVertexSlideMode : byte
    {
        eVertexSlideToEdge = 0,
        eVertexSlideToArc = 1,
        eVertexMove = 2,
    }
}
