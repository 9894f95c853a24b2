/*
 * Turns a browser control's keyboard handling into three navigation events. It builds an inner
 * handler for the given browser, passes every CefSharp key callback to it unchanged, and listens
 * to its input and shortcut key events. Backspace input and Alt+Left raise Back, Alt+Right raises
 * Forward, and Ctrl+Tab raises CtrlTab. Disposing releases the inner handler if it is disposable.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Windows.Forms;
using MELMELIA.Controls.Browser;
namespace MELMELIA.BelriTix.View
{
    internal class KeyboardHandler : IKeyboardHandler, IDisposable
    {
        /// <summary>
        /// Receives every CEF key callback, and its events are the only source of Back, Forward and
        /// CtrlTab.
        /// </summary>
        private readonly IKeyboardHandler m_handler;
        private bool m_disposedValue = false;
        public event EventHandler Back;
        public event EventHandler Forward;
        public event EventHandler CtrlTab;
        public KeyboardHandler(ChromiumWebBrowser browser)
        {
            var handler = new WebBrowserKeyboardHandler(browser, null);
            handler.InputKeyDown += Handler_InputKeyDown;
            handler.ShortcutKeyDown += Handler_ShortcutKeyDown;
            m_handler = handler;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposedValue)
            {
                if (disposing)
                {
                    (m_handler as IDisposable)?.Dispose();
                }
                // Set even when disposing is false, so any later Dispose call does nothing.
                m_disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        private void Handler_InputKeyDown(object sender, KeyPressEventArgs e)
        {
            // Character code 8 is backspace, and marking it handled keeps it from being processed
            // further as input.
            if (e.KeyChar == 8)
            {
                Back?.Invoke(this, EventArgs.Empty);
                e.Handled = true;
            }
        }
        private void Handler_ShortcutKeyDown(object sender, KeyEventArgs e)
        {
            bool IsBackKeystroke()
            {
                // Modifiers must equal Alt exactly, so a key such as Ctrl+Alt+Left raises nothing.
                return e.KeyCode == Keys.Left && e.Modifiers == Keys.Alt;
            }
            bool IsForwardKeystroke()
            {
                return e.KeyCode == Keys.Right && e.Modifiers == Keys.Alt;
            }
            if (IsBackKeystroke())
            {
                Back?.Invoke(this, EventArgs.Empty);
            }
            else if (IsForwardKeystroke())
            {
                Forward?.Invoke(this, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.Control)
            {
                CtrlTab?.Invoke(this, EventArgs.Empty);
            }
        }
        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            // The result comes entirely from the inner handler, which decides whether the key is
            // consumed.
            return m_handler.OnPreKeyEvent(browserControl, browser, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey, ref isKeyboardShortcut);
        }
        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            return m_handler.OnKeyEvent(browserControl, browser, type, windowsKeyCode, nativeKeyCode, modifiers, isSystemKey);
        }
    }
}
