/*
 * Declares the COM interface that hands out one layer's geometry as flat numbers: uni shapes, arcs
 * and copper polygons, each split into cutout and non-cutout sets, plus meshes. Uni shapes, arcs
 * and polygons follow one pattern: read the count for a cutout flag, then call the item method
 * with that same flag for each index and receive its values through out parameters. Those three
 * kinds return a low and high z and a color object. Polygons add a 3×3 matrix, and meshes return a
 * source body, a texture and a 4×4 matrix.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("87E3036C-164C-4702-B5E7-C8521B81AE3C")]
    public interface IPCB_GeometryLayerData
    {
        // Uni
        int UniCount(
            bool argIsCutout);

        /// <summary>
        /// Out parameters need no buffer from the caller; each float and int is copied back after
        /// the call returns.
        /// </summary>
        void Uni(
            bool argIsCutout,
            int argIndex,
            out float argPosX,
         out float argPosY,
         out float argDirX,
         out float argDirY,
         out float argSizeX,
         out float argSizeY,
         out float argRadius,
         out int argLowZ,
         out int argHighZ,
            [MarshalAs(UnmanagedType.Interface)] out IPCB_ColorID argColorID);

        // Arc
        int ArcCount(
            bool argIsCutout);

        /// <summary>
        /// The arc's angles arrive as a start and end pair of floats, and this interface states no
        /// unit for them.
        /// </summary>
        void Arc(
            bool argIsCutout,
            int argIndex,
            out float argCenterX,
            out float argCenterY,
            out float argngleStart,
            out float argngleEnd,
            out float argRadius,
            out float argWidth,
            out int argLowZ,
            out int argHighZ,
            [MarshalAs(UnmanagedType.Interface)] out IPCB_ColorID argColorID);

        // Poly
        int PolyCount(bool argIsCutout);

        /// <summary>
        /// argm00 to argm22 carry nine floats, a 3×3 matrix by their index digits. argIsCore and
        /// argOutline come back as one-byte flags.
        /// </summary>
        void Poly(
            bool argIsCutout,
            int argIndex,
            [MarshalAs(UnmanagedType.Interface)] out IPCB_CopperPolygon argCopperPoly,
            [MarshalAs(UnmanagedType.I1)] out bool argIsCore,
            [MarshalAs(UnmanagedType.I1)] out bool argOutline,
            out float argm00,
        out float argm01,
        out float argm02,
        out float argm10,
        out float argm11,
        out float argm12,
        out float argm20,
        out float argm21,
        out float argm22,
            out int argLowZ, 
            out int argHighZ,
            [MarshalAs(UnmanagedType.Interface)] out IPCB_ColorID argColorID);
        // Mesh
        int MeshCount();

        /// <summary>
        /// Meshes have no cutout split, so MeshCount takes no argument. The sixteen floats argm00
        /// to argm33 form a 4×4 matrix by their digits, and unlike the other kinds a mesh returns
        /// no z range or color.
        /// </summary>
        void Mesh(
            int argIndex,
            [MarshalAs(UnmanagedType.Interface)] out IPCB_3DBody argSrcBody,
            [MarshalAs(UnmanagedType.Interface)] out IPCB_Texture argTexture,
            out float argm00,
            out float argm01,
            out float argm02,
            out float argm03,
            out float argm10,
            out float argm11,
            out float argm12,
            out float argm13,
            out float argm20,
            out float argm21,
            out float argm22,
            out float argm23,
            out float argm30,
            out float argm31,
            out float argm32,
            out float argm33);
    }
}
