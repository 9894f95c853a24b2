using System.Windows.Forms;
using System.Drawing;

namespace MELMELIA.Controls.Threading
{
	partial class WaitingDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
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
			this.m_message = new System.Windows.Forms.Label();
			this.m_statusStrip = new System.Windows.Forms.StatusStrip();
			this.m_progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.m_buttonCancel = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_message
			// 
			this.m_message.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_message.Location = new System.Drawing.Point(0, 0);
			this.m_message.Name = "m_message";
			this.m_message.Size = new System.Drawing.Size(439, 126);
			this.m_message.TabIndex = 0;
			this.m_message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_statusStrip
			// 
			this.m_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_progressBar,
            this.m_buttonCancel});
			this.m_statusStrip.Location = new System.Drawing.Point(0, 129);
			this.m_statusStrip.Name = "m_statusStrip";
			this.m_statusStrip.Size = new System.Drawing.Size(439, 22);
			this.m_statusStrip.SizingGrip = false;
			this.m_statusStrip.TabIndex = 2;
			this.m_statusStrip.Text = "statusStrip";
			// 
			// m_progressBar
			// 
			this.m_progressBar.AutoSize = false;
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.m_progressBar.Size = new System.Drawing.Size(300, 16);
			this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.m_buttonCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_buttonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.ShowDropDownArrow = false;
			this.m_buttonCancel.Size = new System.Drawing.Size(47, 20);
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.Visible = false;
			this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
			// 
			// WaitingDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(439, 151);
			this.ControlBox = false;
			this.Controls.Add(this.m_statusStrip);
			this.Controls.Add(this.m_message);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaitingDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Waiting...";
			this.m_statusStrip.ResumeLayout(false);
			this.m_statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private Label m_message;
		private ToolStripProgressBar m_progressBar;
		private StatusStrip m_statusStrip;
		private ToolStripDropDownButton m_buttonCancel;
	}
}
