using System;
using System.Runtime.InteropServices;

// Host types of Rt_UnifiedDataModel that the parts refer to; members are those the code calls.
namespace Rt_UnifiedDataModel
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUnifiedDataModel
    {
        void BeginRead();
        void EndRead();
        void SupportsDocumentInterface([MarshalAs(UnmanagedType.BStr)] string argValue0, out object argObj);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsInterface([MarshalAs(UnmanagedType.BStr)] string argValue0, out object argSchComponentObj);
    }
}
