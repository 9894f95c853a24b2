/*
 * Declares an IUnknown-based COM interface for an invocable handler that can be invoked with or
 * without an argument and describes itself through BSTR strings. It also exposes two key and
 * shift-state pairs, and CanHandle takes a key and a shift state and returns a one-byte bool.
 */
namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    [ComVisible(true), Guid("67F673C6-F133-473A-8679-547479D8806D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHandlerInfo
    {
        void Invoke();
        /// <summary>
        /// The two Invoke overloads are distinct COM members with their own slots; this one passes
        /// its argument as an interface pointer.
        /// </summary>
        void Invoke([In, MarshalAs(UnmanagedType.Interface)]object argArg);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPLID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        int GetKey();
        rt_basic.TShiftState GetShift();
        int GetKey2();
        rt_basic.TShiftState GetShift2();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetShortcutText();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanHandle(int argKey, rt_basic.TShiftState argShiftState);
        /// <summary>
        /// IsSameHandler receives the other IHandlerInfo as an [In] interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSameHandler([In, MarshalAs(UnmanagedType.Interface)]IHandlerInfo argHandlerInfo);
    }
}
