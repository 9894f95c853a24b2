namespace MELMELIA.Controls.Dialogs
{
    partial class EulaDialog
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonClose = new System.Windows.Forms.Button();
            this.m_eulaTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_buttonClose
            // 
            this.m_buttonClose.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonClose.Location = new System.Drawing.Point( 209, 247 );
            this.m_buttonClose.Name = "m_buttonClose";
            this.m_buttonClose.Size = new System.Drawing.Size( 75, 23 );
            this.m_buttonClose.TabIndex = 0;
            this.m_buttonClose.Text = "Close";
            this.m_buttonClose.UseVisualStyleBackColor = true;
            // 
            // m_eulaTextBox
            // 
            this.m_eulaTextBox.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_eulaTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_eulaTextBox.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F );
            this.m_eulaTextBox.Location = new System.Drawing.Point( 0, 0 );
            this.m_eulaTextBox.Name = "m_eulaTextBox";
            this.m_eulaTextBox.ReadOnly = true;
            this.m_eulaTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.m_eulaTextBox.Size = new System.Drawing.Size( 298, 241 );
            this.m_eulaTextBox.TabIndex = 1;
            this.m_eulaTextBox.Text = "";
            // 
            // EulaDialog
            // 
            this.AcceptButton = this.m_buttonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonClose;
            this.ClientSize = new System.Drawing.Size( 296, 282 );
            this.Controls.Add( this.m_eulaTextBox );
            this.Controls.Add( this.m_buttonClose );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EulaDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "End User License Agreement";
            this.ResumeLayout( false );

        }

        #endregion
        private System.Windows.Forms.Button m_buttonClose;
        private System.Windows.Forms.RichTextBox m_eulaTextBox;
    }
}
