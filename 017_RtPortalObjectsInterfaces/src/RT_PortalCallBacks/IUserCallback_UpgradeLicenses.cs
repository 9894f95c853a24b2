/*
 * Declares a COM callback interface that hands its parameters to the caller as an interface list,
 * with IUnknown-based early binding.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PortalCallBacks {
    [ComVisible(true)]
    [Guid("0F98197D-DDAE-41B1-A710-579EC00A43B4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserCallback_UpgradeLicenses {
        void DoNotUse_GetCall_0();

        /// <summary>
        /// GetParameters sits in the second custom vtable slot, so reordering these members breaks
        /// native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetParameters();
    }
}
