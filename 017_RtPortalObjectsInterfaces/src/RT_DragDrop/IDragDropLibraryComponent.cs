/*
 * Declares a COM-visible drag-drop interface for an item that carries footprint and symbol
 * parameters, plus loaded and drawn flags for each. The base drag-drop members come first, marked
 * new, because an IUnknown interface's vtable follows its own declaration order and does not take
 * in inherited members. Reordering or removing any line shifts every later slot for native
 * callers.
 */
#pragma warning disable 1591

namespace RT_DragDrop
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("1C4D2578-BBF0-4057-9890-23D82575612D")]
    public interface IDragDropLibraryComponent : IDragDropObject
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
        /// The caller must pass a StringBuilder with enough capacity. It is marshalled as a
        /// wide-character buffer that the callee writes into, and the text is read back from it
        /// after the call.
        /// </summary>
        void GetFootprintParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        void GetSymbolParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// Native callers bind by slot position, not by name, so the FootPrint spelling in these
        /// getters and the Footprint spelling in the setters make no difference across the
        /// boundary.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFootPrintDrawn();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolDrawn();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolLoaded();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetFootPrintLoaded();
        /// <summary>
        /// Each setter marks its bool In, so the value travels only from caller to callee, as a
        /// single byte.
        /// </summary>
        void SetFootprintLoaded([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetFootprintDrawn([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetSymbolDrawn([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetSymbolLoaded([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Returns the parameters as a BSTR instead of filling a caller-sized buffer, so no
        /// capacity has to be chosen in advance.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFootprintParametersSafe();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSymbolParametersSafe();
    }
}
