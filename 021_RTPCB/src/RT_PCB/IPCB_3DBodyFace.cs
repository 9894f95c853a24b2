/*
 * Read-only COM view of one face: its part and face indices, and its triangles given as a count, a
 * start index and per-index lookups.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [Guid("A73E4765-1B22-471A-ABBC-B94882FCAC1C")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPCB_3DBodyFace
  {
    int PartIndex();
    int FaceIndex();
    int TriangleCount();
    int StartTriangleIndex();
    int GetTriangleIndex([In] int argIndex);
    void GetTriangleIndices([In] int argIndex, out int argVertex1Index, out int argVertex2Index, out int argVertex3Index);
  }
}
