/*
 * Provides the modal licence-failure dialog shell shared by the network and XJLink variants, plus
 * a factory that picks a variant and a controller that fronts the static Licensing API and the
 * xjlinkmgr.exe tool. The factory asks the controller whether network licensing is enabled, builds
 * the matching dialog through its Owned factory, and sets FailureType before returning it. While
 * shown, the dialog listens for XJLink plug-ins and closes itself with DialogResult.Retry, the
 * same result the Retry button gives. The controller re-raises Licensing's server-reconnected
 * event as its own and launches the manager tool either for display or for a maintenance update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
    /// <summary>
    /// Base class used by both <see cref="NetworkLicenceDialog"/> and <see cref="XJLinkLicenceDialog"/>.
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider)),
     ConcreteClass(typeof(ConcreteLicenceDialog))]
    public abstract class LicenceDialog : XJDialog, ILicenceDialog
    {
        /// <summary>
        /// Set only when OnShown subscribed to XJLink.Plugged, so Dispose removes only a handler
        /// that was actually added; in design mode it stays false.
        /// </summary>
        private bool m_eventRegistered;
        private IContainer components;
        private Button m_buttonCancel;
        private Button m_buttonRetry;
        private Label m_labelMessage;

        /// <summary>
        /// The message displayed in the dialog
        /// </summary>
        [Description("The message displayed in the dialog")]
        [Browsable(true)]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        public string Message
        {
            get => m_labelMessage.Text;
            // Null is rejected here, but an empty string is accepted and shows a blank message.
            set => m_labelMessage.Text = value ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// The failure that caused licence validation to fail.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual LicenceResult FailureType { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected LicenceDialog()
            : base(new Settings.NullFormLayoutSettings())
        {
            // Creates the message label, the buttons and the support link; Message reads and
            // writes the label created here, so it is usable only after this call.
            InitializeComponent();
        }

        /// <inheritdoc />
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // In design mode no handler is added, which leaves m_eventRegistered false for
            // Dispose.
            if (!Melmelia.InDesignMode)
            {
                XJLink.Plugged += DevicePlugged;
                m_eventRegistered = true;
            }
        }

        /// <summary>
        /// Starts the XJLink manager and brings its window to the front.
        /// </summary>
        protected static void OpenXJLinkManager()
        {
            // Creating a controller subscribes it to Licensing.LicenceServerReconnected; the using
            // block removes that subscription again once the manager has been launched.
            using (var controller = new LicensingController())
            {
                controller.OpenXJLinkManager();
            }
        }

        /// <summary>
        /// Automatically invokes a "retry" in the re-try dialog
        /// </summary>
        protected void AutoRetry()
        {
            // Setting DialogResult before Close makes a pending ShowDialog return Retry, exactly
            // as if the Retry button had been pressed.
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void DevicePlugged(object source, XJLinkEventArgs e)
        {
            // BeginInvoke queues AutoRetry on the dialog's UI thread and returns at once, so the
            // form is closed on its own thread whatever thread raised Plugged.
            BeginInvoke(new Action(AutoRetry));
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();

                if (m_eventRegistered)
                {
                    // A static event keeps a reference to the dialog, so without this removal the
                    // disposed form would stay reachable and keep receiving plug events.
                    XJLink.Plugged -= DevicePlugged;
                    m_eventRegistered = false;
                }
            }
            base.Dispose(disposing);
        }

        private void m_labelSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Website.OpenSupportForm(this);
        }

        /// <summary>
        /// The Retry and Cancel buttons carry DialogResult values, so clicking either ends a modal
        /// ShowDialog with that result without any extra handler; the support link opens the
        /// support form.
        /// </summary>
        private void InitializeComponent()
        {
            Panel panel1;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenceDialog));
            m_labelMessage = new Label();
            m_buttonCancel = new Button();
            m_buttonRetry = new Button();
            panel1 = new Panel();
            LinkLabel m_labelSupport = new LinkLabel();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackgroundImage = (Image)resources.GetObject("panel1.BackgroundImage");
            panel1.BackgroundImageLayout = ImageLayout.Center;
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(48, 48);
            panel1.TabIndex = 7;
            // 
            // m_labelMessage
            // 
            m_labelMessage.Location = new Point(81, 12);
            m_labelMessage.Name = "m_labelMessage";
            m_labelMessage.Size = new Size(313, 39);
            m_labelMessage.TabIndex = 6;
            m_labelMessage.Text = "Line1\r\nLine2\r\nLine3";
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.Location = new Point(319, 100);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new Size(75, 23);
            m_buttonCancel.TabIndex = 9;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonRetry
            // 
            m_buttonRetry.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonRetry.DialogResult = DialogResult.Retry;
            m_buttonRetry.Location = new Point(238, 100);
            m_buttonRetry.Name = "m_buttonRetry";
            m_buttonRetry.Size = new Size(75, 23);
            m_buttonRetry.TabIndex = 8;
            m_buttonRetry.Text = "&Retry";
            m_buttonRetry.UseVisualStyleBackColor = true;
            // 
            // m_labelSupport
            // 
            m_labelSupport.AutoSize = true;
            m_labelSupport.LinkArea = new LinkArea(39, 52);
            m_labelSupport.Location = new Point(81, 64);
            m_labelSupport.Name = "m_labelSupport";
            m_labelSupport.Size = new Size(278, 17);
            m_labelSupport.TabIndex = 10;
            m_labelSupport.TabStop = true;
            m_labelSupport.Text = "For further assistance, please contact MELMELIA Support.";
            m_labelSupport.UseCompatibleTextRendering = true;
            m_labelSupport.LinkClicked += m_labelSupport_LinkClicked;
            // 
            // LicenceDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(406, 135);
            Controls.Add(m_labelSupport);
            Controls.Add(m_buttonCancel);
            Controls.Add(m_buttonRetry);
            Controls.Add(panel1);
            Controls.Add(m_labelMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "LicenceDialog";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "MELMELIA";
            ResumeLayout(false);
            PerformLayout();
        }

        DialogResult ILicenceDialog.ShowDialog()
        {
            // These explicit interface members forward to Form.ShowDialog so callers holding only
            // ILicenceDialog can show it modally, with or without an owner window.
            return base.ShowDialog();
        }

        DialogResult ILicenceDialog.ShowDialog(IWin32Window owner)
        {
            return base.ShowDialog(owner);
        }
    }

    /// <summary>
    /// Concrete class used by <see cref="TypeDescriptor"/> to provide design-time support.
    /// </summary>
    internal class ConcreteLicenceDialog : LicenceDialog
    {
    }

    [Lifetime(Lifetime.Dependent, LifetimeScope.File)]
    class LicenceDialogFactory : ILicenceDialogFactory
    {
        /// <summary>
        /// Each call to these factories yields a new Owned dialog; Create unwraps it and hands the
        /// dialog itself to the caller.
        /// </summary>
        private readonly Func<Owned<XJLinkLicenceDialog>> m_xjlinkFactory;
        private readonly Func<Owned<NetworkLicenceDialog>> m_networkFactory;
        private readonly ILicensingController m_controller;

        public LicenceDialogFactory(ILicensingController controller,
            Func<Owned<XJLinkLicenceDialog>> xjlinkFactory, Func<Owned<NetworkLicenceDialog>> networkFactory)
        {
            m_controller = controller;
            m_xjlinkFactory = xjlinkFactory;
            m_networkFactory = networkFactory;
        }

        public ILicenceDialog Create(LicenceResult failureType)
        {
            ILicenceDialog dialog;

            // Network licensing takes precedence: when it is enabled the network dialog is chosen,
            // otherwise the XJLink dialog.
            if (m_controller.IsNetworkLicensingEnabled)
            {
                dialog = m_networkFactory().Unwrap();
            }
            else
            {
                dialog = m_xjlinkFactory().Unwrap();
            }
            // Set after construction; NetworkLicenceDialog overrides this setter to choose its
            // message from the value.
            dialog.FailureType = failureType;
            return dialog;
        }

        public ILicenceDialog Create(IEnumerable<AuthModule> usableLicences, LicenceResult failureType)
        {
            ILicenceDialog dialog = Create(failureType);

            // Only the network dialog takes the licence list; for an XJLink dialog the argument is
            // ignored.
            if (dialog is NetworkLicenceDialog networkDialog)
            {
                networkDialog.UsableLicences = usableLicences;
            }
            return dialog;
        }
    }

    [Lifetime(Lifetime.SingleInstance)]
    class LicensingController : ILicensingController, IDisposable
    {
        /// <summary>
        /// These properties query Licensing on every access instead of caching; NetworkLog turns a
        /// null log into an empty string.
        /// </summary>
        public bool IsNetworkLicensingEnabled => Licensing.NetworkEnabled;

        public bool IsLicenceServerAvailable => Licensing.IsLicenceServerAvailable();

        public string NetworkLog => Licensing.NetworkLicensingLog ?? "";

        public event EventHandler LicenceServerReconnected;

        public LicensingController()
        {
            // Subscribes to the static Licensing event for the controller's lifetime; Dispose
            // removes the handler.
            Licensing.LicenceServerReconnected += OnLicenceServerReconnected;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Licensing.LicenceServerReconnected -= OnLicenceServerReconnected;
            }
        }

        public IDisposable BeginNetworkLicenceOperation()
        {
            return Licensing.BeginNetworkLicenceOperation();
        }

        public LicenceResult Checkout(AuthModule module)
        {
            return Licensing.Checkout(module);
        }

        public LicenceResult Checkout(uint serialNo, AuthModule module)
        {
            return Licensing.Checkout(serialNo, module);
        }

        public LicenceResult IsAvailable(AuthModule module)
        {
            return Licensing.IsAvailable(module);
        }

        public IEnumerable<CheckedOutLicence> GetCheckedOutLicences(AuthModule modules)
        {
            return Licensing.GetCheckedOutLicences(modules);
        }

        public void ResetLicenceServerConnection()
        {
            Licensing.ResetLicenceServerConnection();
        }

        public void OpenXJLinkManager()
        {
            // Disposing the returned Process releases its handle but leaves the manager running;
            // the window search runs on the thread pool without being awaited, so this returns
            // before the window is brought forward.
            using (RunXJLinkManager("--display"))
            {
                var _ = Task.Run(BringXJLinkManagerToFront);
            }
        }

        public async System.Threading.Tasks.Task<bool> UpdateMaintenanceFileAsync(CancellationToken token)
        {
            bool success = await Task.Run(() =>
            {
                try
                {
                    var proc = RunXJLinkManager("--maintenance");

                    // Waits up to 5000 ms; a timeout or a cancellation seen after the wait both
                    // report failure, and cancellation does not cut the wait short.
                    if (!proc.WaitForExit(5000) || token.IsCancellationRequested)
                    {
                        // proc.HasExited does not seem to always work (throws an exception claiming the process
                        // has not exited even when it just has)
                        return false;
                    }
                    else
                    {
                        // Only the low byte of the exit code decides success: 0 and 0x100 both
                        // give true, while 1 gives false.
                        return (proc.ExitCode & 0xff) == 0;
                    }
                }
                catch (Exception e)
                {
                    // Unable to update maintenance (error will be reported in licence log so
                    // will be displayed via menu item)
                    if (!token.IsCancellationRequested)
                    {
                        // Failures such as a launch error are logged unless the caller has already
                        // cancelled, and in every case yield false.
                        OutputSource.Log.WriteLine($"Failed to update maintenance: {e.Dump()}");
                    }
                    return false;
                }
            }).ConfigureAwait(false);
            
            return success;
        }

        private Process RunXJLinkManager(string arguments)
        {
            // The executable is expected in Melmelia.BinDir.
            return System.Diagnostics.Process.Start(System.IO.Path.Combine(Melmelia.BinDir, "xjlinkmgr.exe"), arguments);
        }

        private void OnLicenceServerReconnected(object sender, EventArgs e)
        {
            LicenceServerReconnected?.Invoke(this, e);
        }

        internal static void BringXJLinkManagerToFront()
        {
            // Any exception from the window search or SetForegroundWindow is swallowed, so the
            // fire-and-forget task started by OpenXJLinkManager never faults.
            try
            {
                var mainWindowHandle = GetXJLinkManagerWindowHandle();

                if (mainWindowHandle != IntPtr.Zero)
                {
                    Win32.User.SetForegroundWindow(mainWindowHandle);
                }
            }
            catch
            {
                // don't bother
            }
        }

        internal static IntPtr GetXJLinkManagerWindowHandle()
        {
            //Wait for XJLink Manager to appear
            var pollInterval = TimeSpan.FromMilliseconds(100);
            var timeout = TimeSpan.FromSeconds(2);

            // The loop runs 2000 / 100 = 20 times, so the search gives up after about two seconds
            // of sleeping plus enumeration time.
            for (int retry = 0; retry < timeout.TotalMilliseconds / pollInterval.TotalMilliseconds; retry++)
            {
                // Picks the first xjlinkmgr process that already has a main window; a process
                // still starting reports IntPtr.Zero and is skipped until a later poll.
                var proc = Array.Find(Process.GetProcessesByName("xjlinkmgr"), p => p.MainWindowHandle != IntPtr.Zero);
                if (proc != null)
                {
                    return proc.MainWindowHandle;
                }
                  
                System.Threading.Thread.Sleep(pollInterval);
            }
            return IntPtr.Zero;
        }
    }
}
