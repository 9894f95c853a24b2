/*
 * Declares two IUnknown-based COM interfaces. One is a functor with a single method; the other is
 * a graphical view state that exposes its object address, a replica, a release call, 2D layer
 * drawing order, an active Z value and a board-flipped flag.
 */
using System;
using System.Runtime.InteropServices;

namespace GraphicalInterface
{
	[ComVisible(true), Guid("B9E59972-A9E1-4785-9970-E03F22C8BBEC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IConsiderPrimitiveFunctor
	{
		void DoNotUse_PrimitivePassed_0();
	}

	[ComVisible(true), Guid("1A0E7DA5-6B2C-464C-92A4-29372B4F78CB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDXGraphicalViewState
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.Interface)]
		object IReplicate();

		void Free_InterfacedObjectNoRef();

		void SetLayerDrawingOrder_2D([MarshalAs(UnmanagedType.Interface)] object argDxState);

		double GetState_ActiveZ();

		void SetState_ActiveZ([In] double argValue);

		/// <summary>
		/// I1 makes the flag a one-byte boolean on both the getter and the setter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_BoardFlipped();

		void SetState_BoardFlipped([In][MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}
