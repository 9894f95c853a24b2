namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    partial class PinDetailsTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_detailsTableControl = new System.Windows.Forms.TableLayoutPanel();
            this.m_detailsToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // m_detailsTableControl
            // 
            this.m_detailsTableControl.ColumnCount = 2;
            this.m_detailsTableControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_detailsTableControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_detailsTableControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_detailsTableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_detailsTableControl.Location = new System.Drawing.Point(0, 0);
            this.m_detailsTableControl.Name = "m_detailsTableControl";
            this.m_detailsTableControl.Size = new System.Drawing.Size(150, 150);
            this.m_detailsTableControl.TabIndex = 0;
            // 
            // m_detailsToolTip
            // 
            this.m_detailsToolTip.AutoPopDelay = 30000;
            this.m_detailsToolTip.InitialDelay = 500;
            this.m_detailsToolTip.ReshowDelay = 100;
            // 
            // PinDetailsTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_detailsTableControl);
            this.Name = "PinDetailsTable";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip m_detailsToolTip;
        private System.Windows.Forms.TableLayoutPanel m_detailsTableControl;

    }
}
