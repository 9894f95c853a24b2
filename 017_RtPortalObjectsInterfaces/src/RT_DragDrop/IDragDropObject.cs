/*
 * Declares the IUnknown-based COM interface that every dragged object extends, with cancel state,
 * cursor, drag image and source window exposed as getter and setter pairs.
 */
using System;
using System.Runtime.InteropServices;


namespace RT_DragDrop
{
    [ComVisible(true)]
	[GuidAttribute("8EE08840-A480-4E79-9C31-84BD6ED4490A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDragDropObject
	{
		// Properties:
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCancelDragDrop();
		nuint GetCursor();
		UInt32 GetDragImage();
		IntPtr GetSourceWindow();

		void SetCancelDragDrop([In][MarshalAs(UnmanagedType.I1)]bool argValue);
		void SetCursor([In]nuint argValue);
		void SetDragImage([In]UInt32 argValue);
		void SetSourceWindow([In]IntPtr argValue);

		void SetCursorIndex([In]Int32 argValue);
	}
}
