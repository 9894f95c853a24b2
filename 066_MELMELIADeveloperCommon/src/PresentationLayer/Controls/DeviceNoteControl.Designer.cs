namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
	partial class DeviceNoteControl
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.developerPanel1 = new MELMELIA.Controls.XJPanel();
			this.m_textBoxDeviceNote = new MELMELIA.Controls.XJTextBox();
			this.m_comboBoxRecentNotes = new System.Windows.Forms.ComboBox();
			this.developerPanel1.ContentPanel.SuspendLayout();
			this.developerPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// developerPanel1.ContentPanel
			// 
			this.developerPanel1.ContentPanel.Controls.Add(this.m_textBoxDeviceNote);
			this.developerPanel1.ContentPanel.Controls.Add(this.m_comboBoxRecentNotes);
			this.developerPanel1.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.developerPanel1.ContentPanel.Location = new System.Drawing.Point(0, 22);
			this.developerPanel1.ContentPanel.Name = "ContentPanel";
			this.developerPanel1.ContentPanel.Padding = new System.Windows.Forms.Padding(3);
			this.developerPanel1.ContentPanel.Size = new System.Drawing.Size(491, 285);
			this.developerPanel1.ContentPanel.TabIndex = 1;
			this.developerPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.developerPanel1.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.Dark;
			this.developerPanel1.HeaderText = "Device Note";
			this.developerPanel1.Location = new System.Drawing.Point(0, 0);
			this.developerPanel1.MinimumSize = new System.Drawing.Size(300, 60);
			this.developerPanel1.Name = "developerPanel1";
			this.developerPanel1.Size = new System.Drawing.Size(491, 307);
			this.developerPanel1.TabIndex = 0;
			// 
			// m_textBoxDeviceNote
			// 
			this.m_textBoxDeviceNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_textBoxDeviceNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_textBoxDeviceNote.Location = new System.Drawing.Point(3, 24);
			this.m_textBoxDeviceNote.Multiline = true;
			this.m_textBoxDeviceNote.Name = "m_textBoxDeviceNote";
			this.m_textBoxDeviceNote.Size = new System.Drawing.Size(485, 258);
			this.m_textBoxDeviceNote.TabIndex = 1;
			this.m_textBoxDeviceNote.TextChanged += new System.EventHandler(this.m_textBoxDeviceNote_TextChanged);
			// 
			// m_comboBoxRecentNotes
			// 
			this.m_comboBoxRecentNotes.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_comboBoxRecentNotes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxRecentNotes.FormattingEnabled = true;
			this.m_comboBoxRecentNotes.Location = new System.Drawing.Point(3, 3);
			this.m_comboBoxRecentNotes.Name = "m_comboBoxRecentNotes";
			this.m_comboBoxRecentNotes.Size = new System.Drawing.Size(485, 21);
			this.m_comboBoxRecentNotes.TabIndex = 0;
			this.m_comboBoxRecentNotes.SelectionChangeCommitted += new System.EventHandler(this.m_comboBoxRecentNotes_SelectionChangeCommitted);
			// 
			// DeviceNoteControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.developerPanel1);
			this.Name = "DeviceNoteControl";
			this.Size = new System.Drawing.Size(491, 307);
			this.developerPanel1.ContentPanel.ResumeLayout(false);
			this.developerPanel1.ContentPanel.PerformLayout();
			this.developerPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private MELMELIA.Controls.XJPanel developerPanel1;
		private MELMELIA.Controls.XJTextBox m_textBoxDeviceNote;
		private System.Windows.Forms.ComboBox m_comboBoxRecentNotes;
	}
}
