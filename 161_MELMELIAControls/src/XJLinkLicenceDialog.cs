/*
 * Licence prompt for a missing XJLink licence: it sets that message and adds a bottom-left button
 * that starts the XJLink manager. Retry, Cancel, the support link and the retry on plug-in all
 * come from LicenceDialog.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Controls.XJLinks;

namespace MELMELIA.Controls
{
    internal class XJLinkLicenceDialog : LicenceDialog
    {
        public XJLinkLicenceDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                components?.Dispose();
            }
            base.Dispose( disposing );
        }

        private void m_buttonManager_Click( object sender, EventArgs e )
        {
            OpenXJLinkManager();
        }

        private void InitializeComponent()
        {
            m_buttonManager = new System.Windows.Forms.Button();
            SuspendLayout();
            //
            // m_buttonManager
            //
            m_buttonManager.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Left ) ) );
            m_buttonManager.Location = new System.Drawing.Point( 12, 100 );
            m_buttonManager.Name = "m_buttonManager";
            m_buttonManager.Size = new System.Drawing.Size( 141, 23 );
            m_buttonManager.TabIndex = 3;
            m_buttonManager.Text = "Open &XJLink Manager";
            m_buttonManager.UseVisualStyleBackColor = true;
            m_buttonManager.Click += m_buttonManager_Click;
            //
            // XJLinkLicenceDialog
            //
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size( 406, 135 );
            Controls.Add( m_buttonManager );
            MaximizeBox = false;
            Message = "No licence was found for this application.\r\nPlease make sure that an XJLink is plugged in and you have the correct licence to run this application.";
            MinimizeBox = false;
            Name = "XJLinkLicenceDialog";
            ResumeLayout( false );
            PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Button m_buttonManager;
    }
}
