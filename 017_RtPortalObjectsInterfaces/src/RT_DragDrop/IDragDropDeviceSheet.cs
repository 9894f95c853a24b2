/*
 * Declares a COM-visible, IUnknown-based drag-drop interface that adds a parameters string and
 * loaded and drawn flags to the shared drag-drop object. COM interop builds this interface's
 * vtable from its own declarations alone. The base members are therefore restated with new, in the
 * base order, so they fill the first slots. The added members follow them.
 */
#pragma warning disable 1591

namespace RT_DragDrop
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("9430DCFF-F1B8-410A-894E-0E1FFFE7D475")]
    public interface IDragDropDeviceSheet : IDragDropObject
    {
        // Properties:
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetCancelDragDrop();
        new nuint GetCursor();
        new uint GetDragImage();
        new nint GetSourceWindow();

        new void SetCancelDragDrop([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        new void SetCursor([System.Runtime.InteropServices.In]nuint argValue);
        new void SetDragImage([System.Runtime.InteropServices.In]uint argValue);
        new void SetSourceWindow([System.Runtime.InteropServices.In]nint argValue);

        new void SetCursorIndex([System.Runtime.InteropServices.In]int argValue);

        /// <summary>
        /// Returned as a BSTR, which the marshaller converts to a managed string and then frees.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDeviceSheetParameters();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetDeviceSheetLoaded();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetDeviceSheetDrawn();
        /// <summary>
        /// The setters take the same one-byte bool form (I1) as the getters, so both sides agree on
        /// its width.
        /// </summary>
        void SetDeviceSheetLoaded([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetDeviceSheetDrawn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    }
}
