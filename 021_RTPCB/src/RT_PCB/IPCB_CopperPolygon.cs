/*
 * Declares a COM interface that exposes polygon geometry by count and index: vertex positions,
 * line and cap indices, and border vertices with a normal given as three byte components.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5F430BE3-B4AE-4666-B385-B9207B3783FD")]
    public interface IPCB_CopperPolygon
    {
        int VertexCount();
        /// <summary>
        /// Coordinates come back through out parameters as single-precision floats, so the caller
        /// supplies the variables that receive them.
        /// </summary>
        void GetVertex([In] int argIndex, out Single argCoordX, out Single argCoordY);
        int LineIndexCount();
        int GetLineIndex([In] int argIndex);
        int CapIndexCount();
        int GetCapIndex([In] int argIndex);
        int BorderVertexCount();
        void GetBorderVertex([In] int argIndex, out Single argCoordX, out Single argCoordY, out byte argNormalX, out byte argNormalY, out byte argNormalZ);
    }
}
