/*
 * Declares a small COM-visible drag-drop interface. After restating the base members with new to
 * keep them in the leading vtable slots, it adds two getters: one for an item revision interface
 * and one for a vault GUID string.
 */
#pragma warning disable 1591

namespace RT_DragDrop2
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("9430DCFF-F1B8-410A-894E-0E1FFFE7D475")]
    public interface IDragDropRevision : RT_DragDrop.IDragDropObject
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
        /// The revision arrives as a COM interface pointer. The vault GUID that follows arrives as
        /// a BSTR, which the marshaller converts and frees.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_EDMS.IULB_ItemRevision GetRevision();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultGUID();
    }
}
