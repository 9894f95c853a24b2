namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
    partial class DoubleMessageBoxButtonControl
    {
        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Clean up any resources being used. </summary>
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
            this.m_buttonFirst = new System.Windows.Forms.Button();
            this.m_buttonSecond = new System.Windows.Forms.Button();
            this.m_panelButtons = new System.Windows.Forms.Panel();
            this.m_panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonFirst
            // 
            this.m_buttonFirst.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonFirst.Location = new System.Drawing.Point(3, 4);
            this.m_buttonFirst.Name = "m_buttonFirst";
            this.m_buttonFirst.Size = new System.Drawing.Size(75, 23);
            this.m_buttonFirst.TabIndex = 0;
            this.m_buttonFirst.UseVisualStyleBackColor = true;
            this.m_buttonFirst.Click += new System.EventHandler(this.m_buttonFirst_Click);
            // 
            // m_buttonSecond
            // 
            this.m_buttonSecond.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_buttonSecond.Location = new System.Drawing.Point(84, 4);
            this.m_buttonSecond.Name = "m_buttonSecond";
            this.m_buttonSecond.Size = new System.Drawing.Size(75, 23);
            this.m_buttonSecond.TabIndex = 1;
            this.m_buttonSecond.UseVisualStyleBackColor = true;
            this.m_buttonSecond.Click += new System.EventHandler(this.m_buttonSecond_Click);
            // 
            // m_panelButtons
            // 
            this.m_panelButtons.AutoSize = true;
            this.m_panelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_panelButtons.Controls.Add(this.m_buttonFirst);
            this.m_panelButtons.Controls.Add(this.m_buttonSecond);
            this.m_panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelButtons.Location = new System.Drawing.Point(0, 0);
            this.m_panelButtons.MinimumSize = new System.Drawing.Size(162, 30);
            this.m_panelButtons.Name = "m_panelButtons";
            this.m_panelButtons.Size = new System.Drawing.Size(162, 30);
            this.m_panelButtons.TabIndex = 2;
            // 
            // DoubleMessageBoxButtonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelButtons);
            this.MinimumSize = new System.Drawing.Size(162, 30);
            this.Name = "DoubleMessageBoxButtonControl";
            this.Size = new System.Drawing.Size(162, 30);
            this.m_panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button m_buttonFirst;
        private System.Windows.Forms.Button m_buttonSecond;
        private System.Windows.Forms.Panel m_panelButtons;
    }
}
