/*
 * Declares an IUnknown-based COM interface for a shape's primitive kind and its red, green, blue
 * and alpha values. The colour is read and written one channel at a time, or read together through
 * GetColor's four out parameters. Members bind by order, so their sequence must match the native
 * vtable.
 */
using System.Runtime.InteropServices;
namespace RT_PCB3DInterface
{
    [Guid("9D977EFF-E2B8-45FD-BE30-939BA0997EFB"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_3DBaseShape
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
    }
}
