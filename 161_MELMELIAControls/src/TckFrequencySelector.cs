/*
 * A control for choosing a frequency. The default radio button gives a Value of Frequency.Zero,
 * while the override button enables a text box whose text is parsed by TckParser. Every text
 * change or radio toggle runs ValidateInput, which raises ValueAccepted, or ValueRejected with the
 * parser's message on failure. Setting Value from code picks the button by whether the value is
 * zero and, for a non-zero value, writes its formatted text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public class TckFrequencySelector : UserControl
    {
        private MELMELIA.Common.Frequency m_value;
        private MELMELIA.Common.Frequency m_defaultFrequency;
        private string m_defaultButtonText = "Use &Default";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label m_lblMHz;
        private System.Windows.Forms.RadioButton m_radioOverride;
        private System.Windows.Forms.RadioButton m_radioDefault;
        private XJTextBox m_txtFrequency;

        public MELMELIA.Common.Frequency Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                // Update the UI.
                m_radioDefault.Checked = value == MELMELIA.Common.Frequency.Zero;
                m_radioOverride.Checked = value != MELMELIA.Common.Frequency.Zero;
                UpdateUi();
                if (m_radioOverride.Checked)
                {
                    // Writing the text raises TextChanged, so ValidateInput reparses it and stores
                    // the parsed result in m_value.
                    m_txtFrequency.Text = value.FormatMHz();
                }
            }
        }

        public MELMELIA.Common.Frequency DefaultFrequency
        {
            get { return m_defaultFrequency; }
            set
            {
                m_defaultFrequency = value;
                SetDefaultButtonText();
            }
        }

        public string DefaultRadioText
        {
            get { return m_defaultButtonText; }
            set
            {
                m_defaultButtonText = value;
                SetDefaultButtonText();
            }
        }

        public event EventHandler ValueAccepted;
        public event EventHandler<TextEventArgs> ValueRejected;

        public TckFrequencySelector()
        {
            InitializeComponent();
            // The designer checks the default button, so Value starts at zero and ValueAccepted
            // fires before any handler can be attached.
            ValidateInput();
        }

        private void ValidateInput()
        {
            if (m_radioDefault.Checked)
            {
                // Goes through the Value setter, so the buttons and enabled state are refreshed
                // too.
                Value = MELMELIA.Common.Frequency.Zero;
                ValueAccepted?.Invoke(this, EventArgs.Empty);
                return;
            }


            TckParser parser = new TckParser() { AllowPartial = false, XJLinkType = Hwif.XJLinkType.Unknown };
            if (parser.Parse(m_txtFrequency.Text))
            {
                // Sets the field directly rather than through the setter, so the text being typed
                // is not reformatted.
                m_value = parser.Value;
                ValueAccepted?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // On rejection m_value keeps its previous value.
                ValueRejected?.Invoke(this, new TextEventArgs(parser.ErrorMessage));
            }
        }

        private void UpdateUi()
        {
            m_txtFrequency.Enabled = m_radioOverride.Checked;
            m_lblMHz.Enabled = m_radioOverride.Checked;
        }

        private void SetDefaultButtonText()
        {
            // A zero default shows only the button text; otherwise the formatted default is
            // appended in parentheses with "MHz".
            if (m_defaultFrequency == MELMELIA.Common.Frequency.Zero)
                m_radioDefault.Text = m_defaultButtonText;
            else
                m_radioDefault.Text = $"{m_defaultButtonText} ({m_defaultFrequency.FormatMHz()} MHz)";
        }

        private void m_txtFrequency_TextChanged(object sender, EventArgs e)
        {
            ValidateInput();
        }

        /// <summary>
        /// Switching buttons fires CheckedChanged on both, so validation runs twice per toggle.
        /// </summary>
        private void m_radioDefault_CheckedChanged(object sender, EventArgs e)
        {
            ValidateInput();
            UpdateUi();
        }

        private void m_radioOverride_CheckedChanged(object sender, EventArgs e)
        {
            ValidateInput();
            UpdateUi();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblMHz = new System.Windows.Forms.Label();
            this.m_radioOverride = new System.Windows.Forms.RadioButton();
            this.m_radioDefault = new System.Windows.Forms.RadioButton();
            this.m_txtFrequency = new XJTextBox();
            this.SuspendLayout();
            // 
            // m_lblMHz
            // 
            this.m_lblMHz.AutoSize = true;
            this.m_lblMHz.Location = new System.Drawing.Point(177, 37);
            this.m_lblMHz.Name = "m_lblMHz";
            this.m_lblMHz.Size = new System.Drawing.Size(29, 13);
            this.m_lblMHz.TabIndex = 12;
            this.m_lblMHz.Text = "MHz";
            // 
            // m_radioOverride
            // 
            this.m_radioOverride.AutoSize = true;
            this.m_radioOverride.Location = new System.Drawing.Point(3, 35);
            this.m_radioOverride.Name = "m_radioOverride";
            this.m_radioOverride.Size = new System.Drawing.Size(65, 17);
            this.m_radioOverride.TabIndex = 10;
            this.m_radioOverride.Text = "&Override";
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
            this.m_radioDefault.TabIndex = 9;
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
            this.m_txtFrequency.TabIndex = 11;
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
    }
}
