/*
 * Declares a COM callback interface that hands its parameters to the caller as an interface list,
 * with IUnknown-based early binding.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PortalCallBacks {
    [Guid("70DAD599-5D3B-40BB-9915-F8031A8BBB98")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserCallback_ValidateLicenseLease {
        void DoNotUse_GetCall_0();

        /// <summary>
        /// Declaration order fixes the vtable slots, so GetParameters must stay after the first
        /// method for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetParameters();
    }
}
