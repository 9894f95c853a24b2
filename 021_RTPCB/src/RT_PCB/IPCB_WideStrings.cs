/*
 * Wraps a native string list over COM, moving each string as a BSTR. Add returns an int, Get and
 * Put address entries by int index with GetCount giving the count, and Sorted and Duplicates are
 * getter and setter pairs.
 */
using Melnotro;
using rt_basic;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	[Guid("2E95D4DE-8543-4A6E-A072-5B2636DA58E0")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_WideStrings
	{
		int Add([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void BeginUpdate();

		void Clear();

		void EndUpdate();

		[return: MarshalAs(UnmanagedType.BStr)]
		string Get(int argIndex);

		int GetCount();

		TDuplicates GetDuplicates();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSorted();

		void Put(int argIndex, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetDuplicates(TDuplicates argValue);

		void SetSorted([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}
