/*
 * Declares a COM-visible drag-drop interface for a vault object. After restating the base members,
 * it adds only getters: vault, content type, item and revision GUIDs, item and revision HRID
 * strings, a parameters string, and two selection lists.
 */
#pragma warning disable 1591

namespace RT_DragDrop
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("AB77989A-E660-46D7-A00A-689EA83CF225")]
    public interface IDragDropVaultObject : IDragDropObject
    {
        // Properties:
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetCancelDragDrop();
        /// <summary>
        /// The new redeclarations keep the base members in the first vtable slots, in the same
        /// order as IDragDropObject, because the interop vtable ignores inherited members.
        /// </summary>
        new nuint GetCursor();
        new uint GetDragImage();
        new nint GetSourceWindow();

        new void SetCancelDragDrop([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]bool argValue);
        new void SetCursor([System.Runtime.InteropServices.In]nuint argValue);
        new void SetDragImage([System.Runtime.InteropServices.In]uint argValue);
        new void SetSourceWindow([System.Runtime.InteropServices.In]nint argValue);

        new void SetCursorIndex([System.Runtime.InteropServices.In]int argValue);

        /// <summary>
        /// Every string is returned as a callee-allocated BSTR, which the marshaller copies into a
        /// managed string and frees.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetContentTypeGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetItemGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetItemHRID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetParameters();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetRevisionGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetRevisionHRID();
        /// <summary>
        /// Selection lists come back as COM interface pointers. A null pointer arrives as null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetSelectedItems();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetSelectedRevisions();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVaultGUID();
    }
}
