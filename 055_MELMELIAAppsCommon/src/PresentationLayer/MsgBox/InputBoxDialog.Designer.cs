using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
	partial class InputBoxDialog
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
			m_panelInput = new System.Windows.Forms.Panel();
			m_txtInput = new MELMELIA.Controls.XJTextBox();
			m_buttonCancel = new System.Windows.Forms.Button();
			m_buttonOk = new System.Windows.Forms.Button();
			m_panelImage = new System.Windows.Forms.Panel();
			m_panelInput.SuspendLayout();
			SuspendLayout();
			// 
			// m_panelInput
			// 
			m_panelInput.Controls.Add(m_txtInput);
			m_panelInput.Controls.Add(m_buttonCancel);
			m_panelInput.Controls.Add(m_buttonOk);
			m_panelInput.Dock = System.Windows.Forms.DockStyle.Bottom;
			m_panelInput.Location = new System.Drawing.Point(0, 113);
			m_panelInput.Name = "m_panelInput";
			m_panelInput.Size = new System.Drawing.Size(349, 74);
			m_panelInput.TabIndex = 4;
			// 
			// m_txtInput
			// 
			m_txtInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			m_txtInput.Location = new System.Drawing.Point(12, 5);
			m_txtInput.Name = "m_txtInput";
			m_txtInput.Size = new System.Drawing.Size(325, 20);
			m_txtInput.TabIndex = 0;
			// 
			// m_buttonCancel
			// 
			m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			m_buttonCancel.Location = new System.Drawing.Point(177, 39);
			m_buttonCancel.Name = "m_buttonCancel";
			m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			m_buttonCancel.TabIndex = 2;
			m_buttonCancel.Text = "Cancel";
			m_buttonCancel.UseVisualStyleBackColor = true;
			// 
			// m_buttonOk
			// 
			m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			m_buttonOk.Location = new System.Drawing.Point(96, 39);
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.Size = new System.Drawing.Size(75, 23);
			m_buttonOk.TabIndex = 1;
			m_buttonOk.Text = "OK";
			m_buttonOk.UseVisualStyleBackColor = true;
			// 
			// m_panelImage
			// 
			m_panelImage.AutoSize = true;
			m_panelImage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			m_panelImage.Dock = System.Windows.Forms.DockStyle.Fill;
			m_panelImage.Location = new System.Drawing.Point(0, 0);
			m_panelImage.Name = "m_panelImage";
			m_panelImage.Size = new System.Drawing.Size(349, 113);
			m_panelImage.TabIndex = 6;
			// 
			// InputBoxDialog
			// 
			AcceptButton = m_buttonOk;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = m_buttonCancel;
			ClientSize = new System.Drawing.Size(349, 187);
			Controls.Add(m_panelImage);
			Controls.Add(m_panelInput);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			MaximumSize = new System.Drawing.Size(1024, 768);
			Name = "InputBoxDialog";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Input Box";
			m_panelInput.ResumeLayout(false);
			m_panelInput.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private Button m_buttonCancel;
		private Button m_buttonOk;
		private MELMELIA.Controls.XJTextBox m_txtInput;
		private System.Windows.Forms.Panel m_panelImage;
		private System.Windows.Forms.Panel m_panelInput;
	}
}
