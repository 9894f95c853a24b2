/*
 * Plain float value types for 4D and 3D vectors, a quaternion and a 4×4 matrix; C# structs default
 * to sequential layout, so declaration order is memory order.
 */
namespace D3DX9
{
    public struct TD3DXVector4
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }

    public struct TD3DXQuaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }

    public struct TD3DXVector3
    {
        public float x;
        public float y;
        public float z;
    }

    /// <summary>
    /// Sixteen floats named _RC for row R and column C, declared row by row, so _11 to _14 form the
    /// first row.
    /// </summary>
    public struct TD3DXMatrix
    {
        public float _11;
        public float _12;
        public float _13;
        public float _14;
        public float _21;
        public float _22;
        public float _23;
        public float _24;
        public float _31;
        public float _32;
        public float _33;
        public float _34;
        public float _41;
        public float _42;
        public float _43;
        public float _44;
    }
}
