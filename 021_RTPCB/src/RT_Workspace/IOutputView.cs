/*
 * Declares a COM interface for a line-based text output view, called through IUnknown vtable slots
 * in the order its members are declared.
 */
using System;
using System.Runtime.InteropServices;


namespace RT_Workspace
{
	[Guid("1B515343-C77D-4318-A93F-429C6B71670A"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOutputView
	{
		void ScrollToChar(int argCharNum);

		void HighlightCharLine(int argCharNum);

		void Clear();

		/// <summary>
		/// Marshaled as a one-byte boolean, so the native side must return a single byte rather
		/// than a four-byte BOOL.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool HandleAllocated();

		int Count();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetText();

		int Add([MarshalAs(UnmanagedType.BStr), In] string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLine(int argIndex);

		void SetLine(int argIndex, [MarshalAs(UnmanagedType.BStr), In] string argValue);

		void UpdateWindow();
	}
}
