using System.Drawing;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
	partial class ImageMessageBox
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
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_panelButtons = new System.Windows.Forms.Panel();
			m_panelMessageAndImage = new System.Windows.Forms.Panel();
			SuspendLayout();
			// 
			// m_panelButtons
			// 
			m_panelButtons.AutoSize = true;
			m_panelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			m_panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			m_panelButtons.Location = new System.Drawing.Point(0, 218);
			m_panelButtons.Margin = new System.Windows.Forms.Padding(10);
			m_panelButtons.Name = "m_panelButtons";
			m_panelButtons.Size = new System.Drawing.Size(510, 0);
			m_panelButtons.TabIndex = 1;
			// 
			// m_panelMessageAndImage
			// 
			m_panelMessageAndImage.BackColor = System.Drawing.SystemColors.Window;
			m_panelMessageAndImage.Dock = System.Windows.Forms.DockStyle.Fill;
			m_panelMessageAndImage.Location = new System.Drawing.Point(0, 0);
			m_panelMessageAndImage.Name = "m_panelMessageAndImage";
			m_panelMessageAndImage.Size = new System.Drawing.Size(510, 218);
			m_panelMessageAndImage.TabIndex = 3;
			// 
			// ImageMessageBox
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(510, 218);
			Controls.Add(m_panelMessageAndImage);
			Controls.Add(m_panelButtons);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			Name = "ImageMessageBox";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "ImageMessageBox";
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Panel m_panelButtons;
		private System.Windows.Forms.Panel m_panelMessageAndImage;
	}
}
