/*
 * Declares the COM interface for a pin pair: its name and colour, measured lengths, node and
 * primitive counts, total delay and its primitives. The primitives are fetched one at a time by
 * index, and GetState_PrimitivesCount gives how many there are.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("24EA3C2B-9A59-4E9C-A108-7FDD1AD6BE27")]
    public interface IPCB_PinPair
    {
        System.IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        System.String GetState_Name();
        /// <summary>
        /// The new name is passed as a BSTR and is input only.
        /// </summary>
        void SetState_Name([In][MarshalAs(UnmanagedType.BStr)] System.String argNewName);
        void SetState_Color(System.UInt32 argValue);
        /// <summary>
        /// Lengths are 64-bit integers, wider than the Int32 coordinates primitives take, and are
        /// returned without conversion.
        /// </summary>
        System.Int64 GetState_Length();
        System.Int64 GetState_UnroutedLength();
        System.Int32 GetState_PrimitivesCount();
        System.Int32 GetState_NodeCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetPrimitives(System.Int32 argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        System.String GetPinPairItemDisplayName([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrim);
        System.UInt32 GetState_Color();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive CastToPrimitive();
        void Rebuild();
        System.Int64 GetState_RoutedLength();
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean GetState_OverrideColorForDraw();
        void SetState_OverrideColorForDraw([MarshalAs(UnmanagedType.I1)] System.Boolean argValue);
        System.Int64 GetState_PinPackageLength();
        System.Double GetState_DelayTotal();
    }
}
