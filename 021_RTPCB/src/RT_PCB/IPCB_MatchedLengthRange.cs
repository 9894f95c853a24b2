/*
 * Declares a COM interface for reading a matched-length range. It exposes the driver rule's name
 * as a BSTR, clipped target start and stop integers, a one-byte validity flag, and the driver
 * rule's constraint object.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5E7A40BD-CFEA-4904-80CC-228BDD8CE886")]
    public interface IPCB_MatchedLengthRange
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string DriverRule_Name();
        int GetState_ClippedTargetRangeStart();
        int GetState_ClippedTargetRangeStop();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RangeValid();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_MatchedNetLengthsConstraint GetState_DriverRule();
    }
}
