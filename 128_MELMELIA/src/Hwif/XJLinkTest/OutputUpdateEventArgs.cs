/*
 * Carries one line of text from a running test to whoever subscribes to its output.
 */
using System;

namespace MELMELIA.Hwif.XJLinkTest
{
    public class OutputUpdateEventArgs : EventArgs
    {
        public string Text { get { return m_text; } }

        public OutputUpdateEventArgs(string text)
            : base()
        {
            this.m_text = text;
        }

        private string m_text;
    }
}
