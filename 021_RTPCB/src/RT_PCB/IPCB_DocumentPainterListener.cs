/*
 * Declares the callbacks that an object passed to
 * IPCB_DocumentPainterView.SetDocumentPainterListener implements: drag, click, degree-of-freedom
 * change, camera pan, rotate and zoom, and meshing.
 */
using Basic;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("8B917390-A313-44F4-B1F0-50C869D9F4C4")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DocumentPainterListener
    {
        /// <summary>
        /// OnBeginDrag is the only callback here that returns a value, a double.
        /// </summary>
        double OnBeginDrag([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, TDegreeOfFreedom argDegreeOfFreedom);

        /// <summary>
        /// argP arrives as a raw pointer with no marshalling, so any access through it has to
        /// follow the unmanaged layout by hand.
        /// </summary>
        void OnCalculateDragDisplacement([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, TDegreeOfFreedom argDegreeOfFreedom, IntPtr argP);

        void OnClick([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, TDegreeOfFreedom argDegreeOfFreedom);

        void OnDragging([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim, TDegreeOfFreedom argDegreeOfFreedom, double argDist);

        void OnDegreeOfFreedomChanged(TDegreeOfFreedom argDegreeOfFreedom);

        void OnEndDrag([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim);

        void OnPan(double argLookAtX, double argLookAtY, double argLookAtZ);

        void OnPrimitivesMeshed();

        void OnRotate(double argRotationX, double argRotationY, double argRotationZ, double argRotationW);

        void OnZoom(double argZoomMultiplier);
    }
}
