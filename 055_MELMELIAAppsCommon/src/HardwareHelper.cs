using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using MELMELIA.Controls;
using MELMELIA.Controls.Threading;
using MELMELIA.Controls.XJLinks;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// A class for abstracting hardware within an application
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Application)]
    public class HardwareHelper : IHardwareHelper
    {
        #region State

        /// <summary>
        /// Create an instance of HardwareHelper
        /// </summary>
        public HardwareHelper(
            Func<Owned<AllXJLinksDialog>> xjlinksDialogFactory,
            IUiInvoker uiInvoker,
            Func<IMainForm> mainWindow)
        {
            // Defaults to a single-link application, so unplug and plug events drive the link
            // selection dialogs until a caller clears this.
            IsSingleXJLinkApplication = true;
            m_xjlinksDialogFactory = xjlinksDialogFactory;
            m_mainWindow = mainWindow;
            m_uiInvoker = uiInvoker;
        }
        private readonly Func<Owned<AllXJLinksDialog>> m_xjlinksDialogFactory;
        private readonly Func<IMainForm> m_mainWindow;
        private bool m_isDisposed;
        private bool m_started;
        private XJLink m_currentLink;
        private IHoldHardwareHandle m_currentOwner;
        private HardwareHandle m_hardwareHandle;
        private Action<ErrorMessageEventArgs> m_showErrorHandler;
        private readonly IUiInvoker m_uiInvoker;

        #endregion

        #region Setup/Cleanup

        /// <summary>
        /// Dispose of resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose of resources
        /// </summary>
        /// <param name="disposing">Whether Dispose is currently running</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                // Handlers are detached first so an unplug arriving during teardown cannot post
                // work against a half-disposed helper.
                UnregisterEvents();
                // If the owner refuses to give up the handle, it is closed anyway, because nothing
                // will be left to release it after disposal.
                if (!ReleaseHardwareHandle())
                {
                    CloseHardwareHandle();
                }
                m_showErrorHandler = null;
            }
            // Marked disposed even when called with disposing false, so a later Dispose(true) does
            // no cleanup.
            m_isDisposed = true;
        }

        /// <summary>
        /// Start hardware monitoring
        /// </summary>
        public void Start()
        {
            // Start is reached on every CurrentLink assignment, so this guard stops the static
            // XJLink events being subscribed more than once.
            if(m_started)
            {
                return;
            }
            m_started = true;
            RegisterEvents();
        }

        #endregion

        /// <summary>
        /// The currently selected link
        /// </summary>
        public XJLink CurrentLink
        {
            get => m_currentLink;
            set
            {
                // Listeners always see the old link removed before the new one is added; assigning
                // the same link raises both events.
                if(m_currentLink != null)
                {
                    LinkRemoved?.Invoke(this, new LinkEventArgs(m_currentLink.SerialNumber));
                }
                m_currentLink = value;
                if (m_currentLink != null)
                {
                    LinkAdded?.Invoke(this, new LinkEventArgs(m_currentLink.SerialNumber));
                }
                // Assigning a link, even null, starts hardware monitoring.
                Start();
            }
        }

        /// <summary>
        /// The object which currently owns the hardware handle
        /// </summary>
        public IHoldHardwareHandle CurrentOwner => m_currentOwner;

        /// <summary>
        /// Set a handler to be called to display an error message
        /// </summary>
        /// <param name="showError">The function to be called to display an error message</param>
        public void ShowErrorHandler(Action<ErrorMessageEventArgs> showError)
        {
            m_showErrorHandler = showError;
        }

        /// <summary>
        /// True if a single XJLink is supported (false if the application can work with more than one)
        /// </summary>
        public bool IsSingleXJLinkApplication { get; set; }

        /// <summary>
        /// Acquire hardware handle
        /// </summary>
        /// <param name="newOwner">The object requesting hardware</param>
        /// <param name="config">The hardware configuration</param>
        /// <returns>A new hardware handle</returns>
        public HardwareHandle AcquireHardwareHandle(IHoldHardwareHandle newOwner, HardwareConfig config)
        {
            // Fails with null when there is no current link or the current owner refuses to
            // release.
            if (!AcquireHardware(newOwner, out _))
            {
                return null;
            }
            // The previously cached handle might not be valid any longer if the link has been unplugged, in
            // which case we'll close and dispose it here, ready for when we really need a new one
            if (m_hardwareHandle != null)
            {
                if (m_hardwareHandle.IsUnplugged)
                {
                    m_hardwareHandle.Dispose();
                    m_hardwareHandle = null;
                }
                else
                {
                    // A cached handle that is still plugged in is reused and only its
                    // configuration is replaced, so every owner shares one handle.
                    m_hardwareHandle.Config = config;
                    return m_hardwareHandle;
                }
            }
            // Reached with no cached handle; the new one is cached for later owners.
            return m_hardwareHandle = CurrentLink.GetHandle(config);
        }

        /// <summary>
        /// Reserve hardware
        /// </summary>
        /// <param name="newOwner">The new owner of the hardware handle</param>
        /// <param name="handle">The hardware handle that we had assigned to us</param>
        /// <returns>Whether the hardware could be reserved</returns>
        public bool AcquireHardware(IHoldHardwareHandle newOwner, out HardwareHandle handle)
        {
            handle = null;
            if (CurrentLink == null)
            {
                return false;
            }
            if (m_currentOwner != null)
            {
                // Reacquiring by the current owner succeeds without asking anyone to release.
                if (m_currentOwner == newOwner)
                {
                    return true;
                }
                // The previous owner can veto the switch through CanReleaseHandle, leaving
                // ownership unchanged.
                if(!ReleaseHardware(false))
                {
                    return false;
                }
            }
            m_currentOwner = newOwner;
            // Hands out the cached handle, which is null if none has been created yet; ownership
            // does not create a handle.
            handle = m_hardwareHandle;
            return true;
        }

        /// <summary>
        /// Release the current <see cref="HardwareHandle"/> and close it
        /// </summary>
        /// <returns>Whether the <see cref="HardwareHandle"/> could be released</returns>
        public virtual bool ReleaseHardwareHandle()
        {
            return ReleaseHardware(true);
        }

        /// <summary>
        /// Release the hardware handle
        /// </summary>
        /// <returns>True if the handle was released</returns>
        public bool ReleaseHardware()
        {
            return ReleaseHardware(false);
        }

        /// <summary>
        /// Release the hardware handle
        /// </summary>
        /// <param name="closeHandle">Whether the hardware handle should be closed</param>
        /// <returns>True if the handle was released</returns>
        private bool ReleaseHardware(bool closeHandle)
        {
            // With no owner, release always succeeds and only the handle is optionally closed.
            if(m_currentOwner != null)
            {
                if(!m_currentOwner.CanReleaseHandle())
                {
                    return false;
                }
                // Ownership is cleared only after the owner agrees, so a refusal leaves both owner
                // and handle untouched.
                m_currentOwner = null;
            }
            if(closeHandle)
            {
                CloseHardwareHandle();
            }
            return true;
        }

        /// <summary>
        /// Close the current hardware handle, regardless of whether it's in use
        /// </summary>
        public void CloseHardwareHandle()
        {
            if(m_hardwareHandle != null)
            {
                // Release is called before Dispose, and the field is cleared so a second call does
                // nothing.
                m_hardwareHandle.Release();
                m_hardwareHandle.Dispose();
                m_hardwareHandle = null;
            }
        }

        /// <summary>
        /// Set the hardware handle
        /// </summary>
        /// <param name="handle">The hardware handle to set</param>
        public void SetHardwareHandle(HardwareHandle handle)
        {
            // The helper takes over the handle and replaces any cached one without closing it.
            handle.Take();
            m_hardwareHandle = handle;
        }

        /// <summary>
        /// List all valid and available XJLinks
        /// </summary>
        public virtual IEnumerable<XJLink> XJLinks => XJLink.All;

        /// <summary>
        /// Raised when an XJLink is added
        /// </summary>
        public event EventHandler<LinkEventArgs> LinkAdded;
        /// <summary>
        /// Raised when an XJLink is removed
        /// </summary>
        public event EventHandler<LinkEventArgs> LinkRemoved;

        /// <summary>
        /// Show the XJLink selection dialog (unless one is already being shown)
        /// </summary>
        public void UpdateLink()
        {
            // Avoids opening a second selection dialog while one is already showing.
            if(XJLinksDialog.CurrentlyOnDialog)
            {
                return;
            }
            using (var dlg = m_xjlinksDialogFactory())
            {
                dlg.Value.SetLinks(XJLinks);
                // The dialog is shown through the UI invoker so this can be called from a non-UI
                // thread; Send waits for the result.
                DialogResult dr = m_uiInvoker.Send(() => dlg.Value.ShowDialog(DialogOwner));
                // Cancelling the dialog clears the current link, which raises LinkRemoved for the
                // old one.
                CurrentLink = dr == DialogResult.OK ? dlg.Value.SelectedLink : null;
            }
        }

        /// <summary>
        /// Returns whether we are authorised to use a hardware link
        /// </summary>
        public virtual bool CheckHardwareAuth() 
        {
            if(CurrentLink == null)
            {
                return false;
            }
            try
            {
                // A licensing failure is reported as not authorised rather than thrown.
                return (bool)Licensing.Checkout(CurrentLink.SerialNumber, AuthModule.Hardware);
            }
            catch (LicensingException)
            {
                return false;
            }
        }

        /// <summary>
        /// Handles the XJLink being unplugged, forces the user to reselect a link
        /// </summary>
        private void LinkUnplugged(object source, XJLinkEventArgs e)
        {
            var currentLink = CurrentLink;
            // Only the current link being unplugged in a single-link application triggers a
            // reselection; other links are ignored.
            if(currentLink == null || !IsSingleXJLinkApplication || 
                e.SerialNumber != currentLink.SerialNumber)
            {
                return;
            }
            // Posted to the UI thread because the unplug event may arrive on another thread and
            // this work shows modal dialogs.
            m_uiInvoker.Post(() =>
            {
                // The handle is released before the link is cleared so the owner can tidy up while
                // the link reference still exists.
                ReleaseHardwareHandle();
                CurrentLink = null;
                // Do we have another link - if not, stay on the error message until we have one
                if(XJLinks.Any())
                {
                    UpdateLink();
                }
                else
                {
                    using (var dlg = new ErrorMessagesDialog(
                        "XJLink Removed",
                        "The XJLink you are using has been removed.\n" +
                        "You will be unable to Run Code or Scan the JTAG chain until a link is plugged back in."))
                    {
                        bool shown = false;
                        // Once shown, closing the dialog by the user ends the loop; until then the
                        // loop keeps redisplaying it.
                        dlg.Shown += (a, _e) => shown = true;
                        // This is to ensure we react instantly when an XJLink is plugged in
                        void swapoutLink(object sender, LinkEventArgs a)
                        {
                            // Closing from LinkAdded ends the modal wait as soon as a link is
                            // selected, and setting shown stops the loop.
                            dlg.Close();
                            shown = true;
                        }
                        LinkAdded += swapoutLink;
                        try
                        {
                            do
                            {
                                // Stops once the dialog has been disposed or the main window has
                                // gone, since nothing remains to show it on.
                                if(dlg.IsDisposed)
                                {
                                    break;
                                }
                                if(DialogOwner == null)
                                {
                                    break;
                                }
                                dlg.ShowDialog(DialogOwner);
                            } while (!shown);
                        }
                        finally
                        {
                            // Detached in finally so the disposed dialog is never closed by a
                            // later LinkAdded.
                            LinkAdded -= swapoutLink;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Handle link being plugged in - this only happens when it's restored from being unplugged
        /// </summary>
        private void LinkPlugged(object source, XJLinkEventArgs e)
        {
            m_uiInvoker.Post(() =>
            {
                // Reselects only when no link is chosen; a plug while a link is in use is ignored.
                if (CurrentLink == null && IsSingleXJLinkApplication)
                {
                    UpdateLink();
                }
            });
        }

        /// <summary>
        /// Gets the current dialog owner
        /// </summary>
        private IWin32Window DialogOwner
        {
            get
            {
                var f = m_mainWindow() as Control;
                // A disposed main window yields null, so dialogs are not parented to a dead form.
                return f?.IsDisposed == false ? f : null;
            }
        }

        /// <summary>
        /// Register event handlers
        /// </summary>
        private void RegisterEvents()
        {
            XJLink.Unplugged += LinkUnplugged;
            XJLink.Plugged += LinkPlugged;
        }

        /// <summary>
        /// Unregister event handlers
        /// </summary>
        private void UnregisterEvents()
        {
            XJLink.Unplugged -= LinkUnplugged;
            XJLink.Plugged -= LinkPlugged;
        }
    }
}
