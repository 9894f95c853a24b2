/*
 * Typed fault exception that carries an AuthenticationFault, with a static Unauthorized (401)
 * status for code that maps faults to HTTP.
 */
using System;
using System.Net;

namespace PartCatalog.Contracts.Fault
{
    public class AuthenticationFaultException : BaseFaultException<AuthenticationFault>
    {
        public static HttpStatusCode ErrorHttpStatusCode
        {
            get { return HttpStatusCode.Unauthorized; }
        }

        public AuthenticationFaultException(string message)
            : base(new AuthenticationFault(message))
        {
        }

        /// <summary>
        /// Folds the operation into the message text: ("expired", "Login") gives "Login - expired",
        /// and the fault's Operation itself stays null.
        /// </summary>
        public AuthenticationFaultException(string message, string operation)
            : base(new AuthenticationFault(String.Format("{0} - {1}", operation, message)))
        {
        }

        public AuthenticationFaultException(AuthenticationFault fault)
            : base(fault)
        {
        }
    }
}
