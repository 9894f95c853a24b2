/*
 * Declares the COM contract for a native component preview view that managed code drives. A
 * component is loaded either from an object handle or from a pattern and library path. Callers
 * then adjust the camera, the visible layers and the view rectangle, and RefreshView redraws.
 * KeyDown and MouseWheel forward input, and the two Register methods hand callback objects to the
 * view.
 */
using System;
using System.Runtime.InteropServices;
using RT_Workspace;
using Basic;

namespace RT_PCB
{
    [ComVisible(true)]
    [Guid("F2CBDF3D-C835-4CBC-9277-F8720D0C73F7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ComponentPainterView
    {

        /// <summary>
        /// The two SetComponentByHandle overloads fill separate vtable slots in declaration order,
        /// so swapping them would send a board component to the library-component method.
        /// </summary>
        void SetComponentByHandle([In, MarshalAs(UnmanagedType.Interface)] IPCB_Component argComponent);

        void SetComponentByHandle([In, MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent);

        void SetVariantOption([In, MarshalAs(UnmanagedType.Interface)] RT_Workspace.IVariantOption argVariantOption);

        void SetCameraAngle(double argLookAtX, double argLookAtY, double argLookAtZ, double argRotationX, double argRotationY, double argRotationZ, double argRotationW, double argZoomMultiplier);

        void SetComponentByPath(string argPattern, string argLibraryPath);

        IPCB_Board GetDummyBoard();

        void SetVisibleLayer(TV7_Layer argLayer, [MarshalAs(UnmanagedType.I1)] Boolean argbState);

        void SetAllLayersVisibilityState([MarshalAs(UnmanagedType.I1)] Boolean argVisible);

        void SetDirectXMode();

        void SetViewRect(Int32 argLowX, Int32 argLowY, Int32 argHighX, Int32 argHighY);

        void RegisterGOMouseHoverHandler([MarshalAs(UnmanagedType.Interface)] IPCB_GOMouseHoverHandler argGraphicalObjectMouseHoverHandler);

        /// <summary>
        /// argKey is passed by reference, so the view may change the key code the caller sees after
        /// the call returns.
        /// </summary>
        void KeyDown(ref ushort argKey, rt_basic.TShiftState argShift);

        void RefreshView();

        /// <summary>
        /// argHandled returns as a one-byte boolean that the view may set to report that it
        /// consumed the wheel event.
        /// </summary>
        void MouseWheel(IntPtr argSender, rt_basic.TShiftState argShift, Int32 argWheelDelta, TPoint argMousePos, [MarshalAs(UnmanagedType.I1)] ref Boolean argHandled);


        void ClearGraphicalObjects();

        void SetCamera(Int32 argLowX, Int32 argLowY, Int32 argHighX, Int32 argHighY);

        void ConfigView(String argParameters);

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetIs3D();

        [return: MarshalAs(UnmanagedType.I1)]
        Boolean GetIsItemNotFound();

        void Register3DChangedHandler([MarshalAs(UnmanagedType.Interface)] IPCB_ComponentPainter3DChangedHandler argIs3DChangedHandler);


	
}
}
