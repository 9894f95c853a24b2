namespace MELMELIA.Controls.XJLinks
{
    partial class CheckedOutLicencesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_grid = new MELMELIA.Controls.XJLinks.CheckedOutLicencesGrid();
            m_buttonClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // m_grid
            // 
            m_grid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_grid.AutoStretchColumnsToFitWidth = true;
            m_grid.EnableSort = true;
            m_grid.Location = new System.Drawing.Point(12, 12);
            m_grid.Name = "m_grid";
            m_grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            m_grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            m_grid.Size = new System.Drawing.Size(312, 142);
            m_grid.TabIndex = 0;
            m_grid.TabStop = true;
            m_grid.ToolTipText = "";
            // 
            // m_buttonClose
            // 
            m_buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonClose.Location = new System.Drawing.Point(231, 160);
            m_buttonClose.Name = "m_buttonClose";
            m_buttonClose.Size = new System.Drawing.Size(93, 24);
            m_buttonClose.TabIndex = 1;
            m_buttonClose.Text = "Close";
            m_buttonClose.UseVisualStyleBackColor = true;
            // 
            // CheckedOutLicencesDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = m_buttonClose;
            ClientSize = new System.Drawing.Size(336, 196);
            ControlBox = false;
            Controls.Add(m_buttonClose);
            Controls.Add(m_grid);
            MinimumSize = new System.Drawing.Size(259, 130);
            Name = "CheckedOutLicencesDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Checked Out Licences";
            ResumeLayout(false);
        }

        #endregion
        private CheckedOutLicencesGrid m_grid;
        private System.Windows.Forms.Button m_buttonClose;
    }
}
