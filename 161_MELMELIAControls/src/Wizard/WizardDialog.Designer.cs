namespace MELMELIA.Controls.Wizard
{
    partial class WizardDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button m_buttonBack;
        private System.Windows.Forms.Button m_buttonNext;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.Button m_buttonHelp;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_buttonBack = new System.Windows.Forms.Button();
            this.m_buttonNext = new System.Windows.Forms.Button();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonHelp = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.m_buttonBack, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_buttonNext, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_panel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_buttonCancel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_buttonHelp, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(695, 493);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_buttonBack
            // 
            this.m_buttonBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonBack.Location = new System.Drawing.Point(446, 458);
            this.m_buttonBack.Margin = new System.Windows.Forms.Padding(3, 12, 3, 12);
            this.m_buttonBack.Name = "m_buttonBack";
            this.m_buttonBack.Size = new System.Drawing.Size(75, 23);
            this.m_buttonBack.TabIndex = 1;
            this.m_buttonBack.Text = "< Back";
            this.m_buttonBack.UseVisualStyleBackColor = true;
            this.m_buttonBack.Click += new System.EventHandler(this.m_buttonBack_Click);
            // 
            // m_buttonNext
            // 
            this.m_buttonNext.Location = new System.Drawing.Point(527, 458);
            this.m_buttonNext.Margin = new System.Windows.Forms.Padding(3, 12, 3, 12);
            this.m_buttonNext.Name = "m_buttonNext";
            this.m_buttonNext.Size = new System.Drawing.Size(75, 23);
            this.m_buttonNext.TabIndex = 2;
            this.m_buttonNext.Text = "Next >";
            this.m_buttonNext.UseVisualStyleBackColor = true;
            this.m_buttonNext.Click += new System.EventHandler(this.m_buttonNext_Click);
            // 
            // m_panel
            // 
            this.m_panel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.m_panel, 4);
            this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel.Location = new System.Drawing.Point(0, 0);
            this.m_panel.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel.Name = "m_panel";
            this.m_panel.Size = new System.Drawing.Size(695, 446);
            this.m_panel.TabIndex = 0;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(608, 458);
            this.m_buttonCancel.Margin = new System.Windows.Forms.Padding(3, 12, 12, 12);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 3;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
            // 
            // m_buttonHelp
            // 
            this.m_buttonHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_buttonHelp.Location = new System.Drawing.Point(12, 458);
            this.m_buttonHelp.Margin = new System.Windows.Forms.Padding(12);
            this.m_buttonHelp.Name = "m_buttonHelp";
            this.m_buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.m_buttonHelp.TabIndex = 0;
            this.m_buttonHelp.Text = "&Help";
            this.m_buttonHelp.UseVisualStyleBackColor = true;
            this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
            // 
            // WizardDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(695, 493);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WizardDialog";
            this.Text = "WizardDialog";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardDialog_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
