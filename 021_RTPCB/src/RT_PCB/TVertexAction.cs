/*
 * Names three vertex edit actions as byte codes 0 to 2.
 */
namespace RT_PCB
{
    public enum TVertexAction : byte
    {
        eDeform = 0,
        eScale = 1,
        eSmooth = 2,
    }
}
