namespace MELMELIA.Controls.Dialogs
{
    partial class ErrorMessagesControl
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
            System.Windows.Forms.Panel panel2;
            this.m_extendedListBox = new ErrorListBox();
            this.m_panelMessage = new System.Windows.Forms.Panel();
            this.m_labelMessage = new System.Windows.Forms.RichTextBox();
            panel2 = new System.Windows.Forms.Panel();
            panel2.SuspendLayout();
            this.m_panelMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.Transparent;
            panel2.Controls.Add( this.m_extendedListBox );
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point( 0, 28 );
            panel2.Name = "panel1";
            panel2.Size = new System.Drawing.Size( 364, 262 );
            panel2.TabIndex = 7;
            // 
            // m_extendedListBox
            // 
            this.m_extendedListBox.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) );
            this.m_extendedListBox.AutoScroll = true;
            this.m_extendedListBox.AutoScrollMinSize = new System.Drawing.Size( 289, 0 );
            this.m_extendedListBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_extendedListBox.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_extendedListBox.Location = new System.Drawing.Point( 12, 12 );
            this.m_extendedListBox.Name = "m_extendedListBox";
            this.m_extendedListBox.Size = new System.Drawing.Size( 339, 238 );
            this.m_extendedListBox.TabIndex = 3;
            // 
            // m_panelMessage
            // 
            this.m_panelMessage.Controls.Add( this.m_labelMessage );
            this.m_panelMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelMessage.Location = new System.Drawing.Point( 0, 0 );
            this.m_panelMessage.Name = "m_panelMessage";
            this.m_panelMessage.Padding = new System.Windows.Forms.Padding( 12, 7, 12, 7 );
            this.m_panelMessage.Size = new System.Drawing.Size( 364, 28 );
            this.m_panelMessage.TabIndex = 6;
            // 
            // m_labelMessage
            // 
            this.m_labelMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_labelMessage.Location = new System.Drawing.Point( 12, 7 );
            this.m_labelMessage.Name = "m_labelMessage";
            this.m_labelMessage.ReadOnly = true;
            this.m_labelMessage.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.m_labelMessage.Size = new System.Drawing.Size( 340, 14 );
            this.m_labelMessage.TabIndex = 6;
            this.m_labelMessage.Text = "Error message appears here....";
            this.m_labelMessage.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler( this.m_labelMessage_ContentsResized );
            // 
            // ErrorMessagesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( panel2 );
            this.Controls.Add( this.m_panelMessage );
            this.Name = "ErrorMessagesControl";
            this.Size = new System.Drawing.Size( 364, 290 );
            panel2.ResumeLayout( false );
            this.m_panelMessage.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        private ErrorListBox m_extendedListBox;
        private System.Windows.Forms.Panel m_panelMessage;
        private System.Windows.Forms.RichTextBox m_labelMessage;

    }
}
