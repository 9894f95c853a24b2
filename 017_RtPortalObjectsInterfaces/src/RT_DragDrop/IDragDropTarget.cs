/*
 * Declares the COM interface a drop target implements to receive drag enter, over, leave, drop,
 * key press and paint calls.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace RT_DragDrop
{
    [ComVisible(true)]
    [GuidAttribute("A5CD292C-1BC2-415F-8E8D-3135940B1263")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropTarget
    {
        // Methods:
        void HandleDragOver([MarshalAs(UnmanagedType.Interface), In] IDragDropObject argDragDropInfo);
        void HandleDragDrop([MarshalAs(UnmanagedType.Interface), In] IDragDropObject argDragDropInfo);
        void HandleDragEnter([MarshalAs(UnmanagedType.Interface), In] IDragDropObject argDragDropInfo);
        void HandleDragLeave([MarshalAs(UnmanagedType.Interface), In] IDragDropObject argDragDropInfo);
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleKeyPress([MarshalAs(UnmanagedType.Interface), In] IDragDropObject argDragDropInfo, Int32 argKey, TShiftState argShift);
        void HandleDragPaint([MarshalAs(UnmanagedType.Interface), In] IDragDropObject argDragDropInfo, [In]TMsg argMsg);
    }
}
