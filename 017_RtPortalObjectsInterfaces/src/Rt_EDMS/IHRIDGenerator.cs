/*
 * COM contract for a generator of HRID strings for items and revisions. The revision calls take
 * the owning item id as input, and every string crosses the boundary as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("0A5FCB7B-7894-41A2-AFD9-DDB3EFE5D1E6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IHRIDGenerator
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GeneratorName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewItemHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewRevisionHRID([In, MarshalAs(UnmanagedType.BStr)] string argItemId);
        [return: MarshalAs(UnmanagedType.BStr)]
        string SelectItemHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string SelectRevisionHRID([In, MarshalAs(UnmanagedType.BStr)] string argItemId);
        /// <summary>
        /// SelectItemRevision returns both strings through out parameters rather than a return
        /// value, so the native side writes two BSTRs.
        /// </summary>
        void SelectItemRevision([Out, MarshalAs(UnmanagedType.BStr)] out string argItem, [Out, MarshalAs(UnmanagedType.BStr)] out string argRevision);
    }
}
