/*
 * Implements a text box for entering an optional decimal within bounds and with a limit on decimal
 * places. KeyPress drops characters other than digits, signs, the culture's decimal separator and
 * backspace. TextChanged matches the text against a regex built from a sign part and a decimal
 * part: matching text is kept and parsed into the value, and anything else reverts to the last
 * accepted text. Validating, or every text change when ValidateRangeImmediately is set, checks
 * null and range and raises ValidValueEntered or InvalidValueEntered. Setting Value or
 * DecimalPlaces rewrites Text, which runs the same checks.
 */
using MELMELIA.Common;

using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace MELMELIA.Controls
{
    public class DecimalTextBox : XJTextBox, IRaiseValidationError
    {
        /// <summary>
        /// Read from the current thread's culture on each access.
        /// </summary>
        private static char DecimalSeparator => Convert.ToChar(Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

        /// <summary>
        /// Built once when the control is created, so key filtering uses the separator of the
        /// culture at that time.
        /// </summary>
        private readonly char[] m_legitCharacters  = { '-', '+', DecimalSeparator, '\b'};

        /// <summary>
        /// Example: sign part "[+-]", two places and separator '.' give ^[+-]?\d*\.?\d{0,2}$. This
        /// accepts "-12.3", "" and a bare "-", and rejects "1.234".
        /// </summary>
        private string m_regexPattern => "^" +  m_signPart + "?\\d*" + m_decimalPart + "$";

        private string m_signPart;
        private string m_decimalPart;

        private string m_lastText;

        [Browsable(true), Category("Behavior"), Description("Is null an acceptable value")]
        public bool AllowNull { get; set; } = true;

        public DecimalTextBox()
        {
            InitializeComponent();
            KeyPress += FilterKeys;
            TextChanged += ValidateIsNumber;
            Validating += ValidateIsInRange;
            SetSignPattern();
            SetDecimalPattern();
        }

        private decimal? m_value;

        [Browsable(true), Category("Appearance"), Description("Decimal value of the control")]
        public decimal? Value { 
            get { return m_value; } 
            set { 
                m_value = value; 
                // Setting Text re-enters ValidateIsNumber, so m_value ends up as whatever that
                // handler derives from the formatted text.
                UpdateText();
            } 
        }

        [Browsable(false)]
        public decimal ValueOrZero { get { return m_value ?? 0.00m; } }

        private decimal? m_minimum;

        [Browsable(true), Category("Behavior"), Description("Minimum value that should be accepted. Null implies no minimum")]
        public decimal? Minimum { 
            get { return m_minimum; } 
            set {
                // A null minimum counts as negative, meaning unbounded below. Example: moving from
                // null to 0 changes the sign from -1 to 0 and rebuilds the sign pattern, while
                // moving from 5 to 10 does not.
                var signChanged = CheckSign(m_minimum, -1) != CheckSign(value, -1);
                m_minimum = value; 
                if (signChanged)
                    SetSignPattern(); 
            } 
        }

        private decimal? m_maximum;

        [Browsable(true), Category("Behavior"), Description("Maximuim value that should be accepted. Null implies no maximum")]
        public decimal? Maximum { 
            get { return m_maximum; } 
            set { 
                // A null maximum counts as positive, meaning unbounded above.
                var signChanged = CheckSign(m_maximum, +1) != CheckSign(value, +1);
                m_maximum = value;
                if (signChanged)
                    SetSignPattern();
            } 
        }

        private int m_decimalPlaces;

        [Browsable(true), Category("Behavior"), Description("Number of decimal places")]
        public int DecimalPlaces {
            get { return m_decimalPlaces; }
            set
            {
                // Negative counts are rejected before anything is changed.
                Guard.AgainstNegative(value, nameof(value));
                m_decimalPlaces = value; 
                SetDecimalPattern();
                UpdateText();
            }
        }

        [Browsable(true), Category("Validation"), Description("Check that the value entered is within the allowed range whilst the user is typing? Or wait for focus change?")]
        public bool ValidateRangeImmediately { get; set; } = false;

        [Browsable(true), Category("Validation")]
        public event EventHandler ValidValueEntered;

        [Browsable(true), Category("Validation")]
        public event EventHandler<ValueEventArgs<string>> InvalidValueEntered;

        private int CheckSign(decimal? v, int ifNull)
        {
            return v == null ? ifNull : Math.Sign(v.Value);
        }

        /// <summary>
        /// A missing bound is replaced by the extreme decimal value, so comparisons need no null
        /// checks.
        /// </summary>
        private decimal MinValue => m_minimum ?? decimal.MinValue;
        private decimal MaxValue => m_maximum ?? decimal.MaxValue;

        private void SetDecimalPattern()
        {
            if (m_signPart == null)
                SetSignPattern();

            // With zero places the decimal part is empty, so the separator cannot appear and only
            // whole numbers match.
            m_decimalPart = m_decimalPlaces > 0 ? $"\\{DecimalSeparator}?\\d{{0,{m_decimalPlaces}}}" : "";
        }

        private void SetSignPattern()
        {
            // Examples: min 0 and max 10 give "\+", allowing no sign or a plus; min -5 and max 0
            // give "-"; min -5 and max 5 give "[+-]"; min 0 and max 0 also fall through to "[+-]".
            if (MaxValue > decimal.Zero && MinValue >= decimal.Zero)
            {
                m_signPart = "\\+";
            }            
            else if (MaxValue <= decimal.Zero && MinValue < decimal.Zero)
            {
                m_signPart = "-";
            }
            else
            {
                m_signPart = "[+-]";
            }
        }

        private void UpdateText()
        {
            Text = m_value?.ToNDpString(m_decimalPlaces) ?? "";
        }

        private void FilterKeys(object sender, KeyPressEventArgs e)
        {
            // Ctrl or Alt combinations pass unfiltered; text that arrives this way is still
            // checked in ValidateIsNumber.
            if ((ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
            {
                return;
            }

            var c = e.KeyChar;
            // Signs and the separator can be typed in any position; the regex in ValidateIsNumber
            // decides whether the result is kept.
            if ((c < '0' || c > '9') && !m_legitCharacters.Contains(c))
            {
                e.Handled = true;
            }
        }

        protected void ValidateIsNumber(object sender, EventArgs e)
        {
            if (Regex.IsMatch(Text, m_regexPattern))
            {
                m_lastText = Text;
                // Partial entries such as "-" or "." match the regex but fail to parse, which
                // leaves the value null.
                m_value = decimal.TryParse(Text, out var v) ? new decimal?(v) : null;
            }
            else if (string.IsNullOrWhiteSpace(Text))
            {
                m_lastText = Text;
                m_value = null;
            } 
            else
            {
                // Rejected text is replaced by the last accepted text, and the caret moves to the
                // end.
                Text = m_lastText;
                SelectionStart = Text.Length;
            }

            if (ValidateRangeImmediately)
                ValidateIsInRange(sender, e);
        }

        protected void ValidateIsInRange(object sender, EventArgs e)
        {
            // A null value is judged by AllowNull alone, with no range check.
            if (m_value == null)
            {
                if (AllowNull)
                    ValidValueEntered?.Invoke(this, null);
                else
                    InvalidValueEntered?.Invoke(this,
                        new ValueEventArgs<string>("Value cannot be null"));
            }
            else if (MinValue <= m_value.Value && m_value.Value <= MaxValue)
            {
                ValidValueEntered?.Invoke(this, null);
            }
            else
            {
                // In the message, a null bound prints as empty text.
                InvalidValueEntered?.Invoke(this,
                    new ValueEventArgs<string>($"'{Text}' is not in the allowed range, {Minimum} to {Maximum}"));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
