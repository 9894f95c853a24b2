/*
 * Declares an IUnknown-based COM interface for a mesh whose vertices are addressed by position,
 * each carrying X, Y, Z and NX, NY, NZ components. Its first twelve members repeat
 * IPCB_3DBaseShape, because COM interop lays out the vtable only from the members declared on this
 * interface. Moving them would shift every slot that follows.
 */
using System;
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("A0CDFCF7-188F-4576-A87A-676831EF128F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DSimpleMesh : IPCB_3DBaseShape
    {
        T3DPrimitiveKind GetState_PrimitiveKind();
        float GetState_ColorRed();
        float GetState_ColorGreen();
        float GetState_ColorBlue();
        float GetState_Alpha();
        void SetState_PrimitiveKind(T3DPrimitiveKind argValue);
        void SetState_ColorRed(float argValue);
        void SetState_ColorGreen(float argValue);
        void SetState_ColorBlue(float argValue);
        void SetState_Alpha(float argValue);
        void CopyTo([MarshalAs(UnmanagedType.Interface)] object argOther);
        void GetColor(out float argR, out float argG, out float argB, out float arg);
        float GetState_VertexX(int argPos);
        float GetState_VertexY(int argPos);
        float GetState_VertexZ(int argPos);
        float GetState_VertexNX(int argPos);
        float GetState_VertexNY(int argPos);
        float GetState_VertexNZ(int argPos);
        int GetState_Count();
        void SetState_Count(int argValue);
        void SetState_VertexX(int argPos, float argValue);
        void SetState_VertexY(int argPos, float argValue);
        void SetState_VertexZ(int argPos, float argValue);
        void SetState_VertexNX(int argPos, float argValue);
        void SetState_VertexNY(int argPos, float argValue);
        void SetState_VertexNZ(int argPos, float argValue);
        /// <summary>
        /// Sets all six components of one vertex in a single call rather than six per-component
        /// calls; GetVertex below reads them back the same way.
        /// </summary>
        void SetVertex(int argPos, float argX, float argY, float argZ, float argNX, float argNY, float argNZ);
        void GetBounds(out float argMinX, out float argMinY, out float argMinZ, out float argMaxX, out float argMaxY, out float argMaxZ);
        /// <summary>
        /// Two entries expose the vertex buffer's address: as IntPtr here, and as a 64-bit long in
        /// GetVertexBufferPointer.
        /// </summary>
        IntPtr GetVertexBuffer();
        void GetVertex(int argPos, out float argX, out float argY, out float argZ, out float argNX, out float argNY, out float argNZ);
        long GetVertexBufferPointer();
    }
}
