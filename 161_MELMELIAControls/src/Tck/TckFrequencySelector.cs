using System;
using System.ComponentModel;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.Tck
{
    /// <summary>
    /// A control for selecting a TCK frequency
    /// </summary>
    public partial class TckFrequencySelector : UserControl
    {
        private const string InitialDefaultRadioButtonText = "Use &Default";
        private Frequency m_value;
        private string m_defaultButtonText = InitialDefaultRadioButtonText;
        private Frequency m_defaultFrequency;

        /// <summary>
        /// Create a new TCK frequency selector
        /// </summary>
        public TckFrequencySelector()
        {
            InitializeComponent();
            // Runs once so Value matches the designer's checked Default button. No handler can be
            // subscribed yet, so this ValueAccepted goes unheard.
            ValidateInput();
        }

        /// <summary>
        /// Set or get the currently selected TCK frequency
        /// </summary>
        public Frequency Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                // Frequency.Zero means "use the default", and any other value selects Override.
                // Changing Checked raises CheckedChanged, which re-runs ValidateInput.
                m_radioDefault.Checked = value == Frequency.Zero;
                m_radioOverride.Checked = value != Frequency.Zero;
                UpdateUi();

                // The text is written after the buttons are set, so the TextChanged validation
                // sees Override checked and parses this text instead of resetting to Zero.
                if (m_radioOverride.Checked)
                {
                    m_txtFrequency.Text = value.FormatMHz();
                }
            }
        }

        /// <summary>
        /// Set or get the default TCK frequency
        /// </summary>
        public Frequency DefaultFrequency
        {
            get { return m_defaultFrequency; }
            set
            {
                m_defaultFrequency = value;
                SetDefaultButtonText();
            }
        }

        /// <summary>
        /// The text displayed on the "default" radio button.  Default is "Use &Default".  If DefaultFrequency
        /// is set, " (X MHz)" will after this text, where X is the TCK frequency in MHz.
        /// </summary>
        [DefaultValue(InitialDefaultRadioButtonText)]
        public string DefaultRadioText
        {
            get { return m_defaultButtonText; }
            set
            {
                m_defaultButtonText = value;
                SetDefaultButtonText();
            }
        }

        /// <summary>
        /// Fired when the user has entered a new (valid) frequency
        /// </summary>
        public event EventHandler ValueAccepted;

        /// <summary>
        /// Fired when the user has entered a new (invalid) frequency
        /// </summary>
        public event EventHandler<TextEventArgs> ValueRejected;

        private void ValidateInput()
        {
            if (m_radioDefault.Checked)
            {
                // The default button is already checked, so the setter's Checked assignments
                // change nothing and raise no CheckedChanged, which keeps this from recursing.
                Value = Frequency.Zero;
                ValueAccepted?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                TckParser parser =
                    new TckParser {AllowPartial = false, XJLinkType = XJLinkType.XJLink2_2pt0};
                if (parser.Parse(m_txtFrequency.Text))
                {
                    // This writes the field rather than Value, because Value would rewrite the
                    // text box and fire TextChanged again while the user types.
                    m_value = parser.Value;
                    ValueAccepted?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // On rejection, Value keeps its last accepted frequency.
                    ValueRejected?.Invoke(this, new TextEventArgs(parser.ErrorMessage));
                }
            }
        }

        private void UpdateUi()
        {
            m_txtFrequency.Enabled = m_radioOverride.Checked;
            m_lblMHz.Enabled = m_radioOverride.Checked;
        }

        private void m_txtFrequency_TextChanged(object sender, EventArgs e)
        {
            ValidateInput();
        }

        /// <summary>
        /// Switching buttons fires both handlers, so one toggle validates and raises events twice.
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

        private void SetDefaultButtonText()
        {
            // Zero adds no suffix. If FormatMHz gives "10", the text becomes "Use &Default (10
            // MHz)".
            if (m_defaultFrequency == Frequency.Zero)
            {
                m_radioDefault.Text = m_defaultButtonText;
            }
            else
            {
                m_radioDefault.Text =
                    $"{m_defaultButtonText} ({m_defaultFrequency.FormatMHz()} MHz)";
            }
        }
    }
}
