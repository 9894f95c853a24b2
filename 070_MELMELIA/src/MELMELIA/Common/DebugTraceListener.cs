/*
 * Singleton trace listener that sends trace text to a selectable OutputSource, which is Log by
 * default. It puts an indent in front of the text when the base class reports that one is needed.
 * The indent string is cached and rebuilt only when IndentLevel changes, so repeated writes at the
 * same level reuse one string.
 */
using System.Diagnostics;

namespace MELMELIA.Common
{
    internal class DebugTraceListener : TraceListener
    {
        private int m_lastIndentLevel;
        private string m_lastIndent;
        public OutputSource Output;
        public static DebugTraceListener Instance = new DebugTraceListener();

        /// <summary>
        /// For example, IndentLevel 2 with IndentSize 4 builds an eight-space string. The cache
        /// starts at level 0 with an empty string, which already matches level 0.
        /// </summary>
        private string GetIndent()
        {
            if (m_lastIndentLevel != IndentLevel)
            {
                m_lastIndent = new string(' ', IndentLevel * IndentSize);
                m_lastIndentLevel = IndentLevel;
            }
            return m_lastIndent;
        }

        public override void Write(string text)
        {
            if (NeedIndent)
            {
                Output.Write("{0}{1}", GetIndent(), text);
            }
            else
            {
                Output.Write("{0}", text);
            }
        }

        public override void WriteLine(string text)
        {
            if (NeedIndent)
            {
                // The line ends with a literal CR LF rather than Environment.NewLine.
                Output.Write("{0}{1}\r\n", GetIndent(), text);
            }
            else
            {
                Output.Write("{0}\r\n", text);
            }
        }

        private DebugTraceListener()
        {
            m_lastIndentLevel = 0;
            m_lastIndent = string.Empty;
            Output = OutputSource.Log;
        }
    }
}
