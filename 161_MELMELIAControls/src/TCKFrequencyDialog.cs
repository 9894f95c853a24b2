/*
 * Lets the user pick a TCK frequency in a TckFrequencySelector and exposes it as TckFrequency. The
 * status bar explains the current value, and OK is enabled only while the selector's last reported
 * entry was accepted. A zero frequency means no explicit value, and the status then names which
 * fallback applies, chosen by useBsdlDefault.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Controls.Settings;

namespace MELMELIA.Controls
{
    public class TckFrequencyDialog : XJDialog
    {
        public Frequency TckFrequency { get { return m_tck.Value; } set { m_tck.Value = value; } }

        private readonly bool m_useBsdlDefault;

        public TckFrequencyDialog( Frequency defaultFrequency, bool useBsdlDefault = true ) : base( new NullXJFormSettings() )
        {
            m_useBsdlDefault = useBsdlDefault;
            InitializeComponent();
            // Runs before DefaultFrequency is assigned, so the first status reflects the
            // selector's initial Value.
            SetStatus();

            m_tck.DefaultFrequency = defaultFrequency;
        }

        private void SetStatus()
        {
            if( m_tck.Value == Frequency.Zero )
            {
                if( m_useBsdlDefault )
                {
                    m_lblStatus.Text = "Use the slowest TCK frequency in BSDL files";
                }
                else
                {
                    m_lblStatus.Text = "Use TCK frequency set on JTAG Chain screen";
                }
            }
            else
            {
                // Any non-zero value shows the allowed range and step, taken from
                // Frequency.MinTck, MaxTck and Resolution.
                m_lblStatus.Text = $"Between {Frequency.MinTck.Format()} and {Frequency.MaxTck.Format()}, in steps of {Frequency.Resolution.Format()}";
            }
        }

        private void m_tck_ValueAccepted( object sender, EventArgs e )
        {
            m_buttonOK.Enabled = true;
            SetStatus();
        }

        private void m_tck_ValueRejected( object sender, TextEventArgs e )
        {
            m_buttonOK.Enabled = false;
            // The selector's rejection text replaces the status and stays until the next accepted
            // value calls SetStatus again.
            m_lblStatus.Text = e.Text;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            m_lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            m_buttonCancel = new System.Windows.Forms.Button();
            m_buttonOK = new System.Windows.Forms.Button();
            m_tck = new TckFrequencySelector();

            StatusStrip statusStrip = new StatusStrip();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange( new ToolStripItem[] { m_lblStatus } );
            statusStrip.Location = new System.Drawing.Point( 0, 133 );
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new System.Drawing.Size( 299, 22 );
            statusStrip.SizingGrip = false;
            statusStrip.TabIndex = 7;
            statusStrip.Text = "statusStrip1";
            // 
            // m_lblStatus
            // 
            m_lblStatus.Name = "m_lblStatus";
            m_lblStatus.Size = new System.Drawing.Size( 62, 17 );
            m_lblStatus.Text = "...Status...";
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_buttonCancel.Location = new System.Drawing.Point( 212, 97 );
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new System.Drawing.Size( 75, 23 );
            m_buttonCancel.TabIndex = 4;
            m_buttonCancel.Text = "Cancel";
            m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOK
            // 
            m_buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_buttonOK.Location = new System.Drawing.Point( 131, 97 );
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.Size = new System.Drawing.Size( 75, 23 );
            m_buttonOK.TabIndex = 3;
            m_buttonOK.Text = "OK";
            m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_tck
            // 
            m_tck.Anchor = ( (AnchorStyles)( ( AnchorStyles.Top | AnchorStyles.Left ) | AnchorStyles.Right ) );
            m_tck.Location = new System.Drawing.Point( 12, 12 );
            m_tck.MinimumSize = new System.Drawing.Size( 208, 62 );
            m_tck.Name = "m_tck";
            m_tck.Size = new System.Drawing.Size( 275, 62 );
            m_tck.TabIndex = 8;
            m_tck.ValueAccepted += m_tck_ValueAccepted;
            m_tck.ValueRejected += m_tck_ValueRejected;
            // 
            // SetJTAGChainTCKFrequencyDialog
            // 
            AcceptButton = m_buttonOK;
            AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new System.Drawing.Size( 299, 155 );
            Controls.Add( m_tck );
            Controls.Add( statusStrip );
            Controls.Add( m_buttonOK );
            Controls.Add( m_buttonCancel );
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "SetJTAGChainTCKFrequencyDialog";
            Text = "Set Frequency";
            statusStrip.ResumeLayout( false );
            statusStrip.PerformLayout();
            ResumeLayout( false );
            PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private Button m_buttonCancel;
        private Button m_buttonOK;
        private ToolStripStatusLabel m_lblStatus;
        private TckFrequencySelector m_tck;
    }
}
