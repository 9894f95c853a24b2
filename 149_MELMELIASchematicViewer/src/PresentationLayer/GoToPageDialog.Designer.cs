namespace MELMELIA.SchematicViewer.PresentationLayer
{
    partial class GoToPageDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_buttonOk;
        private System.Windows.Forms.Button m_buttonCancel;
        private System.Windows.Forms.ComboBox m_comboBoxPdf;
        private MELMELIA.Controls.XJTextBox m_textBoxPageNumber;
        private System.Windows.Forms.Label m_labelPdf;
        private System.Windows.Forms.Label m_labelPageNumber;
        private System.Windows.Forms.Label m_labelTotalPages;
        private System.Windows.Forms.Button m_helpBtn;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_buttonOk = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_comboBoxPdf = new System.Windows.Forms.ComboBox();
            this.m_textBoxPageNumber = new MELMELIA.Controls.XJTextBox();
            this.m_labelPdf = new System.Windows.Forms.Label();
            this.m_labelPageNumber = new System.Windows.Forms.Label();
            this.m_labelTotalPages = new System.Windows.Forms.Label();
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_buttonOk
            // 
            this.m_buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOk.Location = new System.Drawing.Point(168, 81);
            this.m_buttonOk.Name = "m_buttonOk";
            this.m_buttonOk.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOk.TabIndex = 3;
            this.m_buttonOk.Text = "OK";
            this.m_buttonOk.UseVisualStyleBackColor = true;
            this.m_buttonOk.Click += new System.EventHandler(this.m_buttonOk_Click);
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point(249, 81);
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_buttonCancel.TabIndex = 4;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_comboBoxPdf
            // 
            this.m_comboBoxPdf.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_comboBoxPdf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboBoxPdf.FormattingEnabled = true;
            this.m_comboBoxPdf.Location = new System.Drawing.Point(48, 12);
            this.m_comboBoxPdf.Name = "m_comboBoxPdf";
            this.m_comboBoxPdf.Size = new System.Drawing.Size(273, 21);
            this.m_comboBoxPdf.TabIndex = 0;
            this.m_comboBoxPdf.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxPdf_SelectedIndexChanged);
            // 
            // m_textBoxPageNumber
            // 
            this.m_textBoxPageNumber.Location = new System.Drawing.Point(50, 40);
            this.m_textBoxPageNumber.Name = "m_textBoxPageNumber";
            this.m_textBoxPageNumber.Size = new System.Drawing.Size(34, 20);
            this.m_textBoxPageNumber.TabIndex = 1;
            this.m_textBoxPageNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textBoxPageNumber_KeyDown);
            // 
            // m_labelPdf
            // 
            this.m_labelPdf.AutoSize = true;
            this.m_labelPdf.Location = new System.Drawing.Point(9, 15);
            this.m_labelPdf.Name = "m_labelPdf";
            this.m_labelPdf.Size = new System.Drawing.Size(31, 13);
            this.m_labelPdf.TabIndex = 4;
            this.m_labelPdf.Text = "PDF:";
            // 
            // m_labelPageNumber
            // 
            this.m_labelPageNumber.AutoSize = true;
            this.m_labelPageNumber.Location = new System.Drawing.Point(9, 43);
            this.m_labelPageNumber.Name = "m_labelPageNumber";
            this.m_labelPageNumber.Size = new System.Drawing.Size(35, 13);
            this.m_labelPageNumber.TabIndex = 5;
            this.m_labelPageNumber.Text = "Page:";
            // 
            // m_labelTotalPages
            // 
            this.m_labelTotalPages.AutoSize = true;
            this.m_labelTotalPages.Location = new System.Drawing.Point(90, 43);
            this.m_labelTotalPages.Name = "m_labelTotalPages";
            this.m_labelTotalPages.Size = new System.Drawing.Size(36, 13);
            this.m_labelTotalPages.TabIndex = 6;
            this.m_labelTotalPages.Text = "of {0}.";
            // 
            // m_helpBtn
            // 
            this.m_helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_helpBtn.Location = new System.Drawing.Point(12, 81);
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpBtn.Size = new System.Drawing.Size(75, 23);
            this.m_helpBtn.TabIndex = 2;
            this.m_helpBtn.Text = "&Help";
            this.m_helpBtn.UseVisualStyleBackColor = true;
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // GoToPageDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size(336, 114);
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_labelTotalPages);
            this.Controls.Add(this.m_labelPageNumber);
            this.Controls.Add(this.m_labelPdf);
            this.Controls.Add(this.m_textBoxPageNumber);
            this.Controls.Add(this.m_comboBoxPdf);
            this.Controls.Add(this.m_buttonCancel);
            this.Controls.Add(this.m_buttonOk);
            this.MaximumSize = new System.Drawing.Size(1000, 152);
            this.MinimumSize = new System.Drawing.Size(352, 152);
            this.Name = "GoToPageDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Go To Page";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
