/*
 * Declares a small IUnknown-based COM interface for reading a net's name and for reading or
 * writing its color as a raw 32-bit value.
 */
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    [ComVisible(true)]
    [Guid("D2B40A54-8748-44DC-B6D1-CE55EBF01B91")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INetInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string NetName();

        uint GetNetColor();

        void SetNetColor([In] uint argValue);
    }
}
