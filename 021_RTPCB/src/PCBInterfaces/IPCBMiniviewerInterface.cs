/*
 * COM interface for a miniviewer. Callers push it zoom, client and window rectangles, visible
 * layers, a graphical interface, a flip flag and a board. They then invalidate its cache or redraw
 * it, or run a magnifier.
 */
using System;
using System.Runtime.InteropServices;
using RT_PCB;

namespace PCBInterfaces
{
    [Guid("1402AEE7-F0B7-4D00-BD84-52EB68A0EA36")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBMiniviewerInterface
    {
        void SetState_ViewZoomMult(float argValue);
        void SetState_ViewClientRect(rt_basic.TRect argValue);
        /// <summary>
        /// The window rectangle is passed as four separate integers, while SetState_ViewClientRect
        /// takes a TRect.
        /// </summary>
        void SetState_ViewWindowCoordRect(int argLx, int argLy, int argHx, int argHy);
        void SetState_VisibleLayers([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argValue);
        void SetState_GraphicalInterface([MarshalAs(UnmanagedType.Interface)] object argGraphicalInterface);
        /// <summary>
        /// The flip flag is marshaled as a one-byte value rather than the default four-byte BOOL.
        /// </summary>
        void SetState_BoardFlip([MarshalAs(UnmanagedType.I1)] bool argValue);
        void InvalidateViewCache();
        void Invalidate();
        /// <summary>
        /// Magnification is passed by reference, so the implementation can both read it and write a
        /// new value back to the caller.
        /// </summary>
        void RunMagnifier(ref double argMagnification);
        void SetBoard([MarshalAs(UnmanagedType.Interface), In] IPCB_Board2 argBoard);
    }
}
