using System;
using System.Text.RegularExpressions;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// A snapshot of one editor line and the caret's column within it, used to find the word or
    /// call at the caret.
    /// </summary>
    public class FileEditorCursorPosition
    {
        /// <summary>
        /// Index into LineContent; it may equal LineContent.Length when the caret is at the end of
        /// the line.
        /// </summary>
        private readonly int m_caretPosition;

        public string LineContent { get; }
        public int LineNumber { get; }

        public string CurrentWord
        {
            get
            {
                bool IsIdentifierChar(char ch)
                {
                    return char.IsLetterOrDigit(ch) || ch == '_';
                }

                if (LineContent.Length == 0)
                {
                    return "";
                }

                // If the character before the caret isn't a word character,
                // and nor is the character at the caret, then don't return a
                // word
                if (m_caretPosition > 0 && !IsIdentifierChar(LineContent[m_caretPosition - 1]))
                {
                    if (m_caretPosition >= LineContent.Length || !IsIdentifierChar(LineContent[m_caretPosition]))
                    {
                        return "";
                    }
                }

                // Leftward from the caret, add characters to the start until the first non-word
                // char. This shouldn't stop at underscores.
                int start = m_caretPosition;

                while (start > 0 && IsIdentifierChar(LineContent[start - 1]))
                {
                    start--;
                }

                // Rightward from the caret, add characters until the first non-word char. This
                // shouldn't stop at underscores either.
                int end = m_caretPosition;

                while (end < LineContent.Length && IsIdentifierChar(LineContent[end]))
                {
                    end++;
                }

                // Example: "foo_bar(x)" with the caret at 4 gives start 0 and end 7, which is
                // "foo_bar".
                return LineContent.Substring(start, end - start);
            }
        }

        public bool InString
        {
            get
            {
                var inString = false;

                // Scans up to and including the character at the caret, and toggles at each double
                // quote; escaped quotes are not treated specially.
                for (int x = 0; x < Math.Min(m_caretPosition + 1, LineContent.Length); x++)
                {
                    if (LineContent[x] == '"')
                    {
                        // Ignore a string terminator at the caret, but toggle the string
                        // mode at all other quotes
                        if (inString && x >= m_caretPosition)
                        {
                            continue;
                        }

                        inString = !inString;
                    }
                }

                return inString;
            }
        }

        public FileEditorCursorPosition(string wholeLine, int lineNumber, int caretPosition)
        {
            LineContent = wholeLine;
            LineNumber = lineNumber;
            m_caretPosition = caretPosition;
        }

        public bool TryParseCallStatement(out string functionName)
        {
            // Matches CALL(args) followed by exactly two more parenthesised groups and a
            // semicolon; the lazy groups stop at the first ')' they can.
            const string pattern = @"\bCALL\s*\((.*?)\)(\s*\(.*?\)){2}\s*;";

            for (var m = Regex.Match(LineContent, pattern); m.Success; m = m.NextMatch())
            {
                // Includes the position just after the match, so a caret right after ';' still
                // counts.
                bool caretWithin = m_caretPosition >= m.Index && m_caretPosition <= (m.Index + m.Length);

                if (caretWithin)
                {
                    // Takes the final double-quoted argument after a comma; if there is none, this
                    // returns true with a null name.
                    var innerMatch = Regex.Match(m.Groups[1].Value, @".*,\s*""(.*?)""\s*$");

                    functionName = innerMatch.Success
                        ? innerMatch.Groups[1].Value
                        : null;

                    return true;
                }
            }

            functionName = null;
            return false;
        }

        public override string ToString()
        {
            return $"#{LineNumber} \"{LineContent}\" pos={m_caretPosition} [{CurrentWord}]";
        }
    }
}
