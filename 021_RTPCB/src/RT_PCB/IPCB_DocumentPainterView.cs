/*
 * Declares the COM interface for a board view. Through it, managed code sets the board, variant,
 * bounds and camera, selects and focuses primitives, forwards keys and zoom steps, saves and
 * restores the view configuration as strings, and registers a listener.
 */
using RT_DXP;
using RT_Workspace;
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    [Guid("2D71D0B9-7D7F-40BC-90F2-33B41034A4F0")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_DocumentPainterView
    {
        void AddOrUpdatePrim([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim);

        void ClearSelection();

        rt_basic.TRect ClientRect();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive FocusedPrimitive();

        void FocusPrimitive([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ViewConfigAsString(out string argConfigType, out string argConfig);

        /// <summary>
        /// argKey is passed by ref, so the view can write a different key code back into the
        /// caller's variable.
        /// </summary>
        void KeyDown(ref ushort argKey, rt_basic.TShiftState argShift);

        [return: MarshalAs(UnmanagedType.I1)]
        bool RunLayerConfigurationDialog();

        /// <summary>
        /// UnmanagedType.Bool sends a four-byte Win32 BOOL here and in SetInteractive, unlike the
        /// one-byte I1 used for the bool returns.
        /// </summary>
        void ShowFloorShadow([MarshalAs(UnmanagedType.Bool)] bool argEnabled);

        void SelectPrimitive([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrim);

        void SetBoard([In, MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetBounds(int argLeft, int argTop, int argWidth, int argHeight);

        /// <summary>
        /// These eight values have the same names and order as the parameters of the listener's
        /// OnPan, OnRotate and OnZoom taken together.
        /// </summary>
        void SetCameraAngle(double argLookAtX, double argLookAtY, double argLookAtZ, double argRotationX, double argRotationY, double argRotationZ, double argRotationW, double argZoomMultiplier);

        void SetDegreeOfFreedom(TDegreeOfFreedom argDegreeOfFreedom);

        void SetDocumentPainterListener([In, MarshalAs(UnmanagedType.Interface)] IPCB_DocumentPainterListener argCameraMoveListener);

        void SetInteractive([MarshalAs(UnmanagedType.Bool)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_ViewConfigFromString([In] string argConfigType, [In] string argConfig);

        void SetVariant([MarshalAs(UnmanagedType.Interface)] IProjectVariant argVariant);

        void Zoom(int argDelta);
    }
}
