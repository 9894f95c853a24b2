/*
 * Names the four 3D primitive kinds as byte codes 0 to 3.
 */
namespace RT_PCB3DInterface
{
    public enum T3DPrimitiveKind : byte
    {
        e3DPrim_TriangleMesh = 0,
        e3DPrim_Extruded = 1,
        e3DPrim_Cylinder = 2,
        e3DPrim_Sphere = 3,
    }
}
