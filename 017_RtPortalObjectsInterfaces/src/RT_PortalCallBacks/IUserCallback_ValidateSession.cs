/*
 * Declares a COM callback interface that hands its parameters to the caller as an interface list,
 * with IUnknown-based early binding.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PortalCallBacks {
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("9329A045-DD39-4AFC-B132-AB00A3B53F64")]
    public interface IUserCallback_ValidateSession {
        void DoNotUse_GetCall_0();

        /// <summary>
        /// The vtable layout follows declaration order, so moving GetParameters would make native
        /// callers invoke the wrong slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetParameters();
    }
}
