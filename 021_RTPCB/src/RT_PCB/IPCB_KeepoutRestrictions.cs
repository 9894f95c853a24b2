/*
 * Declares the COM contract for reading and changing which kinds of object a keepout restricts.
 * The whole restriction set can be handled at once, or one boolean at a time for tracks, vias,
 * copper, SMD pads and through-hole pads. A final member tests a given primitive against the
 * restriction, and all calls bind by declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.CodeDom.Compiler;
using Basic;
using RT_Geometry;

namespace RT_PCB
{
    [Guid("82630347-52BE-4B07-8CDD-FCF14D10BE5D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_KeepoutRestrictions
    {
        TKeepoutRestrictionsSet GetState_KeepoutRestrictions();
        void SetState_KeepoutRestrictions([In] TKeepoutRestrictionsSet argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepoutForTrack();
        void SetState_IsKeepoutForTrack([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepoutForVia();
        void SetState_IsKeepoutForVia([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepoutForCopper();
        void SetState_IsKeepoutForCopper([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepoutForSMDPad();
        void SetState_IsKeepoutForSMDPad([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepoutForTHPad();
        void SetState_IsKeepoutForTHPad([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The primitive goes in as an interface pointer and the answer comes back as a one-byte
        /// bool; the setters above send their bool argument as one byte in the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsPrimitiveInKeepoutRestriction([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
    }
}
