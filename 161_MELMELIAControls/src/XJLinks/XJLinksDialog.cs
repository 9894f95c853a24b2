/*
 * Lets the user pick one licensed link from a list that tracks plug and unplug events while the
 * dialog is open. SetLinks filters and fills the list, the static XJLink events are subscribed in
 * the constructor and removed on Dispose, and the handlers run on the dialog's thread through
 * BeginInvoke. Closing with OK rechecks that the selected link is still listed and otherwise keeps
 * the dialog open. The static CurrentlyOnDialog flag is raised on construction and lowered when a
 * close is allowed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.DI;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.XJLinks
{
    #region ConcreteXJLinksDialog

    internal class ConcreteXJLinksDialog : XJLinksDialog
    {
        /// <summary>
        /// Passes a null autowirer, which the base constructor only uses outside design mode.
        /// </summary>
        public ConcreteXJLinksDialog() : base(null, new MELMELIA.Controls.Settings.NullFormLayoutSettings()) { }
    }

    #endregion
}

namespace MELMELIA.Controls.XJLinks
{
    /// <summary>
    /// Dialog for choosing one of the available links
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteXJLinksDialog))]
    public abstract partial class XJLinksDialog : XJDialog
    {
        /// <summary>
        /// Shared by all instances: set in the constructor and cleared only when FormClosing lets
        /// the dialog close.
        /// </summary>
        public static bool CurrentlyOnDialog { get; set; }

        /// <summary>
        /// Gets selected link or null, when no selection was made
        /// </summary>
        public XJLink SelectedLink => m_listView.Selected;

        protected IEnumerable<XJLink> XJLinks { get; set; }

        protected XJLinksDialog(IAutowirer autowirer, IFormLayoutSettings formSettings) : base(formSettings)
        {
            InitializeComponent();
            RegisterEvents();
            CurrentlyOnDialog = true;
            if (!Melmelia.InDesignMode)
            {
                autowirer.Wire(m_listView);
            }
        }

        /// <summary>
        /// Sets links to be listed
        /// </summary>
        /// <param name="links">links to be listed in the dialog</param>
        public void SetLinks(IEnumerable<XJLink> links)
        {
            // Where is deferred, so XJLinks is re-evaluated against the given sequence and
            // HasHardwareLicence each time it is enumerated, including in the plug handler and on
            // closing.
            XJLinks = links.Where(x => x.HasHardwareLicence);
            PopulateDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnregisterEvents();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void RegisterEvents()
        {
            // The events are static, so these subscriptions keep the dialog reachable until
            // Dispose removes them.
            XJLink.Plugged += XJLink_Plugged;
            XJLink.Unplugged += XJLink_Unplugged;
        }

        private void UnregisterEvents()
        {
            XJLink.Plugged -= XJLink_Plugged;
            XJLink.Unplugged -= XJLink_Unplugged;
        }

        private void PopulateDialog()
        {
            m_listView.Items.Clear();
            m_listView.AddRange(XJLinks);
            m_buttonOK.Enabled = m_listView.Selected != null;
        }

        private void XJLink_Unplugged(object sender, XJLinkEventArgs e)
        {
            BeginInvoke(new Action(() =>
            {
                m_listView.RemoveLink(e.SerialNumber);
            }));
        }

        private void XJLink_Plugged(object sender, XJLinkEventArgs e)
        {
            BeginInvoke(new Action(() =>
            {
                // Only links that passed the licence filter are re-added; other plugged serial
                // numbers are ignored.
                XJLink link = XJLinks.FirstOrDefault(x => x.SerialNumber == e.SerialNumber);
                if (link != null)
                {
                    m_listView.AddLink(link);
                }
            }));
        }

        private void m_listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_buttonOK.Enabled = m_listView.Selected != null;
            if (m_buttonOK.Enabled && !m_buttonOK.Focused)
            {
                m_buttonOK.Focus();
            }
        }

        private void m_listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_listView.Selected != null)
            {
                // Setting DialogResult closes the modal dialog, which runs the same FormClosing
                // check as the OK button.
                DialogResult = DialogResult.OK;
            }
        }

        private void XJLinksDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                CurrentlyOnDialog = false;
                return;
            }
            bool selectedLinkIsPlugged = XJLinks.Any(x => x.SerialNumber == SelectedLink.SerialNumber);
            if (selectedLinkIsPlugged)
            {
                CurrentlyOnDialog = false;
                return;
            }
            DialogBoxHelper.Show(() => MessageBox.Show("Link no longer available. Please try again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error), PopupWindowType.Error);
            PopulateDialog();
            // Cancelling keeps the dialog open; PopulateDialog above has rebuilt the list and
            // reset the OK button.
            e.Cancel = true;
        }
    }
}
