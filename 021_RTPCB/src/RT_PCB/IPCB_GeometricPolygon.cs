/*
 * Declares a COM handle on a polygon made of indexed contours. GetState_Count bounds the index
 * that GetState_Contour, GetState_IsHole and SetState_IsHole take. The Add methods each return a
 * contour, and Replicate returns a separate polygon interface.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("91C15602-8DB1-4BCD-88D7-03202751ABFC")]
    public interface IPCB_GeometricPolygon
    {
        int GetState_Count();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Contour GetState_Contour(int argI);

        /// <summary>
        ///  IsHole == Void, Cutout
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHole(int argI);

        /// <summary>
        /// The polygon comes back as a raw IntPtr, not a wrapped interface, so the marshaller gives
        /// the caller no reference counting or type check on it.
        /// </summary>
        IntPtr GetState_Polygon();

        void SetState_IsHole(int argI,
                [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The hole flag can be given in this call, or set afterwards by index through
        /// SetState_IsHole.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
       IPCB_Contour AddContourIsHole(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour,
            [MarshalAs(UnmanagedType.I1)] bool argIsHole);

        [return: MarshalAs(UnmanagedType.Interface)]
       IPCB_Contour AddContour(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Contour AddEmptyContour();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon Replicate();

        double GetState_Area();
    }
}
