/*
 * Shows the network-licensing variant of the licence dialog, whose message depends on FailureType
 * and which adds a More Information menu for licence users, the network log and XJLink Manager.
 * Once shown it polls the licence server every PollInterval, 30 seconds by default, and closes
 * itself with Retry as soon as the server is available; a server-reconnected event from the
 * controller has the same effect. Dispose cancels the polling token and unsubscribes from the
 * controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Threading;
using MELMELIA.Errors;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
    [MELMELIA.Help.HelpTopicAttribute(HelpFile = "Index.belritix", Topic = "/licensing/errors.html#network")]
    class NetworkLicenceDialog : LicenceDialog
    {
        private const string NoLicenceMessage =
            "No licence was found for this application.\r\n" +
            "Unable to obtain a network licence and no licence was found in any attached XJLink.";

        private const string NoMaintenanceMessage =
            "The maintenance contract for the network licence expired\r\n" +
            "before this version of MELMELIA was released.";

        /// <summary>
        /// Owned by the dialog and cancelled in Dispose, so a poll still waiting in Task.Delay ends
        /// instead of retrying a closed form.
        /// </summary>
        private readonly CancellationTokenSource m_cancelPolling = new CancellationTokenSource();
        private readonly ILicensingController m_controller;
        private readonly IUiInvoker m_uiInvoker;
        private readonly CheckedOutLicencesDialog.Factory m_checkedOutLicencesDialogFactory;
        private IEnumerable<AuthModule> m_usableLicences;
        private IContainer components;
        private StatusStrip statusStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem m_menuLicenceUsers;
        private ToolStripMenuItem m_menuLicenceLog;
        private ToolStripMenuItem m_menuXJLinkManager;

        /// <inheritdoc />
        public override LicenceResult FailureType
        {
            get => base.FailureType;
            set
            {
                base.FailureType = value;

                // NoMaintenance selects the maintenance text; every other result shows the
                // no-licence text.
                if (value == LicenceResult.NoMaintenance)
                {
                    Message = NoMaintenanceMessage;
                }
                else
                {
                    Message = NoLicenceMessage;
                }
            }
        }

        public TimeSpan PollInterval { get; set; } = TimeSpan.FromSeconds(30);

        public IEnumerable<AuthModule> UsableLicences
        {
            get => m_usableLicences;
            set => m_usableLicences = value ?? throw new ArgumentNullException();
        }

        public NetworkLicenceDialog(ILicensingController controller, AppIdentity appIdentity, IUiInvoker uiInvoker,
            CheckedOutLicencesDialog.Factory checkedOutLicencesDialogFactory)
        {
            m_controller = controller;
            // Defaults to the application's usable licences; the factory may replace them through
            // UsableLicences.
            m_usableLicences = appIdentity.UsableLicences;
            m_uiInvoker = uiInvoker;
            m_checkedOutLicencesDialogFactory = checkedOutLicencesDialogFactory;

            InitializeComponent();

            // Subscribed here rather than in OnShown, so the reconnected handler is live from
            // construction until Dispose.
            controller.LicenceServerReconnected += Licensing_LicenceServerReconnected;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                m_cancelPolling.Cancel();
                m_controller.LicenceServerReconnected -= Licensing_LicenceServerReconnected;
            }
            base.Dispose(disposing);
        }

        /// <inheritdoc />
        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // ConfigureAwait(true) returns the continuation to the UI thread, so AutoRetry closes
            // the form on its own thread; a false result, which comes from cancellation, does
            // nothing.
            if (await PollServerAsync(m_cancelPolling.Token).ConfigureAwait(true))
            {
                AutoRetry();
            }
        }

        private void m_menuXJLinkManager_Click(object sender, EventArgs e)
        {
            m_controller.OpenXJLinkManager();
        }

        private void m_menuLicenceLog_Click(object sender, EventArgs e)
        {
            // Splits on '\n' and trims a trailing '\r', so "a\r\nb" gives the two entries a and b;
            // a log ending in a newline adds an empty last entry.
            var errors = m_controller.NetworkLog.Split('\n').Select(line => new MELMELIA.Errors.Error($"{line.TrimEnd('\r')}"));
            ErrorHelper.ShowErrorMessages(this, "Network Licensing Log", errors);
        }

        private void m_menuLicenceUsers_Click(object sender, EventArgs e)
        {
            try
            {
                // ORs all usable modules into one flag value, so A and B become A | B; Aggregate
                // needs at least one element and throws InvalidOperationException on an empty
                // list.
                var allLicences = UsableLicences.Aggregate((x, y) => x | y);
                using (var dlg = m_checkedOutLicencesDialogFactory(allLicences))
                {
                    dlg.ShowDialog(this);
                }
            }
            catch (LicensingException le)
            {
                DialogBoxHelper.Show(() => MessageBox.Show(this, le.Message,
                    "Network Licensing", MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
        }

        private void Licensing_LicenceServerReconnected(object sender, EventArgs e)
        {
            // Post queues AutoRetry through the UI invoker instead of running it inside the
            // controller's event handler.
            m_uiInvoker.Post(AutoRetry);
        }

        private async System.Threading.Tasks.Task<bool> PollServerAsync(CancellationToken cancelToken)
        {
            while (true)
            {
                try
                {
                    // A cancelled token makes Task.Delay throw OperationCanceledException, which
                    // the catch below turns into false.
                    await System.Threading.Tasks.Task.Delay(PollInterval, cancelToken).ConfigureAwait(false);

                    if (m_controller.IsLicenceServerAvailable)
                    {
                        // Checked again after a successful probe, so a dialog disposed during the
                        // check returns false instead of retrying.
                        cancelToken.ThrowIfCancellationRequested();
                        return true;
                    }
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
                catch (LicensingException)
                {
                    // Ignore, keep retrying
                }
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NetworkLicenceDialog));
            statusStrip1 = new StatusStrip();
            toolStripDropDownButton1 = new ToolStripDropDownButton();
            m_menuLicenceUsers = new ToolStripMenuItem();
            m_menuLicenceLog = new ToolStripMenuItem();
            m_menuXJLinkManager = new ToolStripMenuItem();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { toolStripDropDownButton1 });
            statusStrip1.Location = new Point(0, 136);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(406, 22);
            statusStrip1.SizingGrip = false;
            statusStrip1.TabIndex = 6;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripDropDownButton1
            // 
            toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { m_menuLicenceUsers, m_menuLicenceLog, m_menuXJLinkManager });
            toolStripDropDownButton1.Image = (Image)resources.GetObject("toolStripDropDownButton1.Image");
            toolStripDropDownButton1.ImageTransparentColor = Color.Magenta;
            toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            toolStripDropDownButton1.Size = new Size(114, 20);
            toolStripDropDownButton1.Text = "&More Information";
            // 
            // m_menuLicenceUsers
            // 
            m_menuLicenceUsers.Name = "m_menuLicenceUsers";
            m_menuLicenceUsers.Size = new Size(221, 22);
            m_menuLicenceUsers.Text = "View Network Licence &Users";
            m_menuLicenceUsers.Click += m_menuLicenceUsers_Click;
            // 
            // m_menuLicenceLog
            // 
            m_menuLicenceLog.Name = "m_menuLicenceLog";
            m_menuLicenceLog.Size = new Size(221, 22);
            m_menuLicenceLog.Text = "View Network Licence &Log";
            m_menuLicenceLog.Click += m_menuLicenceLog_Click;
            // 
            // m_menuXJLinkManager
            // 
            m_menuXJLinkManager.Name = "m_menuXJLinkManager";
            m_menuXJLinkManager.Size = new Size(221, 22);
            m_menuXJLinkManager.Text = "Open &XJLink Manager";
            m_menuXJLinkManager.Click += m_menuXJLinkManager_Click;
            // 
            // NetworkLicenceDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(406, 158);
            Controls.Add(statusStrip1);
            MaximizeBox = false;
            Message = "No licence was found for this application.\r\nUnable to obtain a network licence and no licence was found in any attached XJLink.\r\n";
            MinimizeBox = false;
            Name = "NetworkLicenceDialog";
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
