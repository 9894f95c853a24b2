/*
 * Declares one library parameter as a name, a value and a one-byte visibility flag.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_IntegratedLibrary
{
    [Guid("96BE4816-EDF9-44A3-8AB7-56AD0EEB5E9F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ILibraryParameterData
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        String Name();
        [return: MarshalAs(UnmanagedType.BStr)]
        String Value();
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsVisible();
    }
}
