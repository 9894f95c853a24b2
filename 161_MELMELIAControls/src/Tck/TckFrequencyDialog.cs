/*
 * Lets the user pick a TCK frequency in a TckFrequencySelector and shows hints or errors in a
 * status strip. The selector raises ValueAccepted or ValueRejected: an accepted value enables OK
 * and restores the hint, and a rejected one disables OK and shows the selector's message. A zero
 * value means a fallback frequency, described according to the constructor flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Help;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.Tck
{
    [HelpTopic("XJAnalyser.belritix", "reference/dialogs/SetFrequency.html")]
    public class TckFrequencyDialog : XJDialog
    {
        private readonly bool m_useBsdlDefault;

        private IContainer components;
        private Button m_buttonCancel;
        private Button m_buttonOK;
        private ToolStripStatusLabel m_lblStatus;
        private TckFrequencySelector m_tck;
        private Button m_buttonHelp;

        /// <summary>
        /// Gets or sets the displayed TCK frequency
        /// </summary>
        public Frequency TckFrequency
        {
            get => m_tck.Value;
            set => m_tck.Value = value;
        }

        /// <summary> 
        /// Constructor.
        /// </summary>
        /// <param name="defaultFrequency">TCK frequency that is assigned initially</param>
        /// <param name="useBsdlDefault">Whether to allow 0 to be chosen as an option, which would use the slowest known TCK setting in the BSDL files</param>
        public TckFrequencyDialog(Frequency defaultFrequency, bool useBsdlDefault = true)
            : base(new Settings.NullFormLayoutSettings())
        {
            // Must be set before SetStatus runs, because SetStatus reads it; InitializeComponent
            // must also come first, because it creates m_lblStatus.
            m_useBsdlDefault = useBsdlDefault;
            InitializeComponent();
            SetStatus();
            m_tck.DefaultFrequency = defaultFrequency;
        }

        /// <summary>
        /// Zero gets its own text because it stands for a fallback frequency rather than a chosen
        /// one.
        /// </summary>
        private void SetStatus()
        {
            // Check that the field is not empty
            if (m_tck.Value == Frequency.Zero)
            {
                if (m_useBsdlDefault)
                {
                    m_lblStatus.Text = "Use the slowest TCK frequency in BSDL files";
                }
                else
                {
                    m_lblStatus.Text = "Use TCK frequency set on JTAG Chain screen";
                }

                return;
            }

            // The hint always quotes the global Frequency.MinTck, MaxTck and Resolution, whatever
            // the selector's current value.
            m_lblStatus.Text = string.Format(
                "Between {0} and {1}, in steps of {2}",
                Frequency.MinTck.Format(),
                Frequency.MaxTck.Format(),
                Frequency.Resolution.Format());
        }

        private void m_buttonHelp_Click(object sender, EventArgs e)
        {
            this.HandleHelp();
        }

        private void m_tck_ValueAccepted(object sender, EventArgs e)
        {
            m_buttonOK.Enabled = true;
            SetStatus();
        }

        /// <summary>
        /// Disabling OK stops the user from closing with DialogResult.OK while the entry is
        /// invalid.
        /// </summary>
        private void m_tck_ValueRejected(object sender, TextEventArgs e)
        {
            m_buttonOK.Enabled = false;
            m_lblStatus.Text = e.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check keeps the call from
            // throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Help button has CausesValidation set to false, so clicking it doesn't trigger
        /// validation of the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            StatusStrip statusStrip;
            m_lblStatus = new ToolStripStatusLabel();
            m_buttonCancel = new Button();
            m_buttonOK = new Button();
            m_tck = new TckFrequencySelector();
            m_buttonHelp = new Button();
            statusStrip = new StatusStrip();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new ToolStripItem[] { m_lblStatus });
            statusStrip.Location = new Point(0, 133);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new Size(299, 22);
            statusStrip.SizingGrip = false;
            statusStrip.TabIndex = 7;
            statusStrip.Text = "statusStrip1";
            // 
            // m_lblStatus
            // 
            m_lblStatus.Name = "m_lblStatus";
            m_lblStatus.Size = new Size(57, 17);
            m_lblStatus.Text = "...Status...";
            // 
            // m_buttonCancel
            // 
            m_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonCancel.DialogResult = DialogResult.Cancel;
            m_buttonCancel.Location = new Point(212, 97);
            m_buttonCancel.Name = "m_buttonCancel";
            m_buttonCancel.Size = new Size(75, 23);
            m_buttonCancel.TabIndex = 4;
            m_buttonCancel.Text = "&Cancel";
            m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOK
            // 
            m_buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonOK.DialogResult = DialogResult.OK;
            m_buttonOK.Location = new Point(131, 97);
            m_buttonOK.Name = "m_buttonOK";
            m_buttonOK.Size = new Size(75, 23);
            m_buttonOK.TabIndex = 3;
            m_buttonOK.Text = "&OK";
            m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_tck
            // 
            m_tck.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_tck.Location = new Point(12, 12);
            m_tck.MinimumSize = new Size(208, 62);
            m_tck.Name = "m_tck";
            m_tck.Size = new Size(275, 62);
            m_tck.TabIndex = 8;
            m_tck.ValueAccepted += new EventHandler(m_tck_ValueAccepted);
            m_tck.ValueRejected += new EventHandler<TextEventArgs>(m_tck_ValueRejected);
            // 
            // m_buttonHelp
            // 
            m_buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_buttonHelp.CausesValidation = false;
            m_buttonHelp.Location = new Point(12, 97);
            m_buttonHelp.Name = "m_buttonHelp";
            m_buttonHelp.Size = new Size(75, 23);
            m_buttonHelp.TabIndex = 9;
            m_buttonHelp.Text = "&Help";
            m_buttonHelp.UseVisualStyleBackColor = true;
            m_buttonHelp.Click += new EventHandler(m_buttonHelp_Click);
            // 
            // TckFrequencyDialog
            // 
            AcceptButton = m_buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_buttonCancel;
            ClientSize = new Size(299, 155);
            Controls.Add(m_buttonHelp);
            Controls.Add(m_tck);
            Controls.Add(statusStrip);
            Controls.Add(m_buttonOK);
            Controls.Add(m_buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "TckFrequencyDialog";
            Text = "Set Frequency";
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
