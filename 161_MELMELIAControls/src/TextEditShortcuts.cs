/*
 * Implements delete-previous-word and delete-next-word for ComboBox and TextBox controls. Each
 * public overload copies the control's text and selection into locals, runs a shared string
 * routine that edits them by ref, and writes the results back. Both routines first delete any
 * non-empty selection and stop there.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Standard shortcut keys and methods for text editing. Implement on a control by calling the relevant method
    /// when one of the keys are pressed.
    /// </summary>
    internal static class TextEditShortcuts
    {
        /// <summary>
        /// Text is written before the selection so the new caret position applies to the edited
        /// text.
        /// </summary>
        public static void DeletePreviousWord(ComboBox comboBox)
        {
            string text = comboBox.Text;
            int selectionStart = comboBox.SelectionStart;
            int selectionLength = comboBox.SelectionLength;
            DeletePreviousWord(ref text, ref selectionStart, ref selectionLength);

            comboBox.Text = text;
            comboBox.SelectionStart = selectionStart;
            comboBox.SelectionLength = selectionLength;
        }

        /// <summary>
        /// Same steps as the ComboBox overload, then scrolls so the caret stays in view.
        /// </summary>
        public static void DeletePreviousWord(TextBox textBox)
        {
            string text = textBox.Text;
            int selectionStart = textBox.SelectionStart;
            int selectionLength = textBox.SelectionLength;
            DeletePreviousWord(ref text, ref selectionStart, ref selectionLength);

            textBox.Text = text;
            textBox.SelectionStart = selectionStart;
            textBox.SelectionLength = selectionLength;
            textBox.ScrollToCaret();
        }

        public static void DeleteNextWord(ComboBox comboBox)
        {
            string text = comboBox.Text;
            int selectionStart = comboBox.SelectionStart;
            int selectionLength = comboBox.SelectionLength;
            DeleteNextWord(ref text, ref selectionStart, ref selectionLength);

            comboBox.Text = text;
            comboBox.SelectionStart = selectionStart;
            comboBox.SelectionLength = selectionLength;
        }

        public static void DeleteNextWord(TextBox textBox)
        {
            string text = textBox.Text;
            int selectionStart = textBox.SelectionStart;
            int selectionLength = textBox.SelectionLength;
            DeleteNextWord(ref text, ref selectionStart, ref selectionLength);

            textBox.Text = text;
            textBox.SelectionStart = selectionStart;
            textBox.SelectionLength = selectionLength;
            textBox.ScrollToCaret();
        }

        /// <summary>
        /// Scans backwards from the caret past any non-word characters, then through one run of
        /// letters or digits, and removes from there up to the caret. Example: "foo bar" with the
        /// caret at 7 removes "bar", leaving "foo " with the caret at 4.
        /// </summary>
        private static void DeletePreviousWord(ref string text, ref int selectionStart, ref int selectionLength)
        {
            if (DeleteSelection(ref text, ref selectionStart, ref selectionLength))
            {
                return;
            }

            if (selectionStart == 0)
            {
                return;
            }

            bool firstCharFound = false;
            int deleteStart = selectionStart - 1;

            while (deleteStart >= 0)
            {
                char curChar = text[deleteStart];

                // A line break stops the scan: after a word it is kept, but when the caret sits
                // right after it the whole run of \r and \n is deleted instead. Example:
                // "ab\r\ncd" with the caret at 4 removes "\r\n", leaving "ab".
                if (EscapeChar(curChar))
                {
                    if (firstCharFound)
                    {
                        ++deleteStart; // don't delete preceding \r \n chars
                        break;
                    }

                    // only break if the previous char is not a \r \n
                    while (deleteStart > 0 && EscapeChar(text[deleteStart - 1]))
                    {
                        --deleteStart; // skip escape chars to find last word
                    }

                    break;
                }

                // Non-word characters before the first letter or digit are passed over and deleted
                // too, so "foo bar  " with the caret at 9 removes "bar  ".
                if (!firstCharFound && char.IsLetterOrDigit(curChar))
                {
                    firstCharFound = true;
                }
                else if (firstCharFound && !char.IsLetterOrDigit(curChar))
                {
                    ++deleteStart;
                    break;
                }

                --deleteStart;
            }

            // Running off the start means everything before the caret is deleted.
            if (deleteStart == -1)
            {
                deleteStart = 0;
            }

            text = text.Remove(deleteStart, selectionStart - deleteStart);
            selectionStart = deleteStart;
            selectionLength = 0;
        }

        /// <summary>
        /// Removes a non-empty selection and leaves the caret where the selection began; returns
        /// false when nothing is selected.
        /// </summary>
        private static bool DeleteSelection(ref string text, ref int selectionStart, ref int selectionLength)
        {
            if (selectionLength > 0)
            {
                int caretPos = selectionStart;
                text = text.Remove(selectionStart, selectionLength);
                selectionLength = 0;
                selectionStart = caretPos;
                return true;
            }

            return false;
        }

        private static bool EscapeChar(char c)
        {
            return c == '\n' || c == '\r';
        }

        /// <summary>
        /// Deletes forward from the caret through a word and any following separators, stopping at
        /// the next word or line break. Example: "foo bar" with the caret at 0 removes "foo ",
        /// leaving "bar".
        /// </summary>
        private static void DeleteNextWord(ref string text, ref int selectionStart, ref int selectionLength)
        {
            if (DeleteSelection(ref text, ref selectionStart, ref selectionLength))
            {
                return;
            }

            if (selectionStart == text.Length)
            {
                return;
            }

            // escapeCharFound is set by a line break or by a non-word character after text; once
            // set, the next letter or digit ends the deletion.
            var escapeCharFound = false;
            var charFound = false;
            var deleteEnd = selectionStart;

            while (deleteEnd < text.Length)
            {
                char curChar = text[deleteEnd];

                // Line breaks directly at the caret are deleted, but a line break after other text
                // ends the deletion: in "ab\r\ncd", the caret at 0 removes only "ab", and the
                // caret at 2 removes "\r\n".
                if (EscapeChar(curChar))
                {
                    if (charFound)
                    {
                        break;
                    }

                    escapeCharFound = true;
                }
                else
                {
                    charFound = true;

                    if (!escapeCharFound && !char.IsLetterOrDigit(curChar))
                    {
                        escapeCharFound = true;
                    }
                    else if (escapeCharFound && char.IsLetterOrDigit(curChar))
                    {
                        break;
                    }
                }

                ++deleteEnd;
            }

            int selStart = selectionStart;
            text = text.Remove(selectionStart, deleteEnd - selectionStart);
            selectionStart = selStart;
            selectionLength = 0;
        }
    }
}
