/*
 * Declares a COM-visible, IUnknown-based contract with two members, Replicate and CopyTo, each of
 * which passes an IEDM_Object as a COM interface pointer.
 */
namespace Rt_EDMS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("30523C74-AFBD-4E52-8068-06C99F1BCF69"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_Object
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IEDM_Object Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
    }
}
