using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace MELMELIA.Controls.Browser
{
    /// <summary>
    /// Raises the browser's key presses as WinForms key events: key downs as ShortcutKeyDown,
    /// typed characters as InputKeyDown. Keys nobody handles go on to the next handler, if any.
    /// </summary>
    public class WebBrowserKeyboardHandler : IKeyboardHandler
    {
        private readonly ChromiumWebBrowser m_browser;
        private readonly IKeyboardHandler m_next;

        public event EventHandler<KeyPressEventArgs> InputKeyDown;
        public event EventHandler<KeyEventArgs> ShortcutKeyDown;

        public WebBrowserKeyboardHandler(ChromiumWebBrowser browser, IKeyboardHandler next)
        {
            m_browser = browser;
            m_next = next;
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            if (type == KeyType.RawKeyDown)
            {
                var e = new KeyEventArgs((Keys)windowsKeyCode | ToKeys(modifiers));
                ShortcutKeyDown?.Invoke(m_browser, e);
                if (e.Handled)
                    return true;
            }
            else if (type == KeyType.Char)
            {
                var e = new KeyPressEventArgs((char)windowsKeyCode);
                InputKeyDown?.Invoke(m_browser, e);
                if (e.Handled)
                    return true;
            }

            return m_next?.OnPreKeyEvent(browserControl, browser, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey, ref isKeyboardShortcut) ?? false;
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            return m_next?.OnKeyEvent(browserControl, browser, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey) ?? false;
        }

        private static Keys ToKeys(CefEventFlags modifiers)
        {
            var keys = Keys.None;
            if ((modifiers & CefEventFlags.ShiftDown) != 0) keys |= Keys.Shift;
            if ((modifiers & CefEventFlags.ControlDown) != 0) keys |= Keys.Control;
            if ((modifiers & CefEventFlags.AltDown) != 0) keys |= Keys.Alt;
            return keys;
        }
    }
}
