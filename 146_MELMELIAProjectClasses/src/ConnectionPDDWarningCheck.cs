using System;
using MELMELIA.ProjectClasses.Connections;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A warning class to identify problems with PDD resolution while still allowing the application to function
    /// The checks are similar in behaviour to the ErrorChecks used for ConnectPDD resolution
    /// </summary>
    public class ConnectionPDDWarningCheck : WarningCheck
    {
        /// <summary>
        /// Delegate definition for warning handlers. The handlers should return true if a warning condition is met.
        /// </summary>
        public delegate bool ConnectionPDDWarningCheckHandler(ConnectorResolveContext context, ConnectPDD pdd);

        /// <summary>
        /// The handler returns true when the warning applies; a null handler means the warning is
        /// never raised.
        /// </summary>
        public ConnectionPDDWarningCheck(ConnectionPDDWarningCheckHandler checkHandler)
        {
            m_checkHandler = checkHandler;
        }

        public void SetCheckProperties(ConnectorResolveContext context, ConnectPDD pdd)
        {
            // We store the properties here and pass them into the handler when Check is called
            // This mechanism allows check functions to be changed from simple/void to more complex without impacting implementers
            // We assume that this function will always be called before Check
            m_pdd = pdd;
            // Both values stay stored after Check, so a later Check without new properties reuses
            // the previous context and PDD.
            m_context = context;
        }

        public override bool Check()
        {
            // Short-circuits so a null handler gives false rather than throwing.
            return m_checkHandler != null && m_checkHandler(m_context, m_pdd);
        }

        protected readonly ConnectionPDDWarningCheckHandler m_checkHandler;
        protected ConnectPDD m_pdd;
        protected ConnectorResolveContext m_context;
    }
}
