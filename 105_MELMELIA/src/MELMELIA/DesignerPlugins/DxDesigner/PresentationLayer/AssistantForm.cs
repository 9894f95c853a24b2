/*
 * Top-level assistant window, resolved in the project scope, that hosts the injected panel control
 * across its whole client area. The constructor fixes the version handed to the panel and wires
 * the panel's messages to this form. F1 help opens the user guide.
 */
using MELMELIA.Controls;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using System;
using System.Windows.Forms;
using Autofac;
using MELMELIA.DesignerPlugins.DxDesigner.Properties;

namespace MELMELIA.DesignerPlugins.DxDesigner.PresentationLayer
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Project)]
    public class AssistantForm : Form, IMainForm
    {
        private readonly AssistantPanelControl m_control;
        private readonly Version m_version;
        private System.ComponentModel.IContainer components = null;

        public AssistantForm(AssistantPanelControl control)
        {
            m_control = control;
            // Passed to the panel below through its Version property.
            m_version = new Version(1, 3, 1, 0);
            InitializeComponent();

            Icon = Resources.AppIcon;
            control.Version = m_version;
            // Set before the control is added, so it fills the client area from the start.
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            m_control.Messages.Parent = this;
        }

		#region Overrides

        /// <summary>
        /// Process.Start opens the address with the default handler. Setting Handled stops the
        /// guide opening twice, and the base call still raises HelpRequested.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hlpevent)
        {
            if (!hlpevent.Handled)
            {
                System.Diagnostics.Process.Start("https://www.plugin-vendor.example/docs/dft-assistant-user-guide.pdf");
                hlpevent.Handled = true;
            }
            base.OnHelpRequested(hlpevent);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 722);
            this.MinimumSize = new System.Drawing.Size(360, 760);
            this.Name = "AssistantForm";
            this.Text = "MELMELIA DFT Assistant";
            this.ResumeLayout(false);
        }

        #endregion

        #region IMainForm

        /// <summary>
        /// Explicit implementation that maps the interface member to Control.IsDisposed.
        /// </summary>
        bool IMainForm.IsDisposed
        {
            get { return IsDisposed; }
        }

        #endregion
    }
}
