/*
 * COM view of a triangulated 3D body. It exposes vertices and triangles, faces and parts that
 * group triangles, a bounding box, ray casting, and Clone and Assign for copying. Part-level calls
 * take a part index and give face counts, face indices and a triangle range.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [Guid("9ED3FCD7-A301-4BDF-8826-4B49CD37E834")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPCB_3DBody
  {
    int VertexCount();
    /// <summary>
    /// Each vertex comes back as three float coordinates, three byte normal components and four
    /// byte color channels.
    /// </summary>
    void GetVertex(int argIndex, out float argX, out float argY, out float argZ, out byte argNormalX, out byte argNormalY, out byte argNormalZ, out byte argColorR, out byte argColorG, out byte argColorB, out byte argColorA);
    int TriangleCount();
    /// <summary>
    /// Gives three vertex indices for the given triangle index.
    /// </summary>
    void GetTriangleIndices(int argTriangleIndex, out int argVertex1Index, out int argVertex2Index, out int argVertex3Index);
    int FaceCount();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_3DBodyFace GetFace(int argIndex);
    int PartsCount();
    int GetPartIndex(int argIndex);
    int FaceCountForPart([In] int argPartIndex);
    int GetFaceForPart([In] int argPartIndex, int argFaceIndex);
    /// <summary>
    /// These parameterless members keep their vtable slots, so GetPartTriangleRange and the later
    /// methods stay at the positions the native object uses.
    /// </summary>
    void DoNotUse_GetNameOfPart_10();
    void DoNotUse_FindPart_11();
    /// <summary>
    /// The out parameters give a start triangle index and a count for one part.
    /// </summary>
    void GetPartTriangleRange([In] int argPartIndex, out int argStartTriangleIndex, out int argTrinaglesCount);
    void GetAABB(out float argLowX, out float argLowY, out float argLowZ, out float argHighX, out float argHighY, out float argHighZ);
    /// <summary>
    /// Takes a ray as three origin floats and three direction floats and returns an
    /// IPCB_3DBodyHitInfo interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_3DBodyHitInfo RayCast([In] float argRayOriginX, [In] float argRayOriginY, [In] float argRayOriginZ, [In] float argRayDirX, [In] float argRayDirY, [In] float argRayDirZ);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_3DBody Clone();
    void Assign([MarshalAs(UnmanagedType.Interface)] IPCB_3DBody argSource);
  }
}
