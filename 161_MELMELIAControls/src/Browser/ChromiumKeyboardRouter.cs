/*
 * Routes keyboard input for Chromium's widget window and supplies the browser control's default
 * context menu when one exists.
 */
using System.Windows.Forms;
using JetBrains.Annotations;

namespace MELMELIA.Controls.Browser
{
    [UsedImplicitly]
    public class ChromiumKeyboardRouter : KeyboardRouter
    {
        protected override string WindowClass => "Chrome_WidgetWin_0";

        /// <summary>
        /// Falls back to the base menu when the ancestor is not a ChromiumWebBrowserControl or has
        /// no DefaultContextMenu.
        /// </summary>
        protected override ContextMenuStrip ContextMenuStrip =>
            (m_ancestorControl as ChromiumWebBrowserControl)?.DefaultContextMenu ??
            base.ContextMenuStrip;
    }
}
