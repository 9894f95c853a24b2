/*
 * Shows two texts as a side-by-side diff in a dialog whose single diff control fills the window.
 * The constructor builds the layout, then wraps that control in a controller, and Populate sets
 * the title and passes both texts and headings through the controller.
 */
using System.Windows.Forms;

using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.PresentationLayer.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
	public class DiffViewerDialog : Form
    {
        #region Class Members

        private DiffViewerControlController m_controller;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DiffViewerControl m_diffViewerControl;

        #endregion

        public DiffViewerDialog()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates m_diffViewerControl; before that call
            // the field is null.
            m_controller = new DiffViewerControlController(m_diffViewerControl);
        }

        public void Populate(string existingFileContents, string newFileContents, string title, string existingHeading, string newHeading)
        {
            Text = title;

            // The layout is always side-by-side, and the texts are set before the headings.
            m_controller.SetFiles(existingFileContents, newFileContents, DiffType.SideBySide);
            m_controller.SetHeadings(existingHeading, newHeading);
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_diffViewerControl = new MELMELIA.AppsCommon.PresentationLayer.Controls.DiffViewerControl();
            this.SuspendLayout();
            // 
            // m_diffViewerControl
            // 
            this.m_diffViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_diffViewerControl.Location = new System.Drawing.Point(0, 0);
            this.m_diffViewerControl.Margin = new System.Windows.Forms.Padding(2);
            this.m_diffViewerControl.MinimumSize = new System.Drawing.Size(73, 134);
            this.m_diffViewerControl.Name = "m_diffViewerControl";
            this.m_diffViewerControl.Size = new System.Drawing.Size(1055, 618);
            this.m_diffViewerControl.TabIndex = 0;
            // 
            // DiffViewerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1055, 618);
            this.Controls.Add(this.m_diffViewerControl);
            this.Name = "DiffViewerDialog";
            this.Text = "DiffViewerDialog";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
