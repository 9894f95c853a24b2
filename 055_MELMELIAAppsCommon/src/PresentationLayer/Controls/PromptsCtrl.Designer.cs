namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    partial class PromptsCtrl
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_panelPrompts = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_panelPrompts);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(10, 6, 10, 6);
            this.groupBox2.Size = new System.Drawing.Size(382, 105);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Prompts";
            // 
            // m_panelPrompts
            // 
            this.m_panelPrompts.AutoScroll = true;
            this.m_panelPrompts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelPrompts.Location = new System.Drawing.Point(10, 19);
            this.m_panelPrompts.Name = "m_panelPrompts";
            this.m_panelPrompts.Size = new System.Drawing.Size(362, 80);
            this.m_panelPrompts.TabIndex = 0;
            // 
            // PromptsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Name = "PromptsCtrl";
            this.Size = new System.Drawing.Size(382, 105);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.FlowLayoutPanel m_panelPrompts;
        private System.Drawing.Font m_categoryLabelFont;
    }
}
