/*
 * Keeps one Chromium mouse router and one keyboard router installed against an ancestor window
 * handle. Install acts only on first use, ReinstallIfNecessary acts only after Install, and
 * Uninstall removes both and resets the flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CefSharp.WinForms;

namespace MELMELIA.Controls.Browser
{
    internal class ChromiumRouterHandler
    {
        private readonly ChromiumMouseRouter m_mouseRouter = new ChromiumMouseRouter();
        private readonly ChromiumKeyboardRouter m_keyboardRouter = new ChromiumKeyboardRouter();

        private bool m_routersInitialised;

        /// <summary>
        /// Subscribers attach directly to the mouse router's event, so they persist across
        /// reinstalls.
        /// </summary>
        public event EventHandler<int> MouseWheel
        {
            add => m_mouseRouter.MouseWheel += value;
            remove => m_mouseRouter.MouseWheel -= value;
        }

        /// <summary>
        /// Does nothing before Install. After it, this repeats installation on the given handle.
        /// </summary>
        public void ReinstallIfNecessary(nint ancestorHwnd)
        {
            if (m_routersInitialised)
            {
                DoInstall(ancestorHwnd);
            }
        }

        public void Install(nint ancestorHwnd)
        {
            if (!m_routersInitialised)
            {
                DoInstall(ancestorHwnd);
            }

            m_routersInitialised = true;
        }

        private void DoInstall(nint ancestorHwnd)
        {
            m_keyboardRouter.Install(ancestorHwnd);
            m_mouseRouter.Install(ancestorHwnd);
        }

        public void Uninstall()
        {
            if (!m_routersInitialised)
            {
                return;
            }

            // Removed in the reverse of the install order.
            m_mouseRouter.Uninstall();
            m_keyboardRouter.Uninstall();
            m_routersInitialised = false;
        }
    }
}
