namespace MELMELIA.Controls.Tck
{
    partial class TckFrequencySelector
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
            this.m_lblMHz = new System.Windows.Forms.Label();
            this.m_radioOverride = new System.Windows.Forms.RadioButton();
            this.m_radioDefault = new System.Windows.Forms.RadioButton();
            this.m_txtFrequency = new MELMELIA.Controls.XJTextBox();
            this.SuspendLayout();
            // 
            // m_lblMHz
            // 
            this.m_lblMHz.AutoSize = true;
            this.m_lblMHz.Location = new System.Drawing.Point(177, 37);
            this.m_lblMHz.Name = "m_lblMHz";
            this.m_lblMHz.Size = new System.Drawing.Size(29, 13);
            this.m_lblMHz.TabIndex = 2;
            this.m_lblMHz.Text = "&MHz";
            // 
            // m_radioOverride
            // 
            this.m_radioOverride.AutoSize = true;
            this.m_radioOverride.Location = new System.Drawing.Point(3, 35);
            this.m_radioOverride.Name = "m_radioOverride";
            this.m_radioOverride.Size = new System.Drawing.Size(65, 17);
            this.m_radioOverride.TabIndex = 1;
            this.m_radioOverride.Text = "O&verride";
            this.m_radioOverride.UseVisualStyleBackColor = true;
            this.m_radioOverride.CheckedChanged += new System.EventHandler(this.m_radioOverride_CheckedChanged);
            // 
            // m_radioDefault
            // 
            this.m_radioDefault.AutoSize = true;
            this.m_radioDefault.Checked = true;
            this.m_radioDefault.Location = new System.Drawing.Point(3, 3);
            this.m_radioDefault.Name = "m_radioDefault";
            this.m_radioDefault.Size = new System.Drawing.Size(81, 17);
            this.m_radioDefault.TabIndex = 0;
            this.m_radioDefault.TabStop = true;
            this.m_radioDefault.Text = "Use &Default";
            this.m_radioDefault.UseVisualStyleBackColor = true;
            this.m_radioDefault.CheckedChanged += new System.EventHandler(this.m_radioDefault_CheckedChanged);
            // 
            // m_txtFrequency
            // 
            this.m_txtFrequency.Location = new System.Drawing.Point(94, 34);
            this.m_txtFrequency.Name = "m_txtFrequency";
            this.m_txtFrequency.Size = new System.Drawing.Size(77, 20);
            this.m_txtFrequency.TabIndex = 3;
            this.m_txtFrequency.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_txtFrequency.TextChanged += new System.EventHandler(this.m_txtFrequency_TextChanged);
            // 
            // TckFrequencySelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_lblMHz);
            this.Controls.Add(this.m_radioOverride);
            this.Controls.Add(this.m_radioDefault);
            this.Controls.Add(this.m_txtFrequency);
            this.MinimumSize = new System.Drawing.Size(208, 62);
            this.Name = "TckFrequencySelector";
            this.Size = new System.Drawing.Size(208, 62);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label m_lblMHz;
        private System.Windows.Forms.RadioButton m_radioOverride;
        private System.Windows.Forms.RadioButton m_radioDefault;
        private XJTextBox m_txtFrequency;
    }
}
