using System;
using System.Runtime.InteropServices;

namespace MELMELIA.Win32
{
    /// <summary>RECT: edges in pixels.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width => Right - Left;
        public int Height => Bottom - Top;
    }

    /// <summary>POINT.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativePoint
    {
        public int X;
        public int Y;

        public NativePoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>MSG.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Msg
    {
        public IntPtr Hwnd;
        public uint Message;
        public UIntPtr WParam;
        public IntPtr LParam;
        public uint Time;
        public NativePoint Point;

        // The names the controls read the fields by.
        public uint msg => Message;
        public UIntPtr wParam => WParam;
    }

    /// <summary>LOGFONT (Unicode).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct LogFont
    {
        public int lfHeight;
        public int lfWidth;
        public int lfEscapement;
        public int lfOrientation;
        public int lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public Charset lfCharSet;
        public byte lfOutPrecision;
        public byte lfClipPrecision;
        public byte lfQuality;
        public byte lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string lfFaceName;
    }

    /// <summary>SW_* values of ShowWindow and WINDOWPLACEMENT.</summary>
    public enum ShowWindowCommand
    {
        Hide = 0,
        Normal = 1,
        ShowMinimized = 2,
        Maximize = 3,
        ShowNoActivate = 4,
        Show = 5,
        Minimize = 6,
        Restore = 9,
        SW_RESTORE = Restore,
    }

    /// <summary>Virtual-key code of a console key event.</summary>
    public enum VirtualKey : ushort
    {
        None = 0
    }

    /// <summary>Modifier state of a console key event.</summary>
    [Flags]
    public enum ControlKeyState : uint
    {
        None = 0,
        RightAlt = 0x1,
        LeftAlt = 0x2,
        RightCtrl = 0x4,
        LeftCtrl = 0x8,
        Shift = 0x10,
        NumLock = 0x20,
        ScrollLock = 0x40,
        CapsLock = 0x80,
        Enhanced = 0x100
    }

    /// <summary>ASSOCF flags of AssocQueryString.</summary>
    [Flags]
    public enum AssocFlag : uint
    {
        None = 0,
        InitDefaultToStar = 0x4,
        NoTruncate = 0x20,
        Verify = 0x40
    }

    /// <summary>ASSOCSTR values of AssocQueryString.</summary>
    public enum AssocString
    {
        Command = 1,
        Executable = 2,
        FriendlyDocName = 3,
        FriendlyAppName = 4
    }

    /// <summary>Extended window styles (WS_EX_*).</summary>
    [Flags]
    public enum WindowStyleEx : uint
    {
        None = 0,
        TopMost = 0x8,
        ToolWindow = 0x80,
        AppWindow = 0x40000
    }

    /// <summary>QUERY_USER_NOTIFICATION_STATE of SHQueryUserNotificationState.</summary>
    public enum QueryUserNotificationState
    {
        NotPresent = 1,
        Busy = 2,
        RunningD3dFullScreen = 3,
        PresentationMode = 4,
        AcceptsNotifications = 5,
        QuietTime = 6,
        App = 7
    }

    /// <summary>Window messages that the code sends (WM_* and TDM_* values).</summary>
    public enum WindowsMessage : uint
    {
        SetText = 0x000C,
        Quit = 0x0012,
        TdmNavigatePage = 0x0465,
        TdmClickButton = 0x0466,
        TdmSetElementText = 0x0468,
        TdmEnableButton = 0x046F,
        TdmSetButtonElevationRequiredState = 0x0473,
        TdmUpdateIcon = 0x0474,

        // Window messages the controls send or handle, under the names they use
        WM_ENABLE = 0x000A,
        WM_CLOSE = 0x0010,
        WM_LBUTTONDOWN = 0x0201,
        WM_THEMECHANGED = 0x031A,
        SETREDRAW = 0x000B,
        WM_SETCURSOR = 0x0020,
        WM_SYSCOMMAND = 0x0112,
        EmSetCueBanner = 0x1501,
        CB_SETCUEBANNER = 0x1703,
        WM_TIMER = 0x0113,
        WM_RBUTTONDOWN = 0x0204,
        LBUTTONDOWN = WM_LBUTTONDOWN,
        RBUTTONDOWN = WM_RBUTTONDOWN,
    }
}
