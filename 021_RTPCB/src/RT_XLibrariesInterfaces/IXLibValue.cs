/*
 * Represents one value for COM callers. It gives the value's type name, serialization method and
 * string form, a dimension with a double standard value, and a read-only list and an entity
 * reference as interface pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_XLibrariesInterfaces
{    
    [Guid("E61FD3FE-6A38-49A6-B61F-F871930A45F1"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IXLibValue : IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TypeName();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SerMethod();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_StrVal();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Dimension();

        /// <summary>
        /// A double is blittable, so it crosses the COM boundary as a plain eight-byte value with
        /// no MarshalAs.
        /// </summary>
        double GetState_DimStdValue();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibReadOnlyList GetState_List();

        [return: MarshalAs(UnmanagedType.Interface)]
        IXLibEntityReference GetState_EntityReference();
    }
}
