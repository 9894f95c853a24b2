/*
 * Exposes a polygon through COM as a vertex count plus GetVertex, which returns one vertex's X and
 * Y as floats through out parameters.
 */
namespace SCHInterfaces
{

    using System;
    using System.Runtime.InteropServices;
    using System.Security;


    [ComVisible(true), Guid("A9564EF7-3354-47EB-94A0-F04CB95DFEBC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGeomertyPolygon2D
    {
        int VertexCount();
        void GetVertex([In] int argIndex, out float argCoordX, out float argCoordY);
    }
}
