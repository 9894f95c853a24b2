using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MELMELIA.Win32
{
    /// <summary>Hook types of SetWindowsHookEx (WH_*).</summary>
    public enum HookType
    {
        MsgFilter = -1,
        JournalRecord = 0,
        JournalPlayback = 1,
        Keyboard = 2,
        GetMessage = 3,
        CallWndProc = 4,
        Cbt = 5,
        SysMsgFilter = 6,
        Mouse = 7,
        Debug = 9,
        Shell = 10,
        ForegroundIdle = 11,
        CallWndProcRet = 12,
        KeyboardLowLevel = 13,
        MouseLowLevel = 14,
        WH_CBT = Cbt,
    }

    /// <summary>The HCBT_* codes a CBT hook is called with.</summary>
    public enum CbtHookAction
    {
        MoveSize = 0,
        MinMax = 1,
        QueueSync = 2,
        CreateWnd = 3,
        DestroyWnd = 4,
        Activate = 5,
        ClickSkipped = 6,
        KeySkipped = 7,
        SysCommand = 8,
        SetFocus = 9,
    }

    /// <summary>user32 functions used by the common code and the controls.</summary>
    public static class User
    {
        public delegate IntPtr HookProc(HookCode code, IntPtr wParam, IntPtr lParam);

        public delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowsHookEx(HookType hookType, HookProc hookProc, IntPtr module, uint threadId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hook);

        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hook, HookCode code, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern uint MapVirtualKey(uint code, uint mapType);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern uint RegisterWindowMessage(string name);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool PostThreadMessage(uint threadId, WindowsMessage msg, UIntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern void PostQuitMessage(int exitCode);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hwnd, WindowsMessage msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hwnd, WindowsMessage msg, int wParam, string lParam);

        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hwnd, WindowsMessage msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool PeekMessage(out Msg msg, IntPtr hwnd, uint filterMin, uint filterMax, PeekMessage remove);

        [DllImport("user32.dll")]
        public static extern bool TranslateMessage(ref Msg msg);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint MsgWaitForMultipleObjectsEx(int count, IntPtr[] handles, uint milliseconds, QueueStatus wakeMask, Mwmo flags);

        [DllImport("user32.dll")]
        public static extern IntPtr DispatchMessage(ref Msg msg);

        [DllImport("user32.dll")]
        public static extern bool CallMsgFilter(ref Msg msg, int code);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowLong(IntPtr hwnd, GetWindowLong index);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint SetWindowLong(IntPtr hwnd, GetWindowLong index, uint newLong);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowLong(IntPtr hwnd, GetWindowLong index, int newLong);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hwnd, IntPtr insertAfter, int x, int y, int cx, int cy, SetWindowPosFlags flags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetWindowPlacement(IntPtr hwnd, out WindowPlacement placement);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPlacement(IntPtr hwnd, ref WindowPlacement placement);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hwnd, ShowWindowCommand command);

        [DllImport("user32.dll")]
        public static extern bool ShowScrollBar(IntPtr hwnd, ScrollBarDirection bar, bool show);

        [DllImport("user32.dll")]
        public static extern IntPtr MonitorFromRect(ref Rect rect, uint flags);

        [DllImport("user32.dll")]
        public static extern bool GetMonitorInfo(IntPtr monitor, ref MonitorInfo info);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern bool IsWindowEnabled(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetFocus();

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr parent, EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out NativePoint point);

        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr hwnd, ref NativePoint point);

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(NativePoint point);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr CreateIconFromResource(byte[] resource, uint size, bool fIcon, uint version);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool DestroyIcon(IntPtr icon);

        [DllImport("user32.dll")]
        public static extern void mouse_event(MouseEventFlags flags, int dx, int dy, MouseEventExtra data, UIntPtr extraInfo);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint processId);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hwnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextLengthW")]
        public static extern int GetWindowTextLength(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hwnd, StringBuilder text, int maxCount);

        /// <summary>The window's class name (at most 256 characters, the longest a class name can be).</summary>
        public static string GetClassName(IntPtr hwnd)
        {
            var name = new StringBuilder(257);
            int length = GetClassName(hwnd, name, name.Capacity);
            return length > 0 ? name.ToString(0, length) : string.Empty;
        }

        /// <summary>The window's title (or a control's text).</summary>
        public static string GetWindowText(IntPtr hwnd)
        {
            var text = new StringBuilder(GetWindowTextLength(hwnd) + 1);
            int length = GetWindowText(hwnd, text, text.Capacity);
            return length > 0 ? text.ToString(0, length) : string.Empty;
        }
    }

    /// <summary>
    /// A hook of one type on the calling thread. Derived classes handle the calls in
    /// <see cref="OnHookInvoked"/>; the hook is removed when the object is disposed.
    /// </summary>
    public abstract class WindowsHook : IDisposable
    {
        private readonly HookType m_type;
        // Kept in a field so the delegate is not collected while native code can still call it.
        private readonly User.HookProc m_hookProc;
        private IntPtr m_hook = IntPtr.Zero;

        protected WindowsHook(HookType type)
        {
            m_type = type;
            m_hookProc = HookCallback;
        }

        public bool IsInstalled => m_hook != IntPtr.Zero;

        /// <summary>Installs the hook for the current thread; does nothing if it is already installed.</summary>
        public void Install()
        {
            if (m_hook == IntPtr.Zero)
                m_hook = User.SetWindowsHookEx(m_type, m_hookProc, IntPtr.Zero, Kernel.GetCurrentThreadId());
        }

        public void Uninstall()
        {
            if (m_hook != IntPtr.Zero)
            {
                User.UnhookWindowsHookEx(m_hook);
                m_hook = IntPtr.Zero;
            }
        }

        protected abstract void OnHookInvoked(HookCode code, IntPtr wParam, IntPtr lParam);

        private IntPtr HookCallback(HookCode code, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes must be passed on without being processed.
            if (code >= 0)
                OnHookInvoked(code, wParam, lParam);
            return User.CallNextHookEx(m_hook, code, wParam, lParam);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Uninstall();
        }

        ~WindowsHook()
        {
            Dispose(false);
        }
    }
}

namespace MELMELIA.WinForms
{
    /// <summary>Something shown or running that another thread can close or stop at any time.</summary>
    public interface IAbortable
    {
        void Abort();
    }
}
