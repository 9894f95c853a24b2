namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
	partial class ProjectManagementPrivilegesSelector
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
			this.m_projManCheckbox = new System.Windows.Forms.CheckBox();
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_faultDictBox = new System.Windows.Forms.CheckBox();
			this.m_serialNumberBox = new System.Windows.Forms.CheckBox();
			this.m_runtimeDialogsBox = new System.Windows.Forms.CheckBox();
			this.m_logFileBox = new System.Windows.Forms.CheckBox();
			this.m_functionsBox = new System.Windows.Forms.CheckBox();
			this.m_testOutputBox = new System.Windows.Forms.CheckBox();
			this.m_groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_projManCheckbox
			// 
			this.m_projManCheckbox.AutoSize = true;
			this.m_projManCheckbox.Checked = true;
			this.m_projManCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_projManCheckbox.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_projManCheckbox.Location = new System.Drawing.Point(5, 5);
			this.m_projManCheckbox.Name = "m_projManCheckbox";
			this.m_projManCheckbox.Size = new System.Drawing.Size(286, 17);
			this.m_projManCheckbox.TabIndex = 0;
			this.m_projManCheckbox.Text = "Project Management";
			this.m_projManCheckbox.ThreeState = true;
			this.m_projManCheckbox.UseVisualStyleBackColor = true;
			this.m_projManCheckbox.Click += new System.EventHandler(this.m_projManCheckbox_Click);
			// 
			// m_groupBox
			// 
			this.m_groupBox.Controls.Add(this.m_faultDictBox);
			this.m_groupBox.Controls.Add(this.m_serialNumberBox);
			this.m_groupBox.Controls.Add(this.m_runtimeDialogsBox);
			this.m_groupBox.Controls.Add(this.m_logFileBox);
			this.m_groupBox.Controls.Add(this.m_functionsBox);
			this.m_groupBox.Controls.Add(this.m_testOutputBox);
			this.m_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_groupBox.Location = new System.Drawing.Point(5, 22);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(286, 93);
			this.m_groupBox.TabIndex = 1;
			this.m_groupBox.TabStop = false;
			// 
			// m_faultDictBox
			// 
			this.m_faultDictBox.AutoSize = true;
			this.m_faultDictBox.Checked = true;
			this.m_faultDictBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_faultDictBox.Location = new System.Drawing.Point(156, 65);
			this.m_faultDictBox.Name = "m_faultDictBox";
			this.m_faultDictBox.Size = new System.Drawing.Size(99, 17);
			this.m_faultDictBox.TabIndex = 5;
			this.m_faultDictBox.Text = "Fault Dictionary";
			this.m_faultDictBox.UseVisualStyleBackColor = true;
			this.m_faultDictBox.Click += new System.EventHandler(this.m_faultDictBox_Click);
			// 
			// m_serialNumberBox
			// 
			this.m_serialNumberBox.AutoSize = true;
			this.m_serialNumberBox.Checked = true;
			this.m_serialNumberBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_serialNumberBox.Location = new System.Drawing.Point(156, 42);
			this.m_serialNumberBox.Name = "m_serialNumberBox";
			this.m_serialNumberBox.Size = new System.Drawing.Size(92, 17);
			this.m_serialNumberBox.TabIndex = 3;
			this.m_serialNumberBox.Text = "Serial Number";
			this.m_serialNumberBox.UseVisualStyleBackColor = true;
			this.m_serialNumberBox.Click += new System.EventHandler(this.m_serialNumberBox_Click);
			// 
			// m_runtimeDialogsBox
			// 
			this.m_runtimeDialogsBox.AutoSize = true;
			this.m_runtimeDialogsBox.Checked = true;
			this.m_runtimeDialogsBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_runtimeDialogsBox.Location = new System.Drawing.Point(156, 19);
			this.m_runtimeDialogsBox.Name = "m_runtimeDialogsBox";
			this.m_runtimeDialogsBox.Size = new System.Drawing.Size(103, 17);
			this.m_runtimeDialogsBox.TabIndex = 1;
			this.m_runtimeDialogsBox.Text = "Runtime Dialogs";
			this.m_runtimeDialogsBox.UseVisualStyleBackColor = true;
			this.m_runtimeDialogsBox.Click += new System.EventHandler(this.m_runtimeDialogsBox_Click);
			// 
			// m_logFileBox
			// 
			this.m_logFileBox.AutoSize = true;
			this.m_logFileBox.Checked = true;
			this.m_logFileBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_logFileBox.Location = new System.Drawing.Point(17, 65);
			this.m_logFileBox.Name = "m_logFileBox";
			this.m_logFileBox.Size = new System.Drawing.Size(63, 17);
			this.m_logFileBox.TabIndex = 4;
			this.m_logFileBox.Text = "Log File";
			this.m_logFileBox.UseVisualStyleBackColor = true;
			this.m_logFileBox.Click += new System.EventHandler(this.m_logFileBox_Click);
			// 
			// m_functionsBox
			// 
			this.m_functionsBox.AutoSize = true;
			this.m_functionsBox.Checked = true;
			this.m_functionsBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_functionsBox.Location = new System.Drawing.Point(17, 42);
			this.m_functionsBox.Name = "m_functionsBox";
			this.m_functionsBox.Size = new System.Drawing.Size(72, 17);
			this.m_functionsBox.TabIndex = 2;
			this.m_functionsBox.Text = "Functions";
			this.m_functionsBox.UseVisualStyleBackColor = true;
			this.m_functionsBox.Click += new System.EventHandler(this.m_functionsBox_Click);
			// 
			// m_testOutputBox
			// 
			this.m_testOutputBox.AutoSize = true;
			this.m_testOutputBox.Checked = true;
			this.m_testOutputBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_testOutputBox.Location = new System.Drawing.Point(17, 19);
			this.m_testOutputBox.Name = "m_testOutputBox";
			this.m_testOutputBox.Size = new System.Drawing.Size(82, 17);
			this.m_testOutputBox.TabIndex = 0;
			this.m_testOutputBox.Text = "Test Output";
			this.m_testOutputBox.UseVisualStyleBackColor = true;
			this.m_testOutputBox.Click += new System.EventHandler(this.m_testOutputBox_Click);
			// 
			// ProjectManagementPrivilegesSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_groupBox);
			this.Controls.Add(this.m_projManCheckbox);
			this.Name = "ProjectManagementPrivilegesSelector";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.Size = new System.Drawing.Size(296, 120);
			this.m_groupBox.ResumeLayout(false);
			this.m_groupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.CheckBox m_projManCheckbox;
		private System.Windows.Forms.GroupBox m_groupBox;
		private System.Windows.Forms.CheckBox m_faultDictBox;
		private System.Windows.Forms.CheckBox m_serialNumberBox;
		private System.Windows.Forms.CheckBox m_runtimeDialogsBox;
		private System.Windows.Forms.CheckBox m_logFileBox;
		private System.Windows.Forms.CheckBox m_functionsBox;
		private System.Windows.Forms.CheckBox m_testOutputBox;
	}
}
