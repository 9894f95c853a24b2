/*
 * Typed fault exception for access-right failures, built from a message, a ready fault or the
 * default access-denied text; its static status is Unauthorized (401).
 */
using System.Net;

namespace PartCatalog.Contracts.Fault
{
    public class AuthorizationFaultException : BaseFaultException<AuthorizationFault>
    {
        public static HttpStatusCode ErrorHttpStatusCode
        {
            get { return HttpStatusCode.Unauthorized; }
        }

        public AuthorizationFaultException() : base(new AuthorizationFault(Constants.InvalidAccessRight))
        {
        }

        public AuthorizationFaultException(AuthorizationFault detail) : base(detail)
        {
        }

        public AuthorizationFaultException(string message) : base(new AuthorizationFault(message))
        {
        }
    }
}
