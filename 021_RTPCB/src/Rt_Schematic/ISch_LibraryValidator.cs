/*
 * Declares a single-method IUnknown-based COM interface; Validate returns nothing, so the list
 * interface passed in is the only out-channel in its signature.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace Rt_Schematic
{
    [ComVisible(true)]
    [Guid("DA4B77A1-B4C9-4334-8DDD-2581E8E47FAB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_LibraryValidator
    {
        void Validate(
            [MarshalAs(UnmanagedType.Interface)]IInterfaceList argChecksResult,
            Rt_ComponentValidation.TFileLessViolationKinds argErrorKinds);
    }
}
