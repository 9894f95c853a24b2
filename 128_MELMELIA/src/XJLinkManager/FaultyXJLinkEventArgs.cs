/*
 * Event data for a link reported as faulty. It takes its fault message from the link when it is
 * constructed and keeps the link itself.
 */
using System;

using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Provides information about a faulty XJLink as an event arg
    /// </summary>
    public class FaultyXJLinkEventArgs : XJLinkEventArgs
    {
        private string m_message;
        private FaultyXJLink m_link;

        public FaultyXJLink Link
        {
            get
            {
                return m_link;
            }
        }

        public String FaultMessage
        {
            get
            {
                return m_message;
            }
        }
        
        internal FaultyXJLinkEventArgs(FaultyXJLink link) : base(link)
        {
            // The message is copied at construction, so FaultMessage keeps the text the link had
            // when the event was created.
            m_message = link.FaultMessage;
            m_link = link;
        }
    }
}
