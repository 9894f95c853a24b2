/*
 * Event data that pairs a MessageType with a text string, both fixed at construction and exposed
 * through read-only properties.
 */
using System;

namespace MELMELIA.Hwif
{
    public class MessageEventArgs : EventArgs
    {
        private readonly MessageType m_type;
        private readonly string m_text;

        public MessageType Type { get { return m_type; } }
        public string Text { get { return m_text; } }

        public MessageEventArgs(MessageType type, string text)
        {
            m_type = type;
            m_text = text;
        }
    }
}
