/*
 * Carries item parameters through a drag-and-drop operation. The redeclared IDragDropObject
 * members come first, in base order, so the vtable layout matches, and then ParameterCount and
 * GetParameter expose the payload by position.
 */
using System;
using System.Runtime.InteropServices;
using RT_DragDrop;
using Rt_MelnotroLibrary;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("364E215A-5850-47EB-B11C-A5C2515A78CF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDragDropParameters : IDragDropObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetCancelDragDrop();

        new UIntPtr GetCursor();

        new uint GetDragImage();

        new IntPtr GetSourceWindow();

        new void SetCancelDragDrop([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        new void SetCursor([In] UIntPtr argValue);

        new void SetDragImage([In] uint argValue);

        new void SetSourceWindow([In] IntPtr argValue);

        /// <summary>
        /// SetCursorIndex has no matching getter here, and it is the last redeclared base slot
        /// before the parameter accessors.
        /// </summary>
        new void SetCursorIndex([In] int argValue);

        [return: MarshalAs(UnmanagedType.Interface)]
        IItemParameter GetParameter(int argI);

        int ParameterCount();
    }
}
