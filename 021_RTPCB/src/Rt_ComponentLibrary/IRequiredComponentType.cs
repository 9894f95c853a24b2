/*
 * Declares a COM interface of three one-byte boolean flags (visible, required and read-only), each
 * with a getter and setter, placed after the I_ObjectAddress pointer slot.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_ComponentLibrary
{
	[Guid("3B4C2F58-0B28-455D-B307-22CF229B44AC")]
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IRequiredComponentType : IAbstractObject 
	{

		IntPtr I_ObjectAddress();

		/// <summary>
		/// I1 marshals each of these bools as a single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetVisible();

		void SetVisible([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsRequired();

		void SetIsRequired([MarshalAs(UnmanagedType.I1)] bool argValue);


		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsReadOnly();

		void SetIsReadOnly([MarshalAs(UnmanagedType.I1)] bool argValue);

	}
}
