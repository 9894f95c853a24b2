namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
	partial class EnhancedTestingPrivilegesSelector
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_extHardwareBox = new System.Windows.Forms.CheckBox();
			this.m_connTestBox = new System.Windows.Forms.CheckBox();
			this.m_projectOptionsBox = new System.Windows.Forms.CheckBox();
			this.m_setFreqBox = new System.Windows.Forms.CheckBox();
			this.m_setGlobVarBox = new System.Windows.Forms.CheckBox();
			this.m_editTestListBox = new System.Windows.Forms.CheckBox();
			this.m_enhancedTestingCheckbox = new System.Windows.Forms.CheckBox();
			this.m_groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_groupBox
			// 
			this.m_groupBox.Controls.Add(this.m_extHardwareBox);
			this.m_groupBox.Controls.Add(this.m_connTestBox);
			this.m_groupBox.Controls.Add(this.m_projectOptionsBox);
			this.m_groupBox.Controls.Add(this.m_setFreqBox);
			this.m_groupBox.Controls.Add(this.m_setGlobVarBox);
			this.m_groupBox.Controls.Add(this.m_editTestListBox);
			this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBox.Location = new System.Drawing.Point(5, 22);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(286, 93);
			this.m_groupBox.TabIndex = 1;
			this.m_groupBox.TabStop = false;
			// 
			// m_extHardwareBox
			// 
			this.m_extHardwareBox.AutoSize = true;
			this.m_extHardwareBox.Checked = true;
			this.m_extHardwareBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_extHardwareBox.Location = new System.Drawing.Point(156, 65);
			this.m_extHardwareBox.Name = "m_extHardwareBox";
			this.m_extHardwareBox.Size = new System.Drawing.Size(113, 17);
			this.m_extHardwareBox.TabIndex = 5;
			this.m_extHardwareBox.Text = "External Hardware";
			this.m_extHardwareBox.UseVisualStyleBackColor = true;
			this.m_extHardwareBox.Click += new System.EventHandler(this.m_extHardwareBox_Click);
			// 
			// m_connTestBox
			// 
			this.m_connTestBox.AutoSize = true;
			this.m_connTestBox.Checked = true;
			this.m_connTestBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_connTestBox.Location = new System.Drawing.Point(17, 65);
			this.m_connTestBox.Name = "m_connTestBox";
			this.m_connTestBox.Size = new System.Drawing.Size(104, 17);
			this.m_connTestBox.TabIndex = 4;
			this.m_connTestBox.Text = "Connection Test";
			this.m_connTestBox.UseVisualStyleBackColor = true;
			this.m_connTestBox.Click += new System.EventHandler(this.m_connTestBox_Click);
			// 
			// m_projectOptionsBox
			// 
			this.m_projectOptionsBox.AutoSize = true;
			this.m_projectOptionsBox.Checked = true;
			this.m_projectOptionsBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_projectOptionsBox.Location = new System.Drawing.Point(156, 19);
			this.m_projectOptionsBox.Name = "m_projectOptionsBox";
			this.m_projectOptionsBox.Size = new System.Drawing.Size(98, 17);
			this.m_projectOptionsBox.TabIndex = 1;
			this.m_projectOptionsBox.Text = "Project Options";
			this.m_projectOptionsBox.UseVisualStyleBackColor = true;
			this.m_projectOptionsBox.Click += new System.EventHandler(this.m_projectOptionsBox_Click);
			// 
			// m_setFreqBox
			// 
			this.m_setFreqBox.AutoSize = true;
			this.m_setFreqBox.Checked = true;
			this.m_setFreqBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_setFreqBox.Location = new System.Drawing.Point(17, 42);
			this.m_setFreqBox.Name = "m_setFreqBox";
			this.m_setFreqBox.Size = new System.Drawing.Size(95, 17);
			this.m_setFreqBox.TabIndex = 2;
			this.m_setFreqBox.Text = "Set Frequency";
			this.m_setFreqBox.UseVisualStyleBackColor = true;
			this.m_setFreqBox.Click += new System.EventHandler(this.m_setFreqBox_Click);
			// 
			// m_setGlobVarBox
			// 
			this.m_setGlobVarBox.AutoSize = true;
			this.m_setGlobVarBox.Checked = true;
			this.m_setGlobVarBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_setGlobVarBox.Location = new System.Drawing.Point(156, 42);
			this.m_setGlobVarBox.Name = "m_setGlobVarBox";
			this.m_setGlobVarBox.Size = new System.Drawing.Size(121, 17);
			this.m_setGlobVarBox.TabIndex = 3;
			this.m_setGlobVarBox.Text = "Set Global Variables";
			this.m_setGlobVarBox.UseVisualStyleBackColor = true;
			this.m_setGlobVarBox.Click += new System.EventHandler(this.m_setGlobVarBox_Click);
			// 
			// m_editTestListBox
			// 
			this.m_editTestListBox.AutoSize = true;
			this.m_editTestListBox.Checked = true;
			this.m_editTestListBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_editTestListBox.Location = new System.Drawing.Point(17, 19);
			this.m_editTestListBox.Name = "m_editTestListBox";
			this.m_editTestListBox.Size = new System.Drawing.Size(133, 17);
			this.m_editTestListBox.TabIndex = 0;
			this.m_editTestListBox.Text = "Edit test list/Loop tests";
			this.m_editTestListBox.UseVisualStyleBackColor = true;
			this.m_editTestListBox.Click += new System.EventHandler(this.m_editTestListBox_Click);
			// 
			// m_enhancedTestingCheckbox
			// 
			this.m_enhancedTestingCheckbox.AutoSize = true;
			this.m_enhancedTestingCheckbox.Checked = true;
			this.m_enhancedTestingCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_enhancedTestingCheckbox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_enhancedTestingCheckbox.Location = new System.Drawing.Point(5, 5);
			this.m_enhancedTestingCheckbox.Name = "m_enhancedTestingCheckbox";
			this.m_enhancedTestingCheckbox.Size = new System.Drawing.Size(286, 17);
			this.m_enhancedTestingCheckbox.TabIndex = 0;
			this.m_enhancedTestingCheckbox.Text = "Enhanced Testing";
			this.m_enhancedTestingCheckbox.ThreeState = true;
			this.m_enhancedTestingCheckbox.UseVisualStyleBackColor = true;
			this.m_enhancedTestingCheckbox.Click += new System.EventHandler(this.m_enhancedTestingCheckbox_Click);
			// 
			// EnhancedTestingPrivilegesSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_groupBox);
			this.Controls.Add(this.m_enhancedTestingCheckbox);
			this.Name = "EnhancedTestingPrivilegesSelector";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(296, 120);
			this.m_groupBox.ResumeLayout(false);
			this.m_groupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox m_groupBox;
		private System.Windows.Forms.CheckBox m_extHardwareBox;
		private System.Windows.Forms.CheckBox m_connTestBox;
		private System.Windows.Forms.CheckBox m_projectOptionsBox;
		private System.Windows.Forms.CheckBox m_setFreqBox;
		private System.Windows.Forms.CheckBox m_setGlobVarBox;
		private System.Windows.Forms.CheckBox m_editTestListBox;
		private System.Windows.Forms.CheckBox m_enhancedTestingCheckbox;
	}
}
