using System;
using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Arguments for the 'AuthModified' event of AuthenticationListViewControl.
    /// This is fired when the authorisation codes have been modified.
    /// </summary>
    internal class AuthModifiedEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set once in the constructor and never change, so handlers see the link
        /// and block as passed when the event was raised.
        /// </summary>
        private readonly XJLink m_link;
        private readonly AuthCodeBlock m_authCodes;


        /// <summary>
        /// Gets the XJLink that authorisation codes were modified for.
        /// </summary>
        /// <value>The XJLink.</value>
        public XJLink Link => m_link;

        /// <summary>
        /// Gets the (modified) authorisation codes.
        /// </summary>
        /// <value>The authorisation code block.</value>
        public AuthCodeBlock AuthCodes => m_authCodes;


        /// <summary>
        /// Initialises a new instance of the <see cref="AuthModifiedEventArgs"/> class.
        /// </summary>
        /// <param name="link">The XJLink.</param>
        /// <param name="authCodes">The (modified) authorisation codes.</param>
        public AuthModifiedEventArgs(XJLink link, AuthCodeBlock authCodes)
        {
            // No null check is made; a handler may receive null for either value if the caller
            // passed it.
            m_link = link;
            m_authCodes = authCodes;
        }
    }
}
