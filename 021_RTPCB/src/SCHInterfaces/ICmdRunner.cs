/*
 * Declares the COM contract for an object that runs ICmd commands synchronously or asynchronously
 * and accepts window messages. It can replay messages or command state from BSTR strings, pause,
 * resume and abort a running process, and bracket pen handling.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	[Guid ("7FF9935B-E876-447B-AC5D-19931E23BA82")]
	[ComVisible (true)]
	[InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICmdRunner
	{
		[return: MarshalAs (UnmanagedType.I1)]
		Boolean ProcessMessage (IntPtr argWndHandle, ref rt_basic.TMessage argMsg);
		[return: MarshalAs (UnmanagedType.I1)]
		Boolean ProcessMessage (ref rt_basic.TMsg argMsg);

		[return: MarshalAs (UnmanagedType.I1)]
		Boolean ReplayMessage ([In, MarshalAs (UnmanagedType.BStr)] String argData);

		[return: MarshalAs (UnmanagedType.I1)]
		Boolean ReplayCmdState ([In, MarshalAs (UnmanagedType.BStr)] String argData);

		[return: MarshalAs (UnmanagedType.I1)]
		Boolean RunCommand ([In, MarshalAs (UnmanagedType.Interface)] ICmd argCmd);

		/// <summary>
		/// Unlike RunCommand, this returns no result.
		/// </summary>
		void RunCommandAsync ([In, MarshalAs (UnmanagedType.Interface)] ICmd argCmd);

		[return: MarshalAs (UnmanagedType.I1)]
		Boolean IsPaused ();

		[return: MarshalAs (UnmanagedType.I1)]
		Boolean HasRunningProcess ();

		void PauseRunningProcess ();

		void ResumeRunningProcess ();

		void AbortRunningProcess ();

		/// <summary>
		/// BeginPenHandling and EndPenHandling are separate calls, and InPointerHandling is a
		/// separate boolean query.
		/// </summary>
		void BeginPenHandling ();

		void EndPenHandling ();

		[return: MarshalAs (UnmanagedType.I1)]
		Boolean InPointerHandling ();
	}
}
