/*
 * Supplies the cursors shown while dragging. Two native cursors are fetched by id once, in the
 * constructor, and wrapped for WPF. OnDrag then sets one of them as the application-wide override
 * cursor until SetDefaultCursor clears it.
 */
using System;
using System.Windows.Input;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Basic;

namespace Melnotro.PCB.Common.DocumentViews.Drag
{
    public class CursorController
    {
        private Cursor dragCursor;
        private Cursor multidragCursor;

        public CursorController()
        {
            dragCursor = LoadExternalCursor(CursorPointer.DragCursorPointer);
            multidragCursor = LoadExternalCursor(CursorPointer.MultiDragCursorPointer);
        }

        public void OnDrag(bool allowDrop, int dragItemsCount = 0)
        {
            if (allowDrop)
            {
                // More than one item shows the multi-drag cursor, while a count of 0 or 1 (the
                // default included) shows the single-drag cursor.
                Mouse.OverrideCursor = dragItemsCount > 1 ? multidragCursor : dragCursor;
            }
            else
            {
                Mouse.OverrideCursor = Cursors.No;
            }
        }

        public void SetDefaultCursor()
        {
            Mouse.OverrideCursor = null;
        }

        private Cursor LoadExternalCursor(int cursorId)
        {
            return CursorInteropHelper.Create(new CursorSafeHandle((IntPtr)DotNetHelpers.Factory.CreateScreenAdapter().GetCursors(cursorId)));
        }
    }

    public static class CursorPointer
    {
        public static int DragCursorPointer { get; } = -12;
        public static int MultiDragCursorPointer { get; } = -16;
    }

    public class CursorSafeHandle : SafeHandle
    {
        /// <summary>
        /// The base constructor stores the pointer as the handle value. With ownsHandle false by
        /// default, SafeHandle does not call ReleaseHandle, so the native cursor is not freed by
        /// this wrapper.
        /// </summary>
        public CursorSafeHandle(IntPtr invalidHandleValue, bool ownsHandle = false) : base(invalidHandleValue, ownsHandle) { }

        protected override bool ReleaseHandle()
        {
            throw new NotSupportedException();
        }

        public override bool IsInvalid => false;
    }
}
