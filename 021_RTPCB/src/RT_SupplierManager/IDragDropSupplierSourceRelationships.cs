/*
 * Carries supplier source relationships through a drag-and-drop operation. It has the same
 * redeclared IDragDropObject prefix as the datasheet and parameter drag objects, followed by a
 * count and a positional getter. ISupplierLinkDocument takes this type for its link-adding and
 * import commands.
 */
using System;
using System.Runtime.InteropServices;
using RT_DragDrop;
using Rt_MelnotroLibrary;
using RT_Supplier;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("7A640A21-04A3-474C-A9F9-1EE48A79A2EB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropSupplierSourceRelationships : IDragDropObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetCancelDragDrop();

        new UIntPtr GetCursor();

        new uint GetDragImage();

        new IntPtr GetSourceWindow();

        /// <summary>
        /// Takes the bool as one byte, matching the I1 return of GetCancelDragDrop.
        /// </summary>
        new void SetCancelDragDrop([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetCursor([In] UIntPtr argValue);

        new void SetDragImage([In] uint argValue);

        new void SetSourceWindow([In] IntPtr argValue);

        new void SetCursorIndex([In] int argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISupplierSourceRelationship GetSupplierSourceRelationship(int argI);

        int SupplierSourceRelationshipCount();
    }
}
