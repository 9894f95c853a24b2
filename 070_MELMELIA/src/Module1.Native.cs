using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using f;

/// <summary>
/// Members of the module class that the decompiled part calls but that were not carried over.
/// The externs are functions of the native half of common.dll (file records, the C runtime's
/// start-up); they are declared like the module's other native functions and have no managed body.
/// </summary>
internal partial class Module1
{
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int Flock(_iobuf* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int Fseek(_iobuf* p0, long p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint Fread(void* p0, uint p1, uint p2, _iobuf* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint Fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int Feof(_iobuf* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void SeekRaw(XJ_FILE_INFO* p0, ulong p1, SeekOrigin p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool UpdateFile(XJ_FILE_INFO* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void CheckAbort(XJ_FILE_INFO* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void FlushFile(XJ_FILE_INFO* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void CloseFile(XJ_FILE_INFO* p0);

	/// <summary>
	/// Starts the system: every call is counted in dd for SystemTidy to count down; the first one
	/// starts the error and debug logs, the environment and the user text, and puts their tidy-up
	/// on the tidy list, where the tidy handlers run before the logs stop.
	/// </summary>
	internal unsafe static void SystemInit()
	{
		Interlocked.Increment(ref Module1.dd);
		if (Module1.SystemInitialised)
		{
			return;
		}
		Module1.ErrorLogInitialise();
		Module1.TidyList.Add(Module1.ErrorLogTerminate);
		Module1.DebugLogInitialise();
		Module1.TidyList.Add(Module1.DebugLogTerminate);
		Module1.EnvVarsInitialise();
		Module1.ft = 1;
		Module1.TidyList.Add(() => Module1.FireTidyHandlers(null));
		Module1.SystemInitialised = true;
	}

	/// <summary>Runs the tidy-up list (SystemExit / SystemTidy), last added first; the system is then no longer initialised.</summary>
	internal static void ix()
	{
		Action[] handlers;
		lock (Module1.TidyList)
		{
			handlers = Module1.TidyList.ToArray();
			Module1.TidyList.Clear();
			Module1.SystemInitialised = false;
			Module1.ft = 0;
		}
		for (int i = handlers.Length - 1; i >= 0; i--)
		{
			handlers[i]();
		}
	}

	/// <summary>Native initialisation of the default domain.</summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void ki();

	/// <summary>Native initialisation of the module for this domain.</summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void kw(LanguageSupport* p0);

	/// <summary>Final native teardown once the last load has gone.</summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void kz();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void _app_exit_callback();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void _exit_callback();

	/// <summary>The process is shutting down.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ke()
	{
		return Environment.HasShutdownStarted;
	}

	/// <summary>This domain is being unloaded.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool kf()
	{
		return AppDomain.CurrentDomain.IsFinalizingForUnload();
	}

	/// <summary>Stores the value behind a new GC handle in ValueHandle.</summary>
	internal unsafe static void lm(object value)
	{
		ValueHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal unsafe static void* ln()
	{
		return ValueHandle;
	}

	/// <summary>Frees the stored value's handle and clears the slot.</summary>
	internal unsafe static void lp()
	{
		if (ValueHandle != null)
		{
			GCHandle.FromIntPtr(new IntPtr(ValueHandle)).Free();
			ValueHandle = null;
		}
	}

	/// <summary>SystemInit has run and the tidy list has not yet.</summary>
	internal static bool SystemInitialised;

	/// <summary>What ix runs at tidy-up, in the order SystemInit added it.</summary>
	internal static readonly List<Action> TidyList = new List<Action>();

	/// <summary>The error log was started by ErrorLogInitialise.</summary>
	internal static bool ck;

	/// <summary>Count of SystemInit calls still to be tidied; -1 once SystemExit has run.</summary>
	internal static int dd;

	/// <summary>Non-zero once the user-text (output) system has been initialised.</summary>
	internal static int ft;

	internal static WARNING_STATE fs;

	/// <summary>Number of domains that loaded the module.</summary>
	internal static int hu;

	internal static bool ht;
	internal static bool hw;
	internal static bool hz;
	internal static bool hr;

	internal unsafe static delegate*<void>* im;
	internal unsafe static delegate*<void>* ir;
	internal static ulong io;

	internal static uint __scrt_native_dllmain_reason;
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
}
