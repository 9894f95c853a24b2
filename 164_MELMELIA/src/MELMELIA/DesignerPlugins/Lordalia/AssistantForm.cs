/*
 * Hosts an injected assistant panel in a window whose width cannot go below its minimum size and
 * which has no maximize button. The constructor builds the form, sets its icon, gives the panel
 * the form's version, docks the panel to fill the window and makes the form the parent of the
 * panel's Messages. Pressing F1 opens the user guide unless the help request was already handled.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Controls;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using Version = System.Version;

namespace MELMELIA.DesignerPlugins.Lordalia
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    public class AssistantForm : Form, IMainForm
    {
        public AssistantForm(AssistantPanelControl control)
        {
            m_control = control;

            InitializeComponent();

            Icon = MELMELIA.DesignerPlugins.Lordalia.Properties.Resources.xj32;

            control.Version = m_version;
            control.Dock = DockStyle.Fill;

            Controls.Add(control);

            m_control.Messages.Parent = this;
        }

        protected override void OnHelpRequested(HelpEventArgs e)
        {
            // Setting Handled afterwards stops the guide from being opened again for the same
            // request.
            if (e.Handled == false)
            {
                Process.Start("https://www.docs.example/user-guide_dft-assistant-for-lordalia-cr-8000-en.pdf");
                e.Handled = true;
            }
            base.OnHelpRequested(e);
        }

        private readonly AssistantPanelControl m_control;
        /// <summary>
        /// Field initializers run before the constructor body, so this is already set when it is
        /// passed to the panel.
        /// </summary>
        readonly Version m_version = new Version(1, 3, 3, 0);

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AssistantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 722);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(360, 760);
            this.Name = "AssistantForm";
            this.Text = "MELMELIA DFT Assistant";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Explicit interface member that forwards to the form's own IsDisposed.
        /// </summary>
        bool IMainForm.IsDisposed => IsDisposed;
    }
}
