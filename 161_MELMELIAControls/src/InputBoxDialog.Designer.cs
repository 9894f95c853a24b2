namespace MELMELIA.Controls
{
	partial class InputBoxDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Dispose the object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Code created by the InputBox class

		//Required method for Designer support - do not modify
		//the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.m_txtInput = new MELMELIA.Controls.XJTextBox();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonOk = new System.Windows.Forms.Button();
			this.m_topPanel = new System.Windows.Forms.Panel();
			this.m_lblPrompt = new MELMELIA.Controls.XJTextBox();
			System.Windows.Forms.Panel bottomPanel = new System.Windows.Forms.Panel();
			bottomPanel.SuspendLayout();
			this.m_topPanel.SuspendLayout();
			this.SuspendLayout();
			//
			//bottomPanel
			//
			bottomPanel.Controls.Add(this.m_txtInput);
			bottomPanel.Controls.Add(this.m_buttonCancel);
			bottomPanel.Controls.Add(this.m_buttonOk);
			bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			bottomPanel.Location = new System.Drawing.Point(0, 35);
			bottomPanel.Name = "bottomPanel";
			bottomPanel.Size = new System.Drawing.Size(323, 74);
			bottomPanel.TabIndex = 4;
			//
			//txtInput
			//
			this.m_txtInput.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
							| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_txtInput.Location = new System.Drawing.Point(12, 5);
			this.m_txtInput.Name = "m_txtInput";
			this.m_txtInput.Size = new System.Drawing.Size(299, 20);
			this.m_txtInput.TabIndex = 0;
			//
			//buttonCancel
			//
			this.m_buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(164, 39);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			//
			//buttonOK
			//
			this.m_buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.m_buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOk.Location = new System.Drawing.Point(83, 39);
			this.m_buttonOk.Name = "m_buttonOk";
			this.m_buttonOk.Size = new System.Drawing.Size(75, 23);
			this.m_buttonOk.TabIndex = 1;
			this.m_buttonOk.Text = "OK";
			this.m_buttonOk.UseVisualStyleBackColor = true;
			//
			//topPanel
			//
			this.m_topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.m_topPanel.Controls.Add(this.m_lblPrompt);
			this.m_topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_topPanel.Location = new System.Drawing.Point(0, 0);
			this.m_topPanel.Name = "m_topPanel";
			this.m_topPanel.Padding = new System.Windows.Forms.Padding(12, 10, 12, 10);
			this.m_topPanel.Size = new System.Drawing.Size(323, 35);
			this.m_topPanel.TabIndex = 5;
			//
			//lblPrompt
			//
			this.m_lblPrompt.BackColor = System.Drawing.SystemColors.Control;
			this.m_lblPrompt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_lblPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lblPrompt.Location = new System.Drawing.Point(12, 10);
			this.m_lblPrompt.Multiline = true;
			this.m_lblPrompt.Name = "m_lblPrompt";
			this.m_lblPrompt.Size = new System.Drawing.Size(299, 15);
			this.m_lblPrompt.TabIndex = 0;
			this.m_lblPrompt.TabStop = false;
			this.m_lblPrompt.Text = "Prompt";
			//
			//InputBoxDialog
			//
			this.AcceptButton = this.m_buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(323, 109);
			this.Controls.Add(this.m_topPanel);
			this.Controls.Add(bottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximumSize = new System.Drawing.Size(1024, 768);
			this.Name = "InputBoxDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Input Box";
			bottomPanel.ResumeLayout(false);
			bottomPanel.PerformLayout();
			this.m_topPanel.ResumeLayout(false);
			this.m_topPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion Code created by the InputBox class

		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonOk;
		private XJTextBox m_txtInput;
		private XJTextBox m_lblPrompt;
		private System.Windows.Forms.Panel m_topPanel;
	}
}
