/*
 * COM contract for a registry that maps a content-type string to an IHRIDGenerator. Add stores a
 * generator under a content type, and Get looks one up by the same key.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("85786160-E9B8-4833-B375-7C22FEABA3D6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IGeneratorRegistry
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IHRIDGenerator Get([In, MarshalAs(UnmanagedType.BStr)] string argContentType);
        void Add([In, MarshalAs(UnmanagedType.BStr)] string argContentType, [MarshalAs(UnmanagedType.Interface), In] IHRIDGenerator argGenerator);
    }
}
