/*
 * Declares a single-method IUnknown-based COM interface. Validate receives the violation kinds and
 * an interface list, and the list is passed as a COM interface pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Workspace
{
    [Guid("E80FB569-B797-4725-A10A-96765F39F47E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IValidationSupport
    {
        void Validate(Rt_ComponentValidation.TFileLessViolationKinds argFileLessViolationKinds, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argResult);
    }
}
