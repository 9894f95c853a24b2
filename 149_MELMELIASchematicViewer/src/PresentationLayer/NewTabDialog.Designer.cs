namespace MELMELIA.SchematicViewer.PresentationLayer
{
    partial class NewTabDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton m_loadAllBoardsRadio;
        private System.Windows.Forms.RadioButton m_loadBoardRadio;
        private System.Windows.Forms.RadioButton m_loadPdfRadio;
        private System.Windows.Forms.ComboBox m_schematicSelector;
        private MELMELIA.Controls.XJTextBox m_pdfPath;
        private System.Windows.Forms.Button m_browse;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Button m_cancelButton;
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
            this.m_loadAllBoardsRadio = new System.Windows.Forms.RadioButton();
            this.m_loadBoardRadio = new System.Windows.Forms.RadioButton();
            this.m_loadPdfRadio = new System.Windows.Forms.RadioButton();
            this.m_schematicSelector = new System.Windows.Forms.ComboBox();
            this.m_pdfPath = new MELMELIA.Controls.XJTextBox();
            this.m_browse = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_loadAllBoardsRadio
            // 
            this.m_loadAllBoardsRadio.AutoSize = true;
            this.m_loadAllBoardsRadio.Location = new System.Drawing.Point(12, 17);
            this.m_loadAllBoardsRadio.Name = "m_loadAllBoardsRadio";
            this.m_loadAllBoardsRadio.Size = new System.Drawing.Size(83, 17);
            this.m_loadAllBoardsRadio.TabIndex = 0;
            this.m_loadAllBoardsRadio.TabStop = true;
            this.m_loadAllBoardsRadio.Text = "Load All Boards";
            this.m_loadAllBoardsRadio.UseVisualStyleBackColor = true;
            // 
            // m_loadBoardRadio
            // 
            this.m_loadBoardRadio.AutoSize = true;
            this.m_loadBoardRadio.Location = new System.Drawing.Point(12, 45);
            this.m_loadBoardRadio.Name = "m_loadBoardRadio";
            this.m_loadBoardRadio.Size = new System.Drawing.Size(83, 17);
            this.m_loadBoardRadio.TabIndex = 1;
            this.m_loadBoardRadio.TabStop = true;
            this.m_loadBoardRadio.Text = "Load Board:";
            this.m_loadBoardRadio.UseVisualStyleBackColor = true;
            this.m_loadBoardRadio.CheckedChanged += new System.EventHandler(this.m_loadBoardRadio_CheckedChanged);
            // 
            // m_loadPdfRadio
            // 
            this.m_loadPdfRadio.AutoSize = true;
            this.m_loadPdfRadio.Location = new System.Drawing.Point(12, 73);
            this.m_loadPdfRadio.Name = "m_loadPdfRadio";
            this.m_loadPdfRadio.Size = new System.Drawing.Size(76, 17);
            this.m_loadPdfRadio.TabIndex = 3;
            this.m_loadPdfRadio.TabStop = true;
            this.m_loadPdfRadio.Text = "Load PDF:";
            this.m_loadPdfRadio.UseVisualStyleBackColor = true;
            this.m_loadPdfRadio.CheckedChanged += new System.EventHandler(this.m_loadPdfRadio_CheckedChanged);
            // 
            // m_schematicSelector
            // 
            this.m_schematicSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_schematicSelector.FormattingEnabled = true;
            this.m_schematicSelector.Location = new System.Drawing.Point(101, 44);
            this.m_schematicSelector.Name = "m_schematicSelector";
            this.m_schematicSelector.Size = new System.Drawing.Size(231, 21);
            this.m_schematicSelector.TabIndex = 2;
            // 
            // m_pdfPath
            // 
            this.m_pdfPath.Location = new System.Drawing.Point(101, 72);
            this.m_pdfPath.Name = "m_pdfPath";
            this.m_pdfPath.ReadOnly = true;
            this.m_pdfPath.Size = new System.Drawing.Size(231, 20);
            this.m_pdfPath.TabIndex = 4;
            // 
            // m_browse
            // 
            this.m_browse.Location = new System.Drawing.Point(338, 70);
            this.m_browse.Name = "m_browse";
            this.m_browse.Size = new System.Drawing.Size(75, 23);
            this.m_browse.TabIndex = 5;
            this.m_browse.Text = "Browse...";
            this.m_browse.UseVisualStyleBackColor = true;
            this.m_browse.Click += new System.EventHandler(this.m_browse_Click);
            // 
            // m_okButton
            // 
            this.m_okButton.Location = new System.Drawing.Point(257, 114);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 23);
            this.m_okButton.TabIndex = 7;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point(338, 114);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 8;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_helpBtn
            // 
            this.m_helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_helpBtn.Location = new System.Drawing.Point(12, 114);
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpBtn.Size = new System.Drawing.Size(75, 23);
            this.m_helpBtn.TabIndex = 6;
            this.m_helpBtn.Text = "&Help";
            this.m_helpBtn.UseVisualStyleBackColor = true;
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // NewTabDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(425, 150);
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.Controls.Add(this.m_browse);
            this.Controls.Add(this.m_pdfPath);
            this.Controls.Add(this.m_schematicSelector);
            this.Controls.Add(this.m_loadPdfRadio);
            this.Controls.Add(this.m_loadBoardRadio);
            this.Controls.Add(this.m_loadAllBoardsRadio);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewTabDialog";
            this.Text = "Open Schematic - Load Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
