/*
 * Extends the drag-and-drop object interface with the datasheet URLs carried by a drag:
 * DataSheetCount gives the size and GetDataSheetURL reads one by position. The base members are
 * redeclared with new, in order, because a COM-visible derived interface's vtable holds only its
 * own declarations.
 */
using System;
using System.Runtime.InteropServices;
using RT_DragDrop;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("CF43EC82-25A9-4A49-8B71-2F5510E4471D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropDataSheets : IDragDropObject
    {
        /// <summary>
        /// I1 marshals the bool as a single byte rather than interop's default COM boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetCancelDragDrop();

        new UIntPtr GetCursor();

        new uint GetDragImage();

        new IntPtr GetSourceWindow();

        new void SetCancelDragDrop([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetCursor([In] UIntPtr argValue);

        new void SetDragImage([In] uint argValue);

        new void SetSourceWindow([In] IntPtr argValue);

        new void SetCursorIndex([In] int argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDataSheetURL(int argI);

        int DataSheetCount();
    }
}
