/*
 * Declares a COM-visible drag-drop interface for a server model. It exposes symbol drawn and
 * loaded flags, the item revision, vault GUID and HRID, an offline-mode flag, a model kind string
 * and a parameters string. Only the two symbol flags have setters; everything else is read-only
 * through this interface. The base members are repeated with new first, because the IUnknown
 * vtable is built from this interface's own declaration order.
 */
#pragma warning disable 1591

namespace RT_DragDrop2
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("D679BB9B-690B-4113-B3CB-1FEC71AE650F")]
    public interface IDragDropServerModel : RT_DragDrop.IDragDropObject
    {
        // Properties:
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetCancelDragDrop();
        /// <summary>
        /// Cursor and source window values are pointer-sized, so their width follows the process
        /// bitness.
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
        void SetSymbolDrawn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetSymbolLoaded();
        void SetSymbolLoaded([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetRevision();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultHRID();
        /// <summary>
        /// The offline-mode flag is a one-byte bool through MarshalAs(I1), so the native side must
        /// write a single byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsOfflineMode();
        /// <summary>
        /// Model kind is a BSTR string rather than an enum, so callers compare text.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetModelKind();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetParameters();
    }
}
