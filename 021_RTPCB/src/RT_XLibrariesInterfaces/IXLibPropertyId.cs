/*
 * Exposes the parts of a property identifier to COM callers as three BSTR strings: a type id, a
 * type extension id and a name.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{    
    [Guid("6988EB59-54A1-46E3-831D-512AAEC9562F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibPropertyId : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TypeId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TypeExtensionId();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
    }
}
