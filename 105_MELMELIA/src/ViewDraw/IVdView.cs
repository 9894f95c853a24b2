/*
 * Declares a COM interface for a view with a single Refresh method, which goes to the COM object
 * under DispId 6.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [ComImport]
    [TypeIdentifier]
    [Guid("0892A013-86BC-11CE-8238-00001B4D36B5")]
    public interface IVdView
    {
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Refresh();
    }
}
