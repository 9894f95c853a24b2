/*
 * Provides the native-facing layer of a mixed-mode module: P/Invoke declarations for Win32, C
 * runtime and C++ exception-runtime functions, plus managed helpers with native-style signatures
 * for logging, exit, buffer release and module load and unload. Loading goes through
 * LoadNativeModule, which keeps an error text in a GCHandle slot, counts the load in the shared
 * counter hu and rolls back through HandleLoadRollback if anything throws; OnAppDomainUnload later
 * undoes that count at most once, guarded by UnloadGuard. SystemExit and SystemTidy share the
 * counter dd and use it to decide whether ix runs before the C runtime shuts down. A stored-object
 * slot with a nesting depth gates setup of the at-exit tables, whose buffers are kept as encoded
 * pointers. Static fields marked FixedAddressValueType stay at one address so they can be reached
 * through pointers.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using f;
using std;
using MELMELIA.Common;

internal partial class Module1
{
	/// <summary>
	/// DecodePointer reverses EncodePointer, which mixes a pointer with a per-process secret. The
	/// at-exit initialisers below store only encoded buffer addresses, so any reader of those
	/// fields has to decode them before dereferencing.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Both _initatexit_m and _initatexit_app_domain pass their AllocHGlobal buffer through this
	/// before storing it, so the begin and end fields never hold the raw address.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Returns the calling thread's last Win32 error code; read it immediately after the failing
	/// call, because later Win32 calls on the same thread may overwrite it.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetLastError", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern uint GetLastError();

	/// <summary>
	/// Returns a pseudo-handle for the current process; it needs no CloseHandle and has meaning
	/// only inside this process.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* GetCurrentProcess();

	[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetCurrentProcessId();

	/// <summary>
	/// Writes a dump of process p0, whose id is p1, to the file handle p2; p3 selects what the dump
	/// contains, and the exception, user-stream and callback pointers may be null when none are
	/// supplied. Returns nonzero on success.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int MiniDumpWriteDump(void* p0, uint p1, void* p2, _MINIDUMP_TYPE p3, _MINIDUMP_EXCEPTION_INFORMATION* p4, _MINIDUMP_USER_STREAM_INFORMATION* p5, _MINIDUMP_CALLBACK_INFORMATION* p6);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern uint GetCurrentThreadId();

	/// <summary>
	/// Blocks from malloc must be released with free, as FreeRawBuffer and UserSourceSaveFree do,
	/// never with DeleteUnsized. Returns null when the allocation fails.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("ucrtbase.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* malloc(ulong p0);

	/// <summary>
	/// Returns one block of NUL-terminated name=value strings ended by an extra NUL; the block is
	/// owned by the system and is released with FreeEnvironmentStrings, not with free.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GetEnvironmentStrings", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe sbyte* GetEnvironmentStrings();

	/// <summary>
	/// Wrapped unchanged by FormatMessage further down. Returns the number of characters written
	/// without the terminator, or 0 on failure; with the allocate-buffer flag, p4 receives a
	/// pointer to a system-allocated buffer instead of being filled in.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "FormatMessageA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe uint FormatMessageA(uint p0, void* p1, uint p2, uint p3, sbyte* p4, uint p5, sbyte** p6);

	/// <summary>
	/// Returns a pointer to the last occurrence of character p1 in the string, or null when it does
	/// not occur.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("ucrtbase.dll", EntryPoint = "strrchr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe sbyte* strrchr(sbyte* p0, int p1);

	/// <summary>
	/// The returned command line belongs to the process and must not be freed; ErrorLogInitialise
	/// copies it into the error log header.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetCommandLineA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe sbyte* GetCommandLineA();

	/// <summary>
	/// Returns the previous error mode, so a caller that changes the mode can restore it later.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "SetErrorMode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern uint SetErrorMode(uint p0);

	/// <summary>
	/// Nonzero when a user-mode debugger is attached to this process.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "IsDebuggerPresent", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern int IsDebuggerPresent();

	/// <summary>
	/// Part of the MSVC runtime's C++ exception support; registering and unregistering an exception
	/// object bracket the handling of one native C++ exception, so each successful register is
	/// matched by one unregister.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("vcruntime140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// Reports how many bytes the runtime needs to hold the state of one caught C++ exception.
	/// </summary>
	[DllImport("vcruntime140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("vcruntime140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// With a null name this returns the handle of the executable; the reference count is not
	/// raised, so no FreeLibrary is owed for the result.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetModuleHandleA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe HINSTANCE__* GetModuleHandleA(sbyte* p0);

	/// <summary>
	/// The dwOSVersionInfoSize member of the structure must be set before the call or it fails.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetVersionExA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetVersionExA(_OSVERSIONINFOA* p0);

	/// <summary>
	/// Compares the fields named by p1 against the running system using the condition mask p2;
	/// returns nonzero only when every named condition holds.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "VerifyVersionInfoW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VerifyVersionInfoW(_OSVERSIONINFOEXW* p0, uint p1, ulong p2);

	/// <summary>
	/// Builds the mask for VerifyVersionInfoW one field at a time; each call's result is fed back
	/// as p0 of the next, starting from 0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "VerSetConditionMask", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern ulong VerSetConditionMask(ulong p0, uint p1, byte p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CompareNativeStrings(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Never returns. SystemExit calls it only after _cexit so C runtime termination work has
	/// already run.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "ExitProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void ExitProcess(uint p0);

	/// <summary>
	/// Runs C runtime termination (atexit functions and stream flushing) without ending the
	/// process; SystemExit and ShutdownNativeModule both call it.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	/// <summary>
	/// Releases blocks from malloc, calloc, realloc or _strdup; the C standard makes free of null a
	/// no-op.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("ucrtbase.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void free(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("user32.dll", EntryPoint = "MessageBoxA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

	/// <summary>
	/// Index 0 is stdin, 1 stdout and 2 stderr; WriteMessageToStdout asks for 1.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("ucrtbase.dll", EntryPoint = "__acrt_iob_func", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _iobuf* __acrt_iob_func(uint p0);

	/// <summary>
	/// Copies the module's file name without its directory into p2, at most p3 characters, and
	/// returns the length copied or 0 on failure.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("psapi.dll", EntryPoint = "GetModuleBaseNameA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetModuleBaseNameA(void* p0, HINSTANCE__* p1, sbyte* p2, uint p3);

	/// <summary>
	/// Converts the boolean SystemInitialised into 1 or 0 for callers that expect an integer
	/// result.
	/// </summary>
	internal static int IsSystemInitialised()
	{
		return Module1.SystemInitialised ? 1 : 0;
	}

	/// <summary>
	/// Nonzero when a keystroke is waiting in the console input; the key is not consumed.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("ucrtbase.dll", EntryPoint = "_kbhit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern int _kbhit();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void stringBufSetn(STRINGBUF* p0, sbyte* p1, ulong p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void stringBufSetLen(STRINGBUF* p0, ulong p1);

	/// <summary>
	/// The 32-bit tick count wraps to zero after about 49.7 days of uptime; GetTickCount64 further
	/// down does not wrap in practice.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetTickCount", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern uint GetTickCount();

	[DllImport("ucrtbase.dll", EntryPoint = "fflush", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int fflush(_iobuf* p0);

	/// <summary>
	/// Each successful call raises the library's reference count, so it is paired with one
	/// FreeLibrary.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "LoadLibraryA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);

	/// <summary>
	/// Raises a breakpoint exception; with no debugger attached it is handled like any other
	/// unhandled exception.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "DebugBreak", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void DebugBreak();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void delete(void* p0, ulong p1);

	/// <summary>
	/// Copies the message data of a std::exception; each copy made this way is released with
	/// __std_exception_destroy.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("vcruntime140.dll", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteSized(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteUnsized(void* p0);

	/// <summary>
	/// Applies the limits in the structure at p2 to job p0; p3 must equal the size of the structure
	/// for information class p1.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "SetInformationJobObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetInformationJobObject(void* p0, _JOBOBJECTINFOCLASS p1, void* p2, uint p3);

	/// <summary>
	/// Returns a job handle or null on failure. Processes join through AssignProcessToJobObject,
	/// TerminateJobObject ends every process in the job, and the handle is closed with CloseHandle.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "CreateJobObjectA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* CreateJobObjectA(_SECURITY_ATTRIBUTES* p0, sbyte* p1);

	/// <summary>
	/// Returns null on failure rather than INVALID_HANDLE_VALUE, so callers test the result against
	/// null.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "OpenProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* OpenProcess(uint p0, int p1, uint p2);

	/// <summary>
	/// p4 receives the number of bytes written to p2 and may be null when the count is not needed.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "QueryInformationJobObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int QueryInformationJobObject(void* p0, _JOBOBJECTINFOCLASS p1, void* p2, uint p3, uint *p4);

	/// <summary>
	/// Allocates p0 elements of p1 bytes each, zero-filled; release with free.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "calloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* calloc(ulong p0, ulong p1);

	[DllImport("kernel32.dll", EntryPoint = "TerminateJobObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int TerminateJobObject(void* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GetProcessId", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetProcessId(void* p0);

	/// <summary>
	/// Returns WAIT_OBJECT_0 when p0 is signalled and WAIT_TIMEOUT once p1 milliseconds pass;
	/// INFINITE as p1 waits without a limit.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "WaitForSingleObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateMemory(ulong p0);

	/// <summary>
	/// A running process reports STILL_ACTIVE, so an exit code equal to that value cannot be told
	/// apart from a live process unless the handle is waited on first.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GetExitCodeProcess", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int GetExitCodeProcess(void* p0, uint *p1);

	/// <summary>
	/// Waits on p0 handles from the array p1; a nonzero p2 waits for all of them rather than any
	/// one, and a nonzero p4 lets queued APCs end the wait.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "WaitForMultipleObjectsEx", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe uint WaitForMultipleObjectsEx(uint p0, void** p1, int p2, uint p3, int p4);

	/// <summary>
	/// Returns the previous suspend count, or 0xFFFFFFFF on failure; the thread runs again only
	/// when its count falls to zero, which is how a process created suspended is started.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "ResumeThread", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint ResumeThread(void* p0);

	/// <summary>
	/// Closes a handle from any of the create or open calls in this class; pseudo-handles from
	/// GetCurrentProcess need no close.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CloseHandle(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "AssignProcessToJobObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int AssignProcessToJobObject(void* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* ErrorWindowsMessage(uint p0);

	/// <summary>
	/// The command line p1 may be modified in place by the call, so it must be a writable buffer;
	/// both handles returned in p9 belong to the caller and must be closed.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "CreateProcessA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int CreateProcessA(sbyte* p0, sbyte* p1, _SECURITY_ATTRIBUTES* p2, _SECURITY_ATTRIBUTES* p3, int p4, uint p5, void* p6, sbyte* p7, _STARTUPINFOA* p8, _PROCESS_INFORMATION* p9);

	/// <summary>
	/// Returns the standard input, output or error handle, or INVALID_HANDLE_VALUE on failure.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetStdHandle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetStdHandle(uint p0);

	/// <summary>
	/// Maps part of mapping p0 into the address space; the view stays valid until UnmapViewOfFile,
	/// independent of closing the mapping handle.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "MapViewOfFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* MapViewOfFile(void* p0, uint p1, uint p2, uint p3, ulong p4);

	/// <summary>
	/// Passing INVALID_HANDLE_VALUE as p0 creates a mapping backed by the paging file rather than
	/// by a disk file.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "CreateFileMappingA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* CreateFileMappingA(void* p0, _SECURITY_ATTRIBUTES* p1, uint p2, uint p3, uint p4, sbyte* p5);

	/// <summary>
	/// Registry functions return a Win32 error code directly, ERROR_SUCCESS on success, and do not
	/// set the value read by GetLastError.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("advapi32.dll", EntryPoint = "RegCloseKey", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegCloseKey(HKEY__* p0);

	/// <summary>
	/// p5 is in and out: it holds the buffer size on entry and the size of the data on return, so
	/// it must be reset before reusing it for another query.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint *p2, uint *p3, byte* p4, uint *p5);

	/// <summary>
	/// A key opened here is closed with RegCloseKey once the queries are done.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);

	/// <summary>
	/// The dmSize member of the structure at p2 must be set before the call.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("user32.dll", EntryPoint = "EnumDisplaySettingsA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int EnumDisplaySettingsA(sbyte* p0, uint p1, _devicemodeA* p2);

	/// <summary>
	/// p1 selects whether GDI or USER object counts are reported for process p0.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("user32.dll", EntryPoint = "GetGuiResources", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe uint GetGuiResources(void* p0, uint p1);

	/// <summary>
	/// The dwLength member must be set to the structure size before the call or it fails.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int GlobalMemoryStatusEx(_MEMORYSTATUSEX* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GetTickCount64", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern ulong GetTickCount64();

	/// <summary>
	/// Passing 0 as p3 makes the call return the buffer size needed instead of writing data.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetLocaleInfoA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int GetLocaleInfoA(uint p0, uint p1, sbyte* p2, int p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultUILanguage", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern ushort GetSystemDefaultUILanguage();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int AUINTToBase32(sbyte* p0, uint p1, _ARB_INT* p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint AUINTGetWidth(_ARB_INT* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void AUINTDestroy(_ARB_INT* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe _ARB_INT* AUINTFromBase32(sbyte* p0, int p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _ARB_INT* AUINTCreate(uint p0, int p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte Base32CheckSum(sbyte* p0, ulong p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern sbyte Base32Digit(int p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int RSAPrivateConvert(_ARB_INT* p0, _ARB_INT* p1, _RSA_DATA* p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RSAKill(_RSA_DATA* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _RSA_DATA* RSAPrivateBase32Create(uint p0, sbyte* p1, sbyte* p2);

	/// <summary>
	/// If the buffer is too small the path is truncated and the return value equals p2, so a result
	/// equal to p2 means the path may be incomplete.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GetModuleFileNameA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int DynamicArrayRemove(_DYNAMIC_ARRAY* p0, uint p1);

	/// <summary>
	/// On failure it returns null and leaves the old block valid, so the result must not overwrite
	/// the only pointer to the block before it is checked.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("ucrtbase.dll", EntryPoint = "realloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* realloc(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ErrorAssert(sbyte* p0, int p1, sbyte* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DynamicArrayExpand(_DYNAMIC_ARRAY* p0, uint p1);

	/// <summary>
	/// A critical section must be initialised before any Enter, entered and left in pairs on the
	/// same thread, and deleted only when no thread owns it.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "InitializeCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("kernel32.dll", EntryPoint = "DeleteCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* DynamicArrayAdd(_DYNAMIC_ARRAY* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _DYNAMIC_ARRAY* DynamicArrayCreate(int p0, ulong p1);

	/// <summary>
	/// Returns the low-level descriptor of a C stream, which is the form _setmode expects.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "_fileno", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _fileno(_iobuf* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("ucrtbase.dll", EntryPoint = "_setmode", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern int _setmode(int p0, int p1);

	/// <summary>
	/// Must be called before any other operation on the stream; p2 selects full, line or no
	/// buffering.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "setvbuf", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int setvbuf(_iobuf* p0, sbyte* p1, int p2, ulong p3);

	[DllImport("kernel32.dll", EntryPoint = "LeaveCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void DynamicArrayDestroy(_DYNAMIC_ARRAY* p0);

	[DllImport("kernel32.dll", EntryPoint = "EnterCriticalSection", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("kernel32.dll", EntryPoint = "SetConsoleTextAttribute", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int SetConsoleTextAttribute(void* p0, ushort p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "GetConsoleScreenBufferInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int GetConsoleScreenBufferInfo(void* p0, _CONSOLE_SCREEN_BUFFER_INFO* p1);

	/// <summary>
	/// Writes the string without appending a newline; returns a nonnegative value on success.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("ucrtbase.dll", EntryPoint = "fputs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int fputs(sbyte* p0, _iobuf* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ErrorAbort(sbyte* p0, int p1, sbyte* p2);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void stringBufSet(STRINGBUF* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe STRINGBUF* stringBufCreate(ulong p0);

	/// <summary>
	/// When the source has p2 or more characters the destination is not NUL-terminated, so the
	/// caller terminates it explicitly.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("ucrtbase.dll", EntryPoint = "strncpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe sbyte* strncpy(sbyte* p0, sbyte* p1, ulong p2);

	/// <summary>
	/// Returns INVALID_HANDLE_VALUE on failure, not null, unlike OpenProcess.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "CreateFileA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

	/// <summary>
	/// The copy is allocated by the C runtime heap and must be released with free.
	/// </summary>
	[DllImport("ucrtbase.dll", EntryPoint = "_strdup", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* strdup(sbyte* p0);

	/// <summary>
	/// With p2 equal to 0 the call creates an empty file under a unique name; p3 must hold at least
	/// MAX_PATH characters.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("kernel32.dll", EntryPoint = "GetTempFileNameA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint GetTempFileNameA(sbyte* p0, sbyte* p1, uint p2, sbyte* p3);

	/// <summary>
	/// Returns the length of the path written, which ends with a backslash, or the required size
	/// when p0 is too small.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "GetTempPathA", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint GetTempPathA(uint p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _vsnprintf(sbyte* p0, ulong p1, sbyte* p2, sbyte* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("kernel32.dll", EntryPoint = "UnmapViewOfFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe int UnmapViewOfFile(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	[DllImport("kernel32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void abort();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void __security_init_cookie();

	[DllImport("vcruntime140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("vcruntime140.dll", EntryPoint = "__current_exception_context", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception_context();

	[DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("vcruntime140.dll", EntryPoint = "__current_exception", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** __current_exception();

	/// <summary>
	/// Idempotent: the start banner is written only on the call that switches debug logging on, so
	/// repeated calls add nothing to the log.
	/// </summary>
	internal static void DebugLogInitialise()
	{
		if (!StandardLogFile.DebugEnabled)
		{
			StandardLogFile.DebugEnabled = true;
			StandardLogFile.Debug.WriteBanner("Debug Log Started");
		}
	}

	internal static void DebugLogTerminate()
	{
		if (StandardLogFile.DebugEnabled)
		{
			// The stop banner is written while logging is still enabled so it reaches the log
			// before the flag is cleared.
			StandardLogFile.Debug.WriteBanner("Debug Log Stopped");
			StandardLogFile.DebugEnabled = false;
		}
	}

	/// <summary>
	/// Callback-shaped logger: arg is ignored and the native UTF-8 text is converted to a managed
	/// string; nothing is written while StandardLogFile.Debug is null.
	/// </summary>
	internal unsafe static void DebugLogDefault(sbyte* text, void* arg)
	{
		if (StandardLogFile.Debug != null)
		{
			StandardLogFile.Debug.Write(InteropUtils.StringFromUTF8(text));
		}
	}

	internal static void EnvVarsInitialise()
	{
		EnvVars.Initialise();
	}

	/// <summary>
	/// Walks the collection with an explicit enumerator and disposes it in the finally block, the
	/// same as a foreach loop. Only DefaultTraceListener entries change; with AssertUiEnabled false
	/// a failed assertion no longer opens a dialog, and every other listener type is left as it
	/// was.
	/// </summary>
	internal static void DisableTraceAssertUi(TraceListenerCollection listeners)
	{
		IEnumerator enumerator = listeners.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				DefaultTraceListener defaultTraceListener = enumerator.Current as DefaultTraceListener;
				if (defaultTraceListener != null)
				{
					defaultTraceListener.AssertUiEnabled = false;
				}
			}
		}
		finally
		{
			IDisposable disposable = enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	/// <summary>
	/// Covers both the Debug and Trace listener collections; visiting a listener twice is harmless,
	/// since setting the flag again changes nothing.
	/// </summary>
	internal static void DisableAllTraceAssertUi()
	{
		Module1.DisableTraceAssertUi(global::System.Diagnostics.Debug.Listeners);
		Module1.DisableTraceAssertUi(global::System.Diagnostics.Trace.Listeners);
	}

	/// <summary>
	/// The header (start banner, command line, version line and release date) is written only when
	/// this call enables the error log; ck is set on every call, including when the log was already
	/// on.
	/// </summary>
	internal unsafe static void ErrorLogInitialise()
	{
		if (!StandardLogFile.ErrorEnabled)
		{
			StandardLogFile.ErrorEnabled = true;
			StandardLogFile.Error.WriteBanner("Error Log Started");
			StandardLogFile.Error.WriteLine(string.Format("Command line: {0}", InteropUtils.StringFromUTF8(Module1.GetCommandLineA())));
			object[] array = new object[4];
			array[0] = MelmeliaVersion.Current;
			array[1] = MelmeliaVersion.Hash;
			array[2] = MelmeliaVersion.Platform;
			// The build date is converted to UTC and printed with the u format, a sortable date
			// and time ending in Z, so log headers compare the same whatever the machine's time
			// zone.
			DateTime dateTime = MelmeliaVersion.BuildDate;
			array[3] = dateTime.ToUniversalTime();
			StandardLogFile.Error.WriteLine(string.Format("MELMELIA version: {0}-{1} {2} (built {3:u})", array));
			StandardLogFile.Error.WriteLine(string.Format("Release date (for maintenance): {0:yyyy-MM-dd}", MelmeliaVersion.ReleaseDate));
		}
		Module1.ck = true;
	}

	internal static void ErrorLogTerminate()
	{
		if (StandardLogFile.ErrorEnabled)
		{
			StandardLogFile.Error.WriteBanner("Error Log Stopped");
			StandardLogFile.ErrorEnabled = false;
		}
	}

	/// <summary>
	/// Passes every argument unchanged to FormatMessageA and returns its character count, 0 on
	/// failure.
	/// </summary>
	internal unsafe static uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, sbyte* lpBuffer, uint nSize, sbyte** Arguments)
	{
		return Module1.FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
	}

	/// <summary>
	/// Interlocked.Exchange stores -1 and returns the previous count, so ix runs only when that
	/// count was positive and only for the first caller to swap it. _cexit then runs C runtime
	/// termination before ExitProcess ends the process with exitcode reinterpreted as unsigned, so
	/// -1 becomes 0xFFFFFFFF.
	/// </summary>
	internal static void SystemExit(int exitcode)
	{
		if (Interlocked.Exchange(ref Module1.dd, -1) > 0)
		{
			Module1.ix();
		}
		Module1._cexit();
		Module1.ExitProcess((uint)exitcode);
	}

	/// <summary>
	/// Decrements the shared count and runs ix only when the new value is exactly 0: the cast to
	/// uint turns every negative result into a large positive number. Example: 1 becomes 0 and ix
	/// runs; 0 becomes -1, read as 0xFFFFFFFF, and nothing runs; after SystemExit stored -1, the
	/// result -2 also runs nothing.
	/// </summary>
	internal static void SystemTidy()
	{
		uint num = (uint)Interlocked.Decrement(ref Module1.dd);
		if (num <= 0U)
		{
			Module1.ix();
		}
	}

	/// <summary>
	/// cookie is ignored; the signature only matches the callback shape, and the work is left to
	/// Initialisation.FireOnTidy.
	/// </summary>
	internal unsafe static void FireTidyHandlers(void* cookie)
	{
		Initialisation.FireOnTidy();
	}

	/// <summary>
	/// Declared to return int but always throws; the size is printed in hexadecimal, so a 4096-byte
	/// request is reported as 0x1000.
	/// </summary>
	internal static int ThrowAllocationFailure(ulong size)
	{
		throw new OutOfMemoryException(string.Format("Allocation of 0x{0:x} bytes failed.", size));
	}

	/// <summary>
	/// Turns the managed flag into 1 or 0 for callers that expect an integer.
	/// </summary>
	internal static int RunningTests()
	{
		int num;
		if (TestingConfig.RunningTests)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return num;
	}

	/// <summary>
	/// The five factories differ only in the index passed to OutputSource, 0 to 4, each with true
	/// as the second argument.
	/// </summary>
	internal static OutputSource CreateOutputSourceIndex0()
	{
		return new OutputSource(0U, true);
	}

	internal static OutputSource CreateOutputSourceIndex1()
	{
		return new OutputSource(1U, true);
	}

	internal static OutputSource CreateOutputSourceIndex2()
	{
		return new OutputSource(2U, true);
	}

	internal static OutputSource CreateOutputSourceIndex3()
	{
		return new OutputSource(3U, true);
	}

	internal static OutputSource CreateOutputSourceIndex4()
	{
		return new OutputSource(4U, true);
	}

	/// <summary>
	/// Reads the first pointer-sized field of the holder and passes it to the C runtime free when
	/// non-null; the field itself is left unchanged, so the caller drops the holder afterwards.
	/// </summary>
	internal unsafe static void FreeRawBuffer(StdPointerHolder* a)
	{
		void* ptr = *(void**)a;
		if (ptr != null)
		{
			Module1.free(ptr);
		}
	}

	/// <summary>
	/// Same pattern as FreeRawBuffer but releases through DeleteUnsized, so it must only see blocks
	/// allocated by the matching allocator, not by malloc.
	/// </summary>
	internal unsafe static void ReleaseRawBuffer(StdCountHolder* a)
	{
		void* ptr = *(void**)a;
		if (ptr != null)
		{
			Module1.DeleteUnsized(ptr);
		}
	}

	/// <summary>
	/// arg is ignored. fputs adds no newline and nothing is flushed here, so the text can stay in
	/// the stdout buffer until a later flush or exit.
	/// </summary>
	internal unsafe static void WriteMessageToStdout(sbyte* message, void* arg)
	{
		Module1.fputs(message, Module1.__acrt_iob_func(1U));
	}

	/// <summary>
	/// Adds two listeners to the shared Trace collection on each call; DebugTraceListener.Instance
	/// is one shared object while the AssertTraceListener is new each time.
	/// </summary>
	internal static void UserTextPerAppDomainStartup()
	{
		global::System.Diagnostics.Trace.Listeners.Add(DebugTraceListener.Instance);
		global::System.Diagnostics.Trace.Listeners.Add(new AssertTraceListener());
	}

	/// <summary>
	/// Returns ft unchanged.
	/// </summary>
	internal static int UserTextIsInitialised()
	{
		return Module1.ft;
	}

	/// <summary>
	/// Accepts null and then does nothing; any other pointer must come from the C runtime heap
	/// because it goes to free.
	/// </summary>
	internal unsafe static void UserSourceSaveFree(void* savedData)
	{
		if (savedData != null)
		{
			Module1.free(savedData);
		}
	}

	/// <summary>
	/// Plain store with no synchronisation; GetWarningState reads the same field back.
	/// </summary>
	internal static void SetWarningState(WARNING_STATE state)
	{
		Module1.fs = state;
	}

	internal static WARNING_STATE GetWarningState()
	{
		return Module1.fs;
	}

	/// <summary>
	/// ErrorWindowsMessage produces the native text for the Win32 code, which is converted from the
	/// ANSI code page into a managed string.
	/// </summary>
	internal unsafe static string GetWindowsErrorMessage(uint errCode)
	{
		return InteropUtils.StringFromAnsi(Module1.ErrorWindowsMessage(errCode));
	}

	internal unsafe static STRINGBUF* getScratchBuffer()
	{
		return ScratchBuffer.Get();
	}

	/// <summary>
	/// Produces the same result as GetWindowsErrorMessage for the same code.
	/// </summary>
	internal unsafe static string GetWindowsErrorMessageText(uint errCode)
	{
		return InteropUtils.StringFromAnsi(Module1.ErrorWindowsMessage(errCode));
	}

	/// <summary>
	/// Treats the holder's first field as a byte pointer and adds _Idx, so a base of 0x1000 and an
	/// index of 5 give 0x1005. The caller must keep _Idx inside the buffer, since it is not checked
	/// here.
	/// </summary>
	internal unsafe static sbyte* GetBufferElementAddress(StdValueHolder* a, ulong _Idx)
	{
		return *(sbyte**)a + _Idx;
	}

	/// <summary>
	/// Releases the holder's buffer with DeleteUnsized when non-null; like the other release
	/// helpers it leaves the field set.
	/// </summary>
	internal unsafe static void ReleaseBuffer(StdValueHolder* a)
	{
		void* ptr = *(void**)a;
		if (ptr != null)
		{
			Module1.DeleteUnsized(ptr);
		}
	}

	/// <summary>
	/// Raised when rollback itself fails, so both the exception that stopped the load and the one
	/// thrown during rollback reach the caller; nestedException may be null.
	/// </summary>
	internal static void ThrowHandlerFailure(global::System.Exception innerException, global::System.Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadFailure(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadFailure(string errorMessage, global::System.Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Registers the handler with the module uninitializer; OnUnloadRegistrationFailed uses this to
	/// hook OnAppDomainUnload.
	/// </summary>
	internal static void RegisterUnloadHandler(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Returns false while the DllMain reason is 0 or 1, the process-detach and process-attach
	/// values, when the loader lock is held and running managed code could deadlock; every other
	/// reason value returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint num = Module1.__scrt_native_dllmain_reason;
		uint num2 = num;
		if (num2 == 0U || num2 == 1U)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// cookie is ignored and the result is always 0; the only work is a GC.KeepAlive call on a
	/// boxed constant.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int KeepAliveHandler(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True in two cases: ke() holds while ht is false, or kf() holds while hz is false and native
	/// startup is back to uninitialized. ShutdownNativeModule clears ht and hz and, when hw is set,
	/// resets the startup state, so after it runs the answer depends only on ke() and kf().
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool IsRuntimeShuttingDown()
	{
		byte b;
		if ((Module1.ke() && !Module1.ht) || (Module1.kf() && !Module1.hz && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
		{
			b = 1;
		}
		else
		{
			b = 0;
		}
		return b != 0;
	}

	/// <summary>
	/// Returns hr unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeInitialised()
	{
		return Module1.hr;
	}

	/// <summary>
	/// The Reset methods below put each FixedAddressValueType field back to its starting value:
	/// counters and the load flag to zero or false, progress fields to NotStarted.
	/// </summary>
	internal static void ResetUnloadArmed()
	{
		Module1.UnloadArmed = 0;
	}

	internal static void ResetUnloadGuard()
	{
		Module1.UnloadGuard = 0;
	}

	internal static void ResetLoadFailed()
	{
		Module1.LoadFailed = false;
	}

	internal static void ResetAppExitProgress()
	{
		Module1.AppExitProgress = global::f.Progress.NotStarted;
	}

	internal static void ResetInitProgress()
	{
		Module1.InitProgress = global::f.Progress.NotStarted;
	}

	internal static void ResetDomainUnloadProgress()
	{
		Module1.DomainUnloadProgress = global::f.Progress.NotStarted;
	}

	internal static void ResetExitProgress()
	{
		Module1.ExitProgress = global::f.Progress.NotStarted;
	}

	/// <summary>
	/// The message is placed in the handle slot before ki runs, so a failure after this point is
	/// reported with this text by whoever reads the slot through GetHandleMessage.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void OnDefaultDomainInitFailed(LanguageSupport* a)
	{
		Module1.SetHandleMessage((OpaqueHandle*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.ki();
	}

	/// <summary>
	/// Sets the slot message first, then registers OnAppDomainUnload through RegisterUnloadHandler,
	/// so a failure during registration is reported with this text.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void OnUnloadRegistrationFailed(LanguageSupport* a)
	{
		Module1.SetHandleMessage((OpaqueHandle*)a, "The C++ module failed to load during registration for the unload events.\n");
		Module1.RegisterUnloadHandler(new EventHandler(Module1.OnAppDomainUnload));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback, then clears ht. Only when hw is set does it call _cexit, reset the
	/// native startup state to uninitialized and clear hw, so C runtime termination happens at most
	/// once per startup; hz is cleared on every call. cookie is ignored and the result is always 0.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int ShutdownNativeModule(void* cookie)
	{
		Module1._exit_callback();
		Module1.ht = false;
		if (Module1.hw)
		{
			Module1._cexit();
			Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			Module1.hw = false;
		}
		Module1.hz = false;
		return 0;
	}

	/// <summary>
	/// Does nothing until UnloadArmed is nonzero, and UnloadGuard, swapped to 1 atomically, lets
	/// only the first caller continue. The hu counter is decremented before the app exit callback,
	/// but kz runs after it and only when the count reached zero; for example 1 becomes 0 and kz
	/// runs, while 2 becomes 1 and only the callback runs.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload(object sender, EventArgs e)
	{
		if (Module1.UnloadArmed == 0)
		{
			return;
		}
		if (Interlocked.Exchange(ref Module1.UnloadGuard, 1) != 0)
		{
			return;
		}
		bool flag = Interlocked.Decrement(ref Module1.hu) == 0;
		Module1.RunAppExitCallback();
		if (flag)
		{
			Module1.kz();
		}
	}

	/// <summary>
	/// Undoes the increment LoadNativeModule made, using the same decrement, callback and kz order
	/// as OnAppDomainUnload. Any exception thrown here is rethrown through ThrowHandlerFailure
	/// together with the load's original exception, including non-CLS exceptions, which are caught
	/// by the bare catch and passed on as null.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void HandleLoadRollback(LanguageSupport* a, global::System.Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref Module1.hu) == 0;
			Module1.RunAppExitCallback();
			if (flag)
			{
				Module1.kz();
			}
		}
		catch (global::System.Exception ex)
		{
			Module1.ThrowHandlerFailure(innerException, ex);
		}
		catch
		{
			Module1.ThrowHandlerFailure(innerException, null);
		}
	}

	/// <summary>
	/// Gives a into a fresh GCHandle slot and returns a, so allocation can be chained; each slot
	/// allocated here is released once through FreeLoadHandle.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* AllocateLoadHandle(LanguageSupport* a)
	{
		Module1.AllocateHandleSlot((OpaqueHandle*)a);
		return a;
	}

	[SecurityCritical]
	internal unsafe static void FreeLoadHandle(LanguageSupport* a)
	{
		Module1.FreeHandleSlot((OpaqueHandle*)a);
	}

	/// <summary>
	/// The slot in a must already hold a live GCHandle from AllocateLoadHandle, since the message
	/// is stored there first and read back on failure.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void LoadNativeModule(LanguageSupport* a)
	{
		bool flag = false;
		// The increment sits in the finally of an empty constrained try, so a thread abort cannot
		// fall between raising hu and setting flag; flag then tells the catch blocks whether a
		// rollback is owed.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.SetHandleMessage((OpaqueHandle*)a, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.hu);
				flag = true;
			}
			// Anything kw throws is caught below; by then the slot may hold a more specific
			// message set along the way, which becomes the text of the ModuleLoadException.
			Module1.kw(a);
		}
		catch (global::System.Exception ex)
		{
			// Rollback only happens when the increment ran; the ModuleLoadException is thrown
			// either way, carrying the caught exception as its inner exception.
			if (flag)
			{
				Module1.HandleLoadRollback(a, ex);
			}
			Module1.ThrowModuleLoadFailure(Module1.GetHandleMessage((OpaqueHandle*)a), ex);
		}
		catch
		{
			if (flag)
			{
				Module1.HandleLoadRollback(a, null);
			}
			Module1.ThrowModuleLoadFailure(Module1.GetHandleMessage((OpaqueHandle*)a), null);
		}
	}

	/// <summary>
	/// The slot's 64 bits are the IntPtr form of a GCHandle, and the target is cast to string; it
	/// is null while no message has been set. A slot zeroed by FreeHandleSlot makes
	/// GCHandle.FromIntPtr throw InvalidOperationException.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetHandleMessage(OpaqueHandle* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gchandle = GCHandle.FromIntPtr(intPtr);
		return (string)gchandle.Target;
	}

	/// <summary>
	/// GCHandle is a struct, but setting Target changes the shared handle-table entry, so updating
	/// this local copy is enough; returns a for chaining.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static OpaqueHandle* SetHandleMessage(OpaqueHandle* a, string t)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gchandle = GCHandle.FromIntPtr(intPtr);
		gchandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so a later read of the same slot fails fast in
	/// FromIntPtr instead of reaching a freed handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeHandleSlot(OpaqueHandle* a)
	{
		IntPtr intPtr = new IntPtr(*(long*)a);
		GCHandle gchandle = GCHandle.FromIntPtr(intPtr);
		gchandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle with a null target and stores its IntPtr as a 64-bit value in
	/// the slot; SetHandleMessage fills the target later.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static OpaqueHandle* AllocateHandleSlot(OpaqueHandle* a)
	{
		IntPtr intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(long*)a = intPtr.ToInt64();
		return a;
	}

	/// <summary>
	/// Returns the GCHandle itself boxed as a ValueType, not the object it points to, or null when
	/// ValueHandle is null.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetStoredValue()
	{
		if (Module1.ValueHandle != null)
		{
			IntPtr intPtr = new IntPtr(Module1.ValueHandle);
			return GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// Clears ValueHandle before calling lm with the new value.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void StoreValue(object value)
	{
		Module1.ValueHandle = null;
		Module1.lm(value);
	}

	/// <summary>
	/// True when ln() returns a non-null pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasStoredValue()
	{
		return Module1.ln() != null;
	}

	/// <summary>
	/// The first call, with nothing stored yet, stores a new object and resets the depth, so it
	/// ends at 1; each further call adds one, so a second call gives 2. Every call is paired with
	/// one ReleaseSlotLock.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AcquireSlotLock()
	{
		if (!Module1.HasStoredValue())
		{
			Module1.StoreValue(new object());
			Module1.LockDepth = 0;
		}
		Module1.LockDepth++;
	}

	/// <summary>
	/// Decrements the depth and calls lp only when it returns to zero: with depth 2 the first
	/// release leaves 1 and does nothing, and the second reaches 0 and calls lp.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseSlotLock()
	{
		Module1.LockDepth--;
		if (Module1.LockDepth == 0)
		{
			Module1.lp();
		}
	}

	/// <summary>
	/// Takes one level of the slot lock and reports whether a value is stored; the level is held
	/// either way, so ReleaseSlot is still owed.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryAcquireSlot()
	{
		Module1.AcquireSlotLock();
		return Module1.HasStoredValue();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseSlot()
	{
		Module1.ReleaseSlotLock();
	}

	/// <summary>
	/// Runs setup only when TryAcquireSlot returns true. 256 bytes hold 32 eight-byte function
	/// pointers, so the capacity io is 32 entries; begin and end both start at the encoded buffer
	/// address, meaning the list is empty. Returns 1 on setup and 0 otherwise.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int num = 0;
		if (Module1.TryAcquireSlot() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			Module1.im = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			Module1.ir = Module1.im;
			Module1.io = 32UL;
			num = 1;
		}
		return num;
	}

	/// <summary>
	/// Same setup as _initatexit_m for the app-domain list, but it returns 1 even when the slot was
	/// not acquired and nothing was allocated.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (Module1.TryAcquireSlot() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32UL;
		}
		return 1;
	}

	/// <summary>
	/// The handle of the module that declares ThisModule; ResolveFunctionPointer looks up method
	/// tokens in it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The incoming pointer value is really a metadata method token: it is narrowed to int,
	/// resolved to a method in this module, and the method's native entry point is returned as a
	/// callable pointer.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)Module1.GetThisModuleHandle().ResolveMethodHandle((int)((nint)methodToken)).GetFunctionPointer().ToPointer();
	}

	/// <summary>
	/// 0 until OnAppDomainUnload first gets past its check; the atomic swap to 1 keeps the unload
	/// work from running twice, and ResetUnloadGuard sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int UnloadGuard;

	[FixedAddressValueType]
	internal static Progress InitProgress;

	[FixedAddressValueType]
	internal static Progress ExitProgress;

	/// <summary>
	/// OnAppDomainUnload returns immediately while this is 0; ResetUnloadArmed sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int UnloadArmed;

	/// <summary>
	/// Cleared by ResetLoadFailed.
	/// </summary>
	[FixedAddressValueType]
	internal static bool LoadFailed;

	[FixedAddressValueType]
	internal static Progress AppExitProgress;

	[FixedAddressValueType]
	internal static Progress DomainUnloadProgress;

	/// <summary>
	/// End of the app-domain at-exit list; it starts equal to __onexitbegin_app_domain, which marks
	/// the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value read by GetStoredValue; StoreValue clears it before passing the new
	/// object to lm.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* ValueHandle;

	/// <summary>
	/// Nesting depth of the slot lock; AcquireSlotLock sets it to 1 on first use and
	/// ReleaseSlotLock calls lp when it drops back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockDepth;

	/// <summary>
	/// Capacity of the app-domain at-exit list in entries, 32 for the 256-byte buffer.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Encoded address of the AllocHGlobal buffer holding the app-domain at-exit list; it must be
	/// decoded with DecodePointer before use.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;
}
