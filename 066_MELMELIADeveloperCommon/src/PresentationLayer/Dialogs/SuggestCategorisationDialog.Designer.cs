namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs
{
	partial class SuggestCategorisationDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_buttonOK;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Panel m_panelCreating;
		private System.Windows.Forms.ProgressBar m_progressBar;
		private System.Windows.Forms.Label m_labelOperation;
		private System.Windows.Forms.Button m_helpBtn;
		private MELMELIA.DeveloperCommon.PresentationLayer.Controls.SuggestCategorisationControl m_suggestCategorisationControl;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_helpBtn = new System.Windows.Forms.Button();
			this.m_panelCreating = new System.Windows.Forms.Panel();
			this.m_progressBar = new System.Windows.Forms.ProgressBar();
			this.m_labelOperation = new System.Windows.Forms.Label();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_suggestCategorisationControl = new MELMELIA.DeveloperCommon.PresentationLayer.Controls.SuggestCategorisationControl();
			System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
			panel1.SuspendLayout();
			this.m_panelCreating.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			panel1.Controls.Add(this.m_helpBtn);
			panel1.Controls.Add(this.m_panelCreating);
			panel1.Controls.Add(this.m_buttonOK);
			panel1.Controls.Add(this.m_buttonCancel);
			panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			panel1.Location = new System.Drawing.Point(0, 533);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(784, 29);
			panel1.TabIndex = 2;
			// 
			// m_helpBtn
			// 
			this.m_helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_helpBtn.Location = new System.Drawing.Point(3, 3);
			this.m_helpBtn.Name = "m_helpBtn";
			this.m_helpBtn.Size = new System.Drawing.Size(75, 23);
			this.m_helpBtn.TabIndex = 1;
			this.m_helpBtn.Text = "&Help";
			this.m_helpBtn.UseVisualStyleBackColor = true;
			this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
			// 
			// m_panelCreating
			// 
			this.m_panelCreating.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_panelCreating.Controls.Add(this.m_progressBar);
			this.m_panelCreating.Controls.Add(this.m_labelOperation);
			this.m_panelCreating.Location = new System.Drawing.Point(81, 2);
			this.m_panelCreating.Name = "m_panelCreating";
			this.m_panelCreating.Size = new System.Drawing.Size(541, 25);
			this.m_panelCreating.TabIndex = 2;
			// 
			// m_progressBar
			// 
			this.m_progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_progressBar.Location = new System.Drawing.Point(116, 0);
			this.m_progressBar.Name = "m_progressBar";
			this.m_progressBar.Size = new System.Drawing.Size(425, 25);
			this.m_progressBar.Step = 1;
			this.m_progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.m_progressBar.TabIndex = 0;
			// 
			// m_labelOperation
			// 
			this.m_labelOperation.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_labelOperation.Location = new System.Drawing.Point(0, 0);
			this.m_labelOperation.Name = "m_labelOperation";
			this.m_labelOperation.Size = new System.Drawing.Size(116, 25);
			this.m_labelOperation.TabIndex = 1;
			this.m_labelOperation.Text = "Creating Suggestions:";
			this.m_labelOperation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonOK.Enabled = false;
			this.m_buttonOK.Location = new System.Drawing.Point(625, 3);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
			this.m_buttonOK.TabIndex = 2;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.UseVisualStyleBackColor = true;
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(706, 3);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 3;
			this.m_buttonCancel.Text = "Cancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
			// 
			// m_suggestCategorisationControl
			// 
			this.m_suggestCategorisationControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_suggestCategorisationControl.CancelAddingTests = false;
			this.m_suggestCategorisationControl.Location = new System.Drawing.Point(0, 0);
			this.m_suggestCategorisationControl.Name = "m_suggestCategorisationControl";
			this.m_suggestCategorisationControl.Size = new System.Drawing.Size(781, 532);
			this.m_suggestCategorisationControl.TabIndex = 3;
			// 
			// SuggestCategorisationDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size(784, 562);
			this.Controls.Add(this.m_suggestCategorisationControl);
			this.Controls.Add(panel1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "SuggestCategorisationDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Suggested Categorisation";
			panel1.ResumeLayout(false);
			this.m_panelCreating.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
