/*
 * Declares a COM interface with three methods. Each takes an IPCB_Primitive and returns a BSTR
 * string giving that primitive's detail, identifier or layer.
 */
using RT_PCB;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [ComVisible(true)]
    [Guid("FDB3B006-4E72-4DF6-9522-96D41326A615")]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IBrowsePrimitives
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PrimitiveDetail([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PrimitiveIdentifier([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PrimitiveLayer([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
    }
}
