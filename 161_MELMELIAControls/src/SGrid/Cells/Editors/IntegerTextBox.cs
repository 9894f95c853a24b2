using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.Controls.SGrid.Cells.Editors
{
    /// <summary>
    /// Only whole numbers up to the optional maximum are accepted while typing; the minimum is
    /// checked only when the editor validates.
    /// </summary>
    class IntegerTextBox : DevAge.Windows.Forms.DevAgeTextBox
    {
        private IntValue? m_maximum;
        private IntValue m_minimum = new IntValue(0u);

        private const int EM_GETMODIFY = 0xB8;

        private string m_lastValidString = String.Empty;
        private int m_lastSelectionStart;

        public IntegerTextBox()
        {
        }

        public void SetRange(IntValue? minimum, IntValue? maximum)
        {
            m_minimum = minimum ?? new IntValue();
            m_maximum = maximum;
        }

        protected override void WndProc(ref Message m)
        {
            // The underlying EM_GETMODIFY is called at the end of every character edit and cursor selection,
            //  so use it as a hook.
            // Note that this has not cleanly captured every change of text, though it appears to
            //  behave correctly when we revert an invalid string to the last valid one.
            if (m.Msg == EM_GETMODIFY)
            {
                if (IsValidIntegerString(Text))
                {
                    m_lastValidString = Text;
                }
                else
                {
                    Text = m_lastValidString;
                    // By the time EM_GETMODIFY is hit, the cursor has been relocated to after the end of the string,
                    //  which is less user-friendly that keeping it where it was.
                    SelectionStart = m_lastSelectionStart;
                }
            }

            base.WndProc(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Recorded before each key is handled so that a rejected edit can put the caret back
            // where it was.
            m_lastSelectionStart = SelectionStart;
            base.OnKeyDown(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);

            // Empty text is allowed to leave the editor.
            if (Text.Length == 0)
                return;

            IntValue value;

            IntValue.TryParseString(Text, out value);

            // The minimum is not enforced while typing because a number passes through smaller
            // values on the way: with a minimum of 20, typing 25 first shows 2.
            if (value < m_minimum)
                e.Cancel = true;
        }

        private bool IsValidIntegerString(string integerString)
        {
            // Allow temporary strings to be entered that are anticipating hex or bin entry.
            if (integerString.Equals("0x", StringComparison.InvariantCultureIgnoreCase) ||
                integerString.Equals("0b", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            // Prefixed text is parsed as it stands; trimming zeros here would turn "0x1F" into
            // "x1F".
            if (integerString.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase) ||
                integerString.StartsWith("0b", StringComparison.InvariantCultureIgnoreCase))
            {
                ; // Do nothing - this is a valid identifier
            }
            else
            {
                // Trim leading 0s so that a number can be typed immediately after typing one 0
                integerString = integerString.TrimStart('0');
            }

            IntValue value;

            // A null maximum means there is no upper bound.
            return IntValue.TryParseString(integerString, out value) &&
                   (m_maximum == null || value <= m_maximum);
        }
    }
}
