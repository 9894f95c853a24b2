/*
 * Defines an IUnknown-based COM interface for a counted, index-addressed collection of
 * ISchDocument references that callers can add to, remove from or clear.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("33B19B62-E108-4991-A030-6049554E5087")]
    public interface ISchDocumentCollection
    {
        int GetCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument(int argIndex);
        void AddDocument([MarshalAs(UnmanagedType.Interface)] ISchDocument argBoard);
        void RemoveDocument([MarshalAs(UnmanagedType.Interface)] ISchDocument argBoard);
        void Clear();
    }
}
