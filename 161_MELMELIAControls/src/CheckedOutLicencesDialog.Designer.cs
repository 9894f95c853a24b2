namespace MELMELIA.Controls
{
	partial class CheckedOutLicencesDialog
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
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.m_grid = new MELMELIA.Controls.CheckedOutLicencesGrid();
			this.m_buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//m_grid
			//
			this.m_grid.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_grid.AutoStretchColumnsToFitWidth = true;
			this.m_grid.EnableSort = true;
			this.m_grid.Location = new System.Drawing.Point(12, 12);
			this.m_grid.Name = "m_grid";
			this.m_grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.m_grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.m_grid.Size = new System.Drawing.Size(312, 142);
			this.m_grid.TabIndex = 0;
			this.m_grid.TabStop = true;
			this.m_grid.ToolTipText = "";
			//
			//m_buttonClose
			//
			this.m_buttonClose.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonClose.Location = new System.Drawing.Point(231, 160);
			this.m_buttonClose.Name = "m_buttonClose";
			this.m_buttonClose.Size = new System.Drawing.Size(93, 24);
			this.m_buttonClose.TabIndex = 1;
			this.m_buttonClose.Text = "Close";
			this.m_buttonClose.UseVisualStyleBackColor = true;
			//
			//CheckedOutLicencesDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonClose;
			this.ClientSize = new System.Drawing.Size(336, 196);
			this.ControlBox = false;
			this.Controls.Add(this.m_buttonClose);
			this.Controls.Add(this.m_grid);
			this.MinimumSize = new System.Drawing.Size(259, 130);
			this.Name = "CheckedOutLicencesDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Checked Out Licences";
			this.ResumeLayout(false);

		}

		#endregion

		private CheckedOutLicencesGrid m_grid;
		private System.Windows.Forms.Button m_buttonClose;
	}
}
