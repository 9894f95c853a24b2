/*
 * Shows a licence dialog that, once displayed, polls the licensing controller every PollInterval
 * until the licence server is available and then calls AutoRetry; a reconnect event from the
 * controller also posts AutoRetry through the UI invoker. Disposing cancels the shared token,
 * which ends polling without retrying. The status strip menu opens the checked-out licences dialog
 * for the combined usable licences, shows the network log line by line, or opens the XJLink
 * manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Controllers;
using MELMELIA.Errors;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
    internal class NetworkLicenceDialog : LicenceDialog
    {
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
        /// <summary>
        /// Shared by OnShown and Dispose: cancelling it ends the pending delay in PollServerAsync.
        /// </summary>
        private readonly System.Threading.CancellationTokenSource m_cancelPolling = new System.Threading.CancellationTokenSource();

        /// <summary>
        /// The delay comes before each check, including the first, so the earliest check happens
        /// one interval after the dialog is shown.
        /// </summary>
        public TimeSpan PollInterval { get; set; } = TimeSpan.FromSeconds(30);
        public IEnumerable<AuthModule> UsableLicences { get => m_usableLicences; set => m_usableLicences = value ?? throw new ArgumentNullException(); }

        public NetworkLicenceDialog(ILicensingController controller, AppIdentity appIdentity, IUiInvoker uiInvoker, CheckedOutLicencesDialog.Factory checkedOutLicencesDialogFactory)
        {
            m_controller = controller;
            m_usableLicences = appIdentity.UsableLicences;
            m_uiInvoker = uiInvoker;
            m_checkedOutLicencesDialogFactory = checkedOutLicencesDialogFactory;
            InitializeComponent();
            controller.LicenceServerReconnected += Licensing_LicenceServerReconnected;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                m_cancelPolling.Cancel();
            }
            base.Dispose(disposing);
        }

        protected override async void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // A false result means polling was cancelled, so AutoRetry is skipped; this await
            // resumes on the dialog's UI context even though the delay inside uses
            // ConfigureAwait(false).
            if (await PollServerAsync(m_cancelPolling.Token))
            {
                AutoRetry();
            }
        }

        private void m_menuXJLinkManager_Click(object sender, EventArgs e)
        {
            OpenXJLinkManager();
        }

        private void m_menuLicenceLog_Click(object sender, EventArgs e)
        {
            // Splitting on '\n' and trimming a trailing '\r' handles CRLF text, e.g. "a\r\nb"
            // becomes the errors "a" and "b".
            IEnumerable<Error> errors = m_controller.NetworkLog.Split('\n').Select(line => new Error(line.TrimEnd('\r')));
            ErrorHelper.ShowErrorMessages(this, "Network Licensing Log", errors);
        }

        private void m_menuLicenceUsers_Click(object sender, EventArgs e)
        {
            try
            {
                // Combines all usable licences with bitwise OR into one value, e.g. modules A and
                // B give A | B; Aggregate needs at least one element.
                AuthModule features = UsableLicences.Aggregate((x, y) => x | y);
                using (CheckedOutLicencesDialog dialog = m_checkedOutLicencesDialogFactory(features))
                {
                    dialog.ShowDialog(this);
                }
            }
            catch (LicensingException le)
            {
                DialogBoxHelper.Show(() => MessageBox.Show(this, le.Message, "Network Licensing", MessageBoxButtons.OK, MessageBoxIcon.Error));
            }
        }

        private void Licensing_LicenceServerReconnected(object sender, EventArgs e)
        {
            // Post queues AutoRetry through the UI invoker instead of running it on the thread
            // that raised the event.
            m_uiInvoker.Post(AutoRetry);
        }

        private async Task<bool> PollServerAsync([SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "Use await.")] CancellationToken cancelToken)
        {
            while (true)
            {
                try
                {
                    await Task.Delay(PollInterval, cancelToken).ConfigureAwait(false);
                    if (m_controller.IsLicenceServerAvailable)
                    {
                        // If cancellation arrived while the server check ran, success becomes the
                        // cancelled path and the method returns false.
                        cancelToken.ThrowIfCancellationRequested();
                        return true;
                    }
                }
                catch (OperationCanceledException)
                {
                    return false;
                }
                catch (LicensingException)
                { }
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NetworkLicenceDialog));
            this.statusStrip1 = new StatusStrip();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.m_menuLicenceUsers = new ToolStripMenuItem();
            this.m_menuLicenceLog = new ToolStripMenuItem();
            this.m_menuXJLinkManager = new ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripDropDownButton1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 136);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(406, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
            this.m_menuLicenceUsers,
            this.m_menuLicenceLog,
            this.m_menuXJLinkManager});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(114, 20);
            this.toolStripDropDownButton1.Text = "&More Information";
            // 
            // m_menuLicenceUsers
            // 
            this.m_menuLicenceUsers.Name = "m_menuLicenceUsers";
            this.m_menuLicenceUsers.Size = new System.Drawing.Size(221, 22);
            this.m_menuLicenceUsers.Text = "View Network Licence &Users";
            this.m_menuLicenceUsers.Click += new EventHandler(this.m_menuLicenceUsers_Click);
            // 
            // m_menuLicenceLog
            // 
            this.m_menuLicenceLog.Name = "m_menuLicenceLog";
            this.m_menuLicenceLog.Size = new System.Drawing.Size(221, 22);
            this.m_menuLicenceLog.Text = "View Network Licence &Log";
            this.m_menuLicenceLog.Click += new EventHandler(this.m_menuLicenceLog_Click);
            // 
            // m_menuXJLinkManager
            // 
            this.m_menuXJLinkManager.Name = "m_menuXJLinkManager";
            this.m_menuXJLinkManager.Size = new System.Drawing.Size(221, 22);
            this.m_menuXJLinkManager.Text = "Open &XJLink Manager";
            this.m_menuXJLinkManager.Click += new EventHandler(this.m_menuXJLinkManager_Click);
            // 
            // NetworkLicenceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 158);
            this.Controls.Add(this.statusStrip1);
            this.MaximizeBox = false;
            this.Message = "No licence was found for this application.\r\nUnable to obtain a network licence an" +
                "d no licence was found in any attached XJLink.\r\n";
            this.MinimizeBox = false;
            this.Name = "NetworkLicenceDialog";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
