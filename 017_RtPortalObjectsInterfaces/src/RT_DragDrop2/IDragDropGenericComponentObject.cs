/*
 * Declares a COM-visible drag-drop interface for a generic component. It holds symbol drawn and
 * loaded flags, and has getters for vault, symbol, symbol revision, template, footprint and
 * footprint revision GUIDs, plus a parameters string. The base members come first, marked new,
 * because COM interop builds an IUnknown vtable only from the interface's own declarations, in
 * order.
 */
#pragma warning disable 1591

namespace RT_DragDrop2
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("EE2000CF-17B8-4212-8981-7765351A74FB")]
    public interface IDragDropGenericComponentObject : RT_DragDrop.IDragDropObject
    {
        // Properties:
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetCancelDragDrop();
        /// <summary>
        /// nuint and nint are pointer-sized, so the cursor and source window values are 32 or 64
        /// bits wide to match the process.
        /// </summary>
        new nuint GetCursor();
        new uint GetDragImage();
        new nint GetSourceWindow();

        new void SetCancelDragDrop([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        new void SetCursor([System.Runtime.InteropServices.In]nuint argValue);
        new void SetDragImage([System.Runtime.InteropServices.In]uint argValue);
        new void SetSourceWindow([System.Runtime.InteropServices.In]nint argValue);

        new void SetCursorIndex([System.Runtime.InteropServices.In]int argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolDrawn();
        /// <summary>
        /// Unlike the base setters, these carry no In attribute. A by-value bool is marshalled in
        /// that direction anyway, and I1 keeps it to one byte.
        /// </summary>
        void SetSymbolDrawn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolLoaded();
        void SetSymbolLoaded([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// GUIDs are handed over as BSTR strings, not as Guid structures, so a caller that needs
        /// the binary form must parse them.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSymbolGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSymbolRevisionGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFootprintGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetFootprintRevisionGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetParameters();
    }
}
