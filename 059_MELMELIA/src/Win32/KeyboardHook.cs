using System;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Win32
{
    /// <summary>
    /// Installs a keyboard hook for the thread that constructed the instance, so construct it on
    /// the interface thread. Events are raised on that thread.
    /// </summary>
    public class KeyboardHook : IDisposable
    {
        public event EventHandler<KeyboardHookEventArgs>? KeyUp;
        public event EventHandler<KeyboardHookEventArgs>? KeyDown;
        public event EventHandler<KeyboardHookEventArgs>? KeyPressed;

        public bool IsDisposed { get; private set; }

        public bool Enabled
        {
            get => m_hookHandle != IntPtr.Zero;
            set
            {
                // The old hook is always removed first. Setting true twice reinstalls the hook
                // instead of stacking a second one. Setting false after disposal does not throw.
                if (m_hookHandle != IntPtr.Zero)
                {
                    User.UnhookWindowsHookEx(m_hookHandle);
                    m_hookHandle = IntPtr.Zero;
                }
                if (value)
                {
                    if (IsDisposed)
                        throw new ObjectDisposedException(GetType().FullName);
                    m_hookHandle = User.SetWindowsHookEx(HookType.Keyboard, m_keyboardHookDelegate, IntPtr.Zero, m_uiThreadId);
                }
            }
        }

        private readonly uint m_uiThreadId = 0xFFFFFFFF;

        private IntPtr m_hookHandle = IntPtr.Zero;
        /// <summary>
        /// The delegate is kept in a field for the lifetime of the instance. If it were collected
        /// while the hook was installed, native code would call a freed callback.
        /// </summary>
        private readonly User.HookProc m_keyboardHookDelegate;

        public KeyboardHook()
        {
            m_uiThreadId = Kernel.GetCurrentThreadId();
            m_keyboardHookDelegate = KeyboardCallBackHook;
        }

        ~KeyboardHook()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // This also runs from the finalizer, because the hook handle is a native resource the
            // garbage collector does not release.
            if (!IsDisposed)
                Enabled = false;
            IsDisposed = true;
        }

#region Keyboard hook callback and event invoker

        private IntPtr KeyboardCallBackHook(HookCode code, IntPtr wParam, IntPtr lParam)
        {
            // Negative codes must be passed on unprocessed.
            if (code < 0)
                return User.CallNextHookEx(IntPtr.Zero, code, wParam, lParam);

            Keys keys = unchecked((Keys)wParam.ToInt64());
            var keyboardEventArgs = new KeyboardHookEventArgs(keys);
            var keystrokeFlags = unchecked((KeystrokeFlags)lParam.ToInt64());
            var keyUp = (keystrokeFlags & KeystrokeFlags.Up) != 0;

            if (keyUp)
                InvokeHandler(KeyUp, keyboardEventArgs);
            else
                InvokeHandler(KeyDown, keyboardEventArgs);
            // A nonzero result stops the keystroke from reaching the window. KeyPressed runs after
            // the result is fixed, so setting Suppress in a KeyPressed handler has no effect on
            // this keystroke.
            var result = keyboardEventArgs.Suppress ? new IntPtr(1) : User.CallNextHookEx(IntPtr.Zero, code, wParam, lParam);
            if (keyUp)
                InvokeHandler(KeyPressed, keyboardEventArgs);
            return result;
        }

        private void InvokeHandler(EventHandler<KeyboardHookEventArgs>? handler, KeyboardHookEventArgs eventArgs)
        {
            bool ShouldSuppress() =>
                false;

            try
            {
                if (handler != null)
                    handler(this, eventArgs);
            }
            catch (Exception ex) when (ShouldSuppress())
            {
                OutputSource.Error.WriteLine($"Unhandled exception in {nameof(KeyboardHook)}: {ex.Message}");
                OutputSource.Error.WriteLine(ex.Dump());
            }
        }
#endregion
    }

    public class KeyboardHookEventArgs : EventArgs
    {
        public Keys Keys { get; }

        public Keys Modifiers { get; }

        public bool Suppress { get; set; }

        public KeyboardHookEventArgs(Keys keys)
        {
            Keys = keys;

            // Modifiers come from the live keyboard state when the event is built, not from the
            // key value, and only Alt, Control and Shift are recorded.
            Modifiers = Keys.None;
            if ((Control.ModifierKeys & Keys.Alt) != 0)
                Modifiers |= Keys.Alt;
            if ((Control.ModifierKeys & Keys.Control) != 0)
                Modifiers |= Keys.Control;
            if ((Control.ModifierKeys & Keys.Shift) != 0)
                Modifiers |= Keys.Shift;
        }
    }
}
