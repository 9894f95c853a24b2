using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
	partial class MessageBoxImageControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components;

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			m_panelLabel = new System.Windows.Forms.Panel();
			m_panelImage = new System.Windows.Forms.Panel();
			m_pictureBox = new System.Windows.Forms.PictureBox();
			m_labelMessage = new MELMELIA.Controls.XJLabel();
			m_panelLabel.SuspendLayout();
			m_panelImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)m_pictureBox).BeginInit();
			SuspendLayout();
			// 
			// m_panelLabel
			// 
			m_panelLabel.AutoSize = true;
			m_panelLabel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			m_panelLabel.Controls.Add(m_labelMessage);
			m_panelLabel.Dock = DockStyle.Top;
			m_panelLabel.Location = new System.Drawing.Point(0, 0);
			m_panelLabel.Name = "m_panelLabel";
			m_panelLabel.Size = new System.Drawing.Size(289, 33);
			m_panelLabel.TabIndex = 5;
			// 
			// m_panelImage
			// 
			m_panelImage.Controls.Add(m_pictureBox);
			m_panelImage.Dock = DockStyle.Fill;
			m_panelImage.Location = new System.Drawing.Point(0, 33);
			m_panelImage.Name = "m_panelImage";
			m_panelImage.Padding = new System.Windows.Forms.Padding(5);
			m_panelImage.Size = new System.Drawing.Size(289, 146);
			m_panelImage.TabIndex = 6;
			// 
			// m_pictureBox
			// 
			m_pictureBox.Dock = DockStyle.Fill;
			m_pictureBox.Location = new System.Drawing.Point(5, 5);
			m_pictureBox.Name = "m_pictureBox";
			m_pictureBox.Size = new System.Drawing.Size(279, 136);
			m_pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			m_pictureBox.TabIndex = 1;
			m_pictureBox.TabStop = false;
			// 
			// m_labelMessage
			// 
			m_labelMessage.AutoSize = true;
			m_labelMessage.Dock = DockStyle.Fill;
			m_labelMessage.Location = new System.Drawing.Point(0, 0);
			m_labelMessage.Margin = new System.Windows.Forms.Padding(0);
			m_labelMessage.Name = "m_labelMessage";
			m_labelMessage.Padding = new System.Windows.Forms.Padding(10);
			m_labelMessage.Size = new System.Drawing.Size(69, 33);
			m_labelMessage.TabIndex = 0;
			m_labelMessage.Text = "message";
			// 
			// MessageBoxImageControl
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(m_panelImage);
			Controls.Add(m_panelLabel);
			Name = "MessageBoxImageControl";
			Size = new System.Drawing.Size(289, 179);
			SizeChanged += MessageBoxImageControl_SizeChanged;
			m_panelLabel.ResumeLayout(false);
			m_panelLabel.PerformLayout();
			m_panelImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)m_pictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private MELMELIA.Controls.XJLabel m_labelMessage;
		private System.Windows.Forms.Panel m_panelLabel;
		private System.Windows.Forms.Panel m_panelImage;
		private PictureBox m_pictureBox;
	}
}
