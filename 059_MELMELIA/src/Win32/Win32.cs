/*
 * Mirrors Win32 constants, structures and callback signatures as C# enums, structs and delegates,
 * and declares a few P/Invoke entry points into the OLE, accessibility and shell helper libraries.
 * The types hold no state and run no logic; native calls read their numeric values and field
 * layouts directly, so each value and field order must match what Windows expects. Several enums
 * carry alias members that share a value with another member, so either spelling yields the same
 * bits. PeekMessage builds its filter members from QueueStatus values, which ties those two enums
 * together.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Principal;
using System.Text;

namespace MELMELIA.Win32
{
	#region Type declarations

	/// <summary>
	/// Attribute bits and FILE_FLAG bits do not overlap, so one of each can be OR'd into a single
	/// argument, e.g. Normal | SequentialScan gives 0x08000080.
	/// </summary>
	[Flags]
	public enum CreateFileFlags : uint
	{
		// FILE_ATTRIBUTE_*
		Archive = 0x00000020,
		Encrypted = 0x00004000,
		Hidden = 0x00000002,
		Normal = 0x00000080,
		Offline = 0x00001000,
		Readonly = 0x00000001,
		System = 0x00000004,
		Temporary = 0x00000100,

		// FILE_FLAG_*
		BackupSemantics = 0x02000000,
		DeleteOnClose = 0x04000000,
		NoBuffering = 0x20000000,
		OpenNoRecall = 0x00100000,
		OpenReparsePoint = 0x00200000,
		Overlapped = 0x40000000,
		PosixSemantics = 0x01000000,
		RandomAccess = 0x10000000,
		SessionAware = 0x00800000,
		SequentialScan = 0x08000000,
		/// <summary>
		/// 0x80000000 does not fit in an int, which is why the enum's base type is uint.
		/// </summary>
		WriteThrough = 0x80000000
	}

	public enum CtrlType
	{
		/// <summary>
		/// ControlBreak takes 1 from the preceding member and Shutdown follows Logoff as 6; the
		/// values 3 and 4 have no member.
		/// </summary>
		ControlC = 0,
		ControlBreak,
		Close = 2,
		Logoff = 5,
		Shutdown
	}

	[Flags]
	public enum DefineDosDevice : uint
	{
		None = 0,
		RemoveDefinition = 0x02
	}

	/// <summary>
	/// The two option bits can be OR'd, giving 3; the upper-case members are aliases with identical
	/// values.
	/// </summary>
	public enum DuplicateOptions : uint
	{
		None = 0,
		CloseSource = 1,
		SameAccess = 2,

		// Names other parts use for the values above
		DUPLICATE_CLOSE_SOURCE = CloseSource,
		DUPLICATE_SAME_ACCESS = SameAccess
	}

	// LOGFONT with custom closing null-terminated name and style strings
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct EnumLogFontEx
	{
		/// <summary>
		/// Must stay the first field, because native code reads the leading bytes of this struct as
		/// a LOGFONT.
		/// </summary>
		public LogFont elfLogFont;

		/// <summary>
		/// ByValTStr marshals each string as a fixed inline buffer of SizeConst characters, so a
		/// longer value is truncated to fit together with its terminator.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string elfFullName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string elfStyle;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string elfScript;
	}

	/// <summary>
	/// The ExitWindows() action constants.
	/// </summary>
	[Flags]
	public enum ExitWindows : uint
	{
		/// <summary>
		/// LogOff is 0, so HasFlag(ExitWindows.LogOff) is true for every value; Force and
		/// ForceIfHung are OR'd onto an action, e.g. Reboot | Force = 0x06.
		/// </summary>
		LogOff = 0x00,
		ShutDown = 0x01,
		Reboot = 0x02,
		PowerOff = 0x08,
		RestartApps = 0x40,
		Force = 0x04,
		ForceIfHung = 0x10
	}

	public enum FileType
	{
		/// <summary>
		/// Implicit values run 0 to 3 in declaration order.
		/// </summary>
		Unknown,
		Disk,
		Char,
		Pipe
	}

	/// <summary>
	/// The font families.
	/// </summary>
	// Often but not shown in winuser.h where all the other FF_* constants are #defined.
	// See https://msdn.microsoft.com/en-us/library/cc211951.aspx
	public enum FontFamily : byte
	{
		/// <summary>
		/// Packs two fields into one byte, with pitch in the low bits and family in bits 4–7, so
		/// Swiss | VariablePitch gives 0x22; DefaultPitch and DontCare are both 0, so neither can
		/// be tested as a bit.
		/// </summary>
		DefaultPitch = 0 << 0,
		FixedPitch = 1 << 0,
		VariablePitch = 2 << 0,
		DontCare = 0 << 4,
		Roman = 1 << 4,
		Swiss = 2 << 4,
		Modern = 3 << 4,
		Script = 4 << 4,
		Decorative = 5 << 4
	}

	public enum FontType
	{
		/// <summary>
		/// Distinct bit values, so a font type can report more than one at once.
		/// </summary>
		Raster = 1,
		Device = 2,
		TrueType = 4
	}

	public enum GetAncestorFlags : uint
	{
		/// <summary>
		/// Sequential selector values, not bits; pass exactly one.
		/// </summary>
		Parent = 1,
		Root = 2,
		RootOwner = 3
	}

	[Flags]
	public enum GetFinalPathFlags : uint
	{
		// First group values
		VolumeNameDos = 0x00000000,
		FileNameNormalized = 0x00000000,
		// mutually exclusive with previous, mutually exclusive within group

		// Second group values
		VolumeNameGuid = 0x1,
		VolumeNameNT = 0x2,
		VolumeNameNone = 0x4,
		// mutually exclusive with previous, mutually exclusive within group

		// Third group values
		FileNameOpened = 0x8
	}

	public enum GetWindowLong
	{
		/// <summary>
		/// Negative indexes select fields of the window's data; GWL_STYLE and WindowStyle are
		/// aliases of Style (-16).
		/// </summary>
		ExStyle = -20,
		Id = -12,
		Style = -16,
		WndProc = -4,
		GWL_STYLE = Style,
		WindowStyle = Style
	}

	#region GetWindow

	public enum GetWindowType : uint
	{
		/// <summary>
		/// Each value names one relationship to follow from the given window; they are not
		/// combinable bits.
		/// </summary>
		First = 0,
		Last = 1,
		Next = 2,
		Previous = 3,
		Owner = 4,
		Child = 5,
		EnabledPopup = 6
	}

	#endregion

	public enum GuiResources : uint
	{
		GdiObjects = 0,
		UserObjects = 1
	}

	/// <summary>
	/// Failure codes have the high bit set, so as hex literals they exceed int.MaxValue and need
	/// unchecked casts, e.g. 0x80070057 becomes -2147024809; S_FALSE stays non-negative and
	/// therefore counts as success.
	/// </summary>
	public static class HResults
	{
		public const int S_OK = 0;
		public const int S_FALSE = 1;
		public const int CLIPBRD_E_CANT_OPEN = unchecked((int)0x800401D0);
		public const int E_OUTOFMEMORY = unchecked((int)0x8007000E);
		public const int E_INVALIDARG = unchecked((int)0x80070057);
	}

	/// <summary>
	/// Returning true reports the console control event as handled; returning false passes it on to
	/// the next handler.
	/// </summary>
	public delegate bool HandlerRoutine(CtrlType CtrlType);

	public enum HookCode
	{
		Action = 0,
		GetNext = 1,
		Skip = 2,
		NoRemove = 3,
		SysModalOn = 4,
		SysModalOff = 5
	}

	[Flags]
	public enum InputMessageDeviceType : uint
	{
		Unavailable = 0x0,
		Keyboard = 0x1,
		Mouse = 0x2,
		Touch = 0x4,    // Input event generated from a touch digitizer.
		Pen = 0x8,
		Touchpad = 0x10
	}
	[Flags]
	public enum InputMessageOriginId : uint
	{
		Unavailable = 0x0,
		Hardware = 0x1,
		Injected = 0x2,
		System = 0x4
	}

	/// <summary>
	/// Both enums marshal as 4-byte unsigned values, giving an 8-byte struct.
	/// </summary>
	public struct InputMessageSource
	{
		[MarshalAs(UnmanagedType.U4)]
		public InputMessageDeviceType deviceType;

		[MarshalAs(UnmanagedType.U4)]
		public InputMessageOriginId originId;
	}

	// Keyboard event
	[StructLayout(LayoutKind.Explicit)]
	public struct InputRecord
	{
		/// <summary>
		/// The payload sits at offset 4, after the 2-byte type and 2 bytes of padding; only the key
		/// view is declared, so read KeyEvent only when EventType is Key.
		/// </summary>
		[FieldOffset(0)]
		public InputRecordEventType EventType;

		[FieldOffset(4)]
		public KeyEventRecord KeyEvent;
	}

	public enum InputRecordEventType : ushort
	{
		Key = 0x0001,
		Mouse = 0x0002,
		WindowBufferSize = 0x0004,
		Menu = 0x0008,
		Focus = 0x0010
	}

	[Flags]
	public enum KeyEventFlags : int
	{
		None = 0x0,
		KeyDown = 0x0, // Not a real flag; key down and key up are the same thing :(
		ExtendedKey = 0x1,
		KeyUp = 0x2,
		Unicode = 0x4,
		ScanCode = 0x8
	}

	/// <summary>
	/// Offsets are fixed explicitly: a 4-byte BOOL at 0, the repeat count at 4, key codes at 6 and
	/// 8, the UTF-16 character at 10 and the control-key state at 12.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
	public struct KeyEventRecord
	{
		[FieldOffset(0), MarshalAs(UnmanagedType.Bool)]
		public bool bKeyDown;

		[FieldOffset(4), MarshalAs(UnmanagedType.U2)]
		public ushort wRepeatCount;

		[FieldOffset(6), MarshalAs(UnmanagedType.U1)]
		public VirtualKey wVirtualKeyCode;

		[FieldOffset(8), MarshalAs(UnmanagedType.U2)]
		public ushort wVirtualScanCode;

		[FieldOffset(10)]
		public char UnicodeChar;

		[FieldOffset(12), MarshalAs(UnmanagedType.U4)]
		public ControlKeyState dwControlKeyState;
	}

	#region RegisterHotKey

	/// <summary>
	/// Modifiers are OR'd together for a hot key, and NoRepeat lies well above them, e.g. Control |
	/// Shift | NoRepeat = 0x4006.
	/// </summary>
	[Flags]
	public enum KeyModifiers : int
	{
		None = 0x0,
		Alt = 0x1,
		Control = 0x2,
		Shift = 0x4,
		Win = 0x8,
		NoRepeat = 0x4000
	}

	#endregion

	[Flags]
	public enum KeystrokeFlags : uint
	{
		/// <summary>
		/// Describes the bit fields of a keystroke message's lParam: the repeat count is (lParam
		/// &amp; RepeatMask) and the scan code is (lParam &amp; ScanCodeMask) &gt;&gt; 16, so
		/// 0x001E0001 gives scan code 0x1E with a repeat of 1.
		/// </summary>
		RepeatMask = 0x0000FFFF,
		ScanCodeMask = 0x00FF0000,
		Extended = 0x01000000,
		DlgMode = 0x08000000,
		MenuMode = 0x10000000,
		AltDown = 0x20000000,
		Repeat = 0x40000000,
		Up = 0x80000000
	}

	[Flags]
	public enum LockFileFlags : int
	{
		None = 0,
		FailImmediately = 1,
		ExclusiveLock = 2
	}

	/// <summary>
	/// A 64-bit identifier split into an unsigned low half and a signed high half; recombine as
	/// ((long)HighPart &lt;&lt; 32) | LowPart.
	/// </summary>
	public struct Luid
	{
		public uint LowPart;
		public int HighPart;
	}

	public struct LuidAndAttributes
	{
		public Luid Luid;
		public uint Attributes;
	}

	/// <summary>
	/// MapVirtualKey() map types.
	/// </summary>
	[Flags]
	public enum MapVk : uint
	{
		/// <summary>
		/// Sequential mode numbers 0–4; pass exactly one rather than OR-ing them.
		/// </summary>
		VkToVsc = 0,
		VscToVk = 1,
		VkToChar = 2,
		VscToVkEx = 3,
		VkToVscEx = 4
	}

	public struct MonitorInfo
	{
		/// <summary>
		/// Per Win32 convention, cbSize must be set to Marshal.SizeOf(typeof(MonitorInfo)) before
		/// the struct is passed in.
		/// </summary>
		public int cbSize;
		public Rect rcMonitor;
		public Rect rcWork;
		public uint dwFlags;
	}

	public enum MouseActivate
	{
		Activate = 1,
		ActivateAndEat = 2,
		NoActivate = 3,
		NoActivateAndEat = 4
	}

	[Flags]
	public enum MouseEventExtra
	{
		None = 0x0,
		XButton1 = 0x1,
		XButton2 = 0x2
	}

	[Flags]
	public enum MouseEventFlags : uint
	{
		/// <summary>
		/// Down and up are separate bits, so one event can report several button transitions at
		/// once.
		/// </summary>
		LeftDown = 0x00000002,
		LeftUp = 0x00000004,
		MiddleDown = 0x00000020,
		MiddleUp = 0x00000040,
		Move = 0x00000001,
		Absolute = 0x00008000,
		RightDown = 0x00000008,
		RightUp = 0x00000010,
		Wheel = 0x00000800,
		XUp = 0x0100,
		XDown = 0x0080
	}

	public struct MouseHookStructEx
	{
		public NativePoint pt;
		public IntPtr hwnd;
		public uint wHitTestCode;
		public IntPtr dwExtraInfo;
		public uint mouseData;
	}

	// Flags for MsgWaitForMultipleObjectsEx
	public enum Mwmo
	{
		/// <summary>
		/// WaitAll, Alertable and InputAvailable are distinct bits and can be combined;
		/// INPUTAVAILABLE is an alias.
		/// </summary>
		None = 0,
		Alertable = 0x0002,
		InputAvailable = 0x0004,
		WaitAll = 0x0001,
		INPUTAVAILABLE = InputAvailable
	}

	public static class Ole
	{
		/// <summary>
		/// PreserveSig = false makes the runtime throw on a failing HRESULT and return the out
		/// interface as the method's result.
		/// </summary>
		[DllImport("oleaut32.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
		public static extern ITypeLib LoadTypeLib(string file);

		/// <summary>
		/// LPStruct passes the Guid by pointer, as a REFIID expects; failures surface as
		/// exceptions.
		/// </summary>
		[DllImport("oleacc.dll", PreserveSig = false)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public static extern Object ObjectFromLresult(IntPtr lResult, [MarshalAs(UnmanagedType.LPStruct)] Guid refiid, IntPtr wParam);

		/// <summary>
		/// Returns the raw HRESULT, which can be compared with HResults.S_OK.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int RevokeDragDrop(IntPtr hwnd);

		/// <summary>
		/// Returns the raw HRESULT; ppv holds the created object only when the result is a success
		/// code.
		/// </summary>
		[DllImport("ole32.dll")]
		public static extern int CoCreateInstance([In] ref Guid rclsid, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, [In] uint dwClsContext, [In] ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppv);
	}

	[Flags]
	public enum PeekMessage : uint
	{
		NoRemove = 0x0000,
		Remove = 0x0001,
		NoYield = 0x0002,
		/// <summary>
		/// Filter members shift a QueueStatus mask into the high word: Input is (0x0407) &lt;&lt;
		/// 16 = 0x04070000 and Paint is 0x20 &lt;&lt; 16 = 0x00200000; combine one of them with
		/// Remove or NoRemove.
		/// </summary>
		Input = (uint)(QueueStatus.RawInput | QueueStatus.Input) << 16,
		PostMessage = (uint)(QueueStatus.PostMessage | QueueStatus.HotKey | QueueStatus.Timer) << 16,
		Paint = (uint)QueueStatus.Paint << 16,
		SendMessage = (uint)QueueStatus.SendMessage << 16,
		REMOVE = Remove
	}

	// Note: can use SafeFileHandle for CreateNamedPipe return value rather than IntPtr
	[Flags]
	public enum PipeOpenMode : uint
	{
		/// <summary>
		/// Duplex is the OR of Inbound and Outbound (1 | 2 = 3).
		/// </summary>
		AccessDuplex = 0x00000003,
		AccessInbound = 0x00000001,
		AccessOutbound = 0x00000002,
		FirstPipeInstance = 0x00080000,
		WriteThrough = 0x80000000,
		Overlapped = 0x40000000
	}

	public enum PowerRequestType
	{
		/// <summary>
		/// Implicit values run 0 to 3.
		/// </summary>
		PowerRequestDisplayRequired = 0,
		PowerRequestSystemRequired,
		PowerRequestAwayModeRequired,
		PowerRequestExecutionRequired
	}

	[Flags]
	public enum ProcessCreationFlags : uint
	{
		CreateBreakawayFromJob = 0x01000000,
		CreateDefaultErrorMode = 0x04000000,
		CreateNewConsole = 0x00000010,
		CreateNewProcessGroup = 0x00000200,
		CreateNoWindow = 0x08000000,
		CreateProtectedProcess = 0x00040000,
		CreatePreserveCodeAuthzLevel = 0x02000000,
		CreateSeparateWowVdm = 0x00000800,
		CreateSharedWowVdm = 0x00001000,
		CreateSuspended = 0x00000004,
		CreateUnicodeEnvironment = 0x00000400,
		DebugOnlyThisProcess = 0x00000002,
		DebugProcess = 0x00000001,
		DetachedProcess = 0x00000008,
		ExtendedStartupinfoPresent = 0x00080000,
		InheritParentAffinity = 0x00010000
	}

	[Flags]
	public enum QueueStatus : uint
	{
		Key = 0x0001,
		MouseMove = 0x0002,
		MouseButton = 0x0004,
		/// <summary>
		/// Input refers to RawInput, which is declared later; C# resolves the reference regardless
		/// of order, giving 0x0407, while Refresh is 0xA5, AllEvents 0x4BF and AllInput 0x4FF.
		/// </summary>
		Mouse = MouseMove | MouseButton,
		Input = Mouse | Key | RawInput,
		PostMessage = 0x0008,
		Timer = 0x0010,
		Paint = 0x0020,
		SendMessage = 0x0040,
		HotKey = 0x0080,
		Refresh = HotKey | Key | MouseButton | Paint,
		// Fires if anything is in any queue, even if/after you check.
		AllEvents = Input | PostMessage | Timer | Paint | HotKey,
		// Fires if anything is in any queue, even if/after you check.
		AllInput = AllEvents | SendMessage,
		// Fires if anything is in the posted queue, but doesn't consider Paint.
		AllPostMessage = 0x0100,
		RawInput = 0x0400,
		ALLINPUT = AllInput
	}

	public enum ScrollBarDirection
	{
		/// <summary>
		/// Implicit values 0–3; SB_VERT aliases Vertical (1).
		/// </summary>
		Horizontal,
		Vertical,
		Control,
		Both,
		SB_VERT = Vertical
	}

	public enum ScrollBarMove
	{
		Bottom = 7
	}


	#region Scrolling

	#region Scroll bar constants

	[Flags]
	public enum ScrollInfoMask
	{
		Range = 0x1,
		Page = 0x2,
		Position = 0x4,
		DisableNoScroll = 0x8,
		TrackPosition = 0x10,
		/// <summary>
		/// All is 0x17 and leaves out DisableNoScroll, which must be added separately when wanted.
		/// </summary>
		All = Range | Page | Position | TrackPosition
	}

	#endregion

	#region SetWindowPos

	/// <summary>
	/// Several names share a value: DrawFrame and FrameChanged are both 0x20, and NoOwnerZorder and
	/// NoReposition are both 0x200; e.g. NoMove | NoSize | NoZorder | NoActivate = 0x17.
	/// </summary>
	public enum SetWindowPosFlags : uint
	{
		AsyncWindowPos = 0x4000,
		DeferErase = 0x2000,
		DrawFrame = 0x0020,
		FrameChanged = 0x0020,
		HideWindow = 0x0080,
		NoActivate = 0x0010,
		NoCopyBits = 0x0100,
		NoMove = 0x0002,
		NoOwnerZorder = 0x0200,
		NoRedraw = 0x0008,
		NoReposition = 0x0200,
		NoSendChanging = 0x0400,
		NoSize = 0x0001,
		NoZorder = 0x0004,
		ShowWindow = 0x0040,
		SWP_FRAMECHANGED = FrameChanged,
		SWP_NOACTIVATE = NoActivate,
		SWP_NOMOVE = NoMove,
		SWP_NOZORDER = NoZorder,
		NoZeposition = NoZorder,
		// The find and replace dialog's (161) names.
		NOMOVE = NoMove,
		NOSIZE = NoSize,
		NOZORDER = NoZorder,
		NOACTIVATE = NoActivate
	}

	#endregion

	#endregion

	public static class Shlwapi
	{
		/// <summary>
		/// pcchOut carries the buffer capacity in characters on input and the length written or
		/// required on output, so the StringBuilder's capacity must be at least that value.
		/// </summary>
		[DllImport("Shlwapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern uint AssocQueryString(AssocFlag flags, AssocString str, string pwszAssoc,
			string pwszExtra, [Out] StringBuilder pwszOut, [In, Out] ref uint pcchOut);
	}

	[Flags]
	public enum ShutdownReason : uint
	{
		// majorreason uses 8 bits, 18 - 1f inclusive
		MajorApplication = 0x00040000,   // Application_*
		MajorHardware = 0x00010000,      // Hardware_*
		MajorLegacyApi = 0x00070000,     // <none>
		MajorOperatingSystem = 0x00020000, // OperatingSystem_*
		MajorOther = 0x00000000,         // Other_*
		MajorPower = 0x00060000,         // Power_*
		MajorSoftware = 0x00030000,      // Software_*
		MajorSystem = 0x00050000,        // System_*

		// minorreason uses 16 bits, 0 - 15 inclusive
		MinorBlueScreen = 0x0000000F,    // <none>
		MinorCordUnplugged = 0x0000000b, // <none>
		MinorDisk = 0x00000007,          // <none>
		MinorEnvironment = 0x0000000c,   // <none>
		MinorHardwareDriver = 0x0000000d, // Driver_*
		MinorHotfix = 0x00000011,        // <none>
		MinorHung = 0x00000005,          // <none>
		MinorInstallation = 0x00000002,  // Installation_*
		MinorMaintenance = 0x00000001,   // Maintenance_*
		MinorMMC = 0x00000019,           // <none>
		MinorNetworkConnectivity = 0x00000014, // Connectivity_*
		MinorNetworkCard = 0x00000009,   // <none>
		MinorOther = 0x00000000,         // <none>
		MinorOtherDriver = 0x0000000e,   // Driver_*
		MinorPowerSupply = 0x0000000a,   // <none>
		MinorProcessor = 0x00000008,     // <none>
		MinorReconfig = 0x00000004,      // Reconfig_*
		MinorSecurity = 0x00000013,      // Security_
		MinorSecurityFix = 0x00000012,   // SecurityFix_*
		MinorSecurityFixUninstall = 0x00000018, // <none>
		MinorServicePack = 0x00000010,   // ServicePack_*
		MinorServicePackUninstall = 0x00000016, // ServicePackUninstall_*
		MinorTermSrv = 0x00000020,       // TerminalServices_*
		MinorUnstable = 0x00000006,      // <none>
		MinorUpgrade = 0x00000003,       // Upgrade_*
		MinorWMI = 0x00000015,           // <none>

		FlagUserDefined = 0x40000000,
		FlagPlanned = 0x80000000
	}

	public enum StandardHandle
	{
		/// <summary>
		/// Negative identifiers select the process's standard streams rather than real handles.
		/// </summary>
		Input = -10,
		Output = -11,
		Error = -12
	}

	public enum SysCommand
	{
		Minimize = 0xF020
	}

	public struct TOOLINFO
	{
		/// <summary>
		/// Per Win32 convention, cbSize must hold the struct's marshaled size before use.
		/// </summary>
		public int cbSize;
		public ToolTipFlags uFlags;
		public IntPtr hwnd;
		public IntPtr uId;
		public Rect rect;
		public IntPtr hinst;
		public IntPtr lpwszText;
		public IntPtr lParam;
		public IntPtr lpReserved;
	}

	[Flags]
	public enum ThreadAccess : uint
	{
		/// <summary>
		/// Access rights are bits that can be OR'd, e.g. SuspendResume | QueryInformation = 0x42.
		/// </summary>
		Terminate = 0x00000001,
		SuspendResume = 0x00000002,
		GetContext = 0x00000008,
		SetContext = 0x00000010,
		SetInformation = 0x00000020,
		QueryInformation = 0x00000040,
		SetThreadToken = 0x00000080,
		Impersonate = 0x00000100,
		DirectImpersonation = 0x00000200,
		Synchronize = 0x00100000
	}

	/// <summary>
	/// The timer APC callback.
	/// </summary>
	public delegate void TimerAPCProc(IntPtr completionArg, UInt32 timerLowValue, UInt32 timerHighValue);

	[Flags]
	public enum TokenAccess
	{
		None = 0,
		/// <summary>
		/// Query | AdjustPrivileges = 40.
		/// </summary>
		Query = 8,
		AdjustPrivileges = 32
	}

	[Flags]
	public enum ToolTipFlags
	{
		IdIsHwnd = 0x01,
		CenterTip = 0x02,
		RtlReading = 0x04,
		SubClass = 0x10,
		Track = 0x20,
		Absolute = 0x80,
		Transparent = 0x100,
		ParseLinks = 0x1000,
		DiSetItem = 0x8000
	}

	public enum TreeViewStyleEx
	{
		NoSingleCollapse = 0x1,
		Multiselect = 0x2,
		DoubleBuffer = 0x4,
		NoIndentState = 0x8,
		RichTooltip = 0x10,
		AutoHScroll = 0x20,
		FadeInOutExpandos = 0x40,
		PartialCheckboxes = 0x80,
		ExclusionCheckboxes = 0x100,
		DimmedCheckboxes = 0x200,
		DrawImageAsync = 0x400
	}

	[Flags]
	public enum TvItemFlags : uint
	{
		None = 0u,
		State = 0x8u,
		Handle = 0x10u,
		SelectedImage = 0x20u
	}

	[Flags]
	public enum TvItemState : uint
	{
		None = 0u,
		Bold = 0x0010u,
		Expanded = 0x0020u,
		/// <summary>
		/// Bits 12–15 hold the state image index, read as (state &amp; StateImageMask) &gt;&gt; 12.
		/// </summary>
		StateImageMask = 0xF000u
	}

	public enum UpdateLayeredWindowFlags
	{
		/// <summary>
		/// Distinct bits, although the enum is not marked [Flags].
		/// </summary>
		None = 0x0,
		ColorKey = 0x1,
		Alpha = 0x2,
		Opaque = 0x4
	}

	public enum WaitResult : uint
	{
		/// <summary>
		/// A wait on several handles returns Object0 plus the index of the signaled handle, or
		/// Abandoned plus that index; Failed needs the uint base type.
		/// </summary>
		Object0 = 0x00000000,
		Abandoned = 0x00000080,
		IoCompletion = 0x000000C0,
		Failed = 0xFFFFFFFF
	}

	public delegate void WaitableTimerCallback(object state, DateTime tickTime);

	#region Win32 error types

	public enum Win32Error
	{
		/// <summary>
		/// Values equal the system error numbers, so a last-error code can be cast here; an
		/// unlisted code still casts but matches no member.
		/// </summary>
		Success = 0,
		FileNotFound = 2,
		PathNotFound = 3, // ERROR_PATH_NOT_FOUND
		InvalidHandle = 6,
		NotEnoughMemory = 8,
		DeviceNotReady = 21,
		SharingViolation = 32,
		LockViolation = 33,
		NotSupported = 50, // ERROR_NOT_SUPPORTED
		BrokenPipe = 109,
		InvalidName = 123,
		NotLocked = 158,
		AlreadyExists = 183,
		NoData = 232,
		MoreData = 234,

		HotKeyAlreadyRegistered = 1409,
		UserMappedFile = 1224
	}

	#endregion

	#region GetWindowPlacement

	public struct WindowPlacement
	{
		/// <summary>
		/// Length must be set to the struct's marshaled size before the call.
		/// </summary>
		public int Length;
		public int Flags;
		public ShowWindowCommand ShowCmd;
		public NativePoint MinPosition;
		public NativePoint MaxPosition;
		public Rect NormalPosition;
	}

	#endregion

	#region Window styles

	[Flags]
	public enum WindowStyle : uint
	{
		Overlapped = 0x0U,
		TabStop = 0x00010000U,
		/// <summary>
		/// TabStop and MaximizeBox share 0x10000, so the bit's meaning depends on the kind of
		/// window; Caption equals Border | DlgFrame (0x00C00000).
		/// </summary>
		MaximizeBox = 0x00010000U,
		MinimizeBox = 0x00020000U,
		ThickFrame = 0x00040000U,
		SysMenu = 0x00080000U,
		HScroll = 0x00100000U,
		VScroll = 0x00200000U,
		DlgFrame = 0x00400000U,
		WS_DLGFRAME = DlgFrame,
		DialogFrame = DlgFrame,
		Border = 0x00800000U,
		Caption = 0x00C00000U,
		Maximize = 0x01000000U,
		ClipChildren = 0x02000000U,
		ClipSiblings = 0x04000000U,
		Minimize = 0x20000000U,
		Child = 0x40000000U,
		Disabled = 0x08000000U,
		Visible = 0x10000000U,
		Popup = 0x80000000U,
		ButtonAutoCheckBox = 0x00000003U,
		ModalFrame = 0x00000080U
	}

	#endregion

	#endregion
}
