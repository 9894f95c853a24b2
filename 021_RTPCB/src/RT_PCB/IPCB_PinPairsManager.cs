/*
 * Declares the COM interface for the pin-pair manager. Through it, managed code can create pin
 * pairs from a pin list or a descriptor string, delete them, count and index them, find the pair
 * holding a primitive, swap two pins, assign a class and build tie points. Strings cross as BSTRs
 * and objects cross as interface pointers.
 */
using rt_basic;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The interface derives from IUnknown only, so its methods are bound by vtable slot. Their
    /// declaration order must match the native side and must not be changed.
    /// </summary>
    [ComVisible(true)]
    [Guid("9A1C7AE6-4D12-458F-ACAD-CB26B36F749C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_PinPairsManager
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PinPair CreateFromPins([In, MarshalAs(UnmanagedType.Interface)] IInterfaceList argPins);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PinPair CreateFromPinsDescriptors([In, MarshalAs(UnmanagedType.BStr)] string argPins);
        void Delete([In, MarshalAs(UnmanagedType.Interface)] IPCB_PinPair argPinPair);
        void InvalidateAll();
        int GetState_PinPairsCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PinPair GetState_PinPairs(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PinPair GetPinPairOf([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        long StateID();
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList SwapPins([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPinA, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPinB, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Net argOldNetA, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Net argOldNetB);
        void AssignPinPairClass([MarshalAs(UnmanagedType.Interface)] IInterfaceList argPinPairs, [MarshalAs(UnmanagedType.BStr)] string argClassName);
        /// <summary>
        /// The result is marshaled as a one-byte value, not the default four-byte Boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanCreateTiePoints([MarshalAs(UnmanagedType.Interface)] IInterfaceList argPinPairs);
        [return: MarshalAs(UnmanagedType.Interface)]
        IInterfaceList CreateTiePoints([MarshalAs(UnmanagedType.Interface)] IInterfaceList argPinPairs);
    }
}
