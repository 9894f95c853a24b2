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
        [return: MarshalAs(UnmanagedType.I1)]
        bool InDocumentLoading([MarshalAs(UnmanagedType.BStr)] string documentFullPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsDocument([MarshalAs(UnmanagedType.BStr)] string documentId, Guid interfaceId, out object document);
        void LoadDocumentByPath([MarshalAs(UnmanagedType.BStr)] string documentFullPath);
    }
}
