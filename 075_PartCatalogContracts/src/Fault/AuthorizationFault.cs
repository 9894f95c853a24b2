/*
 * Fault detail for insufficient access rights; the message defaults to the access-denied text and
 * Operation is left null.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Fault
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class AuthorizationFault : BaseFault
    {
        public AuthorizationFault(string message = Constants.InvalidAccessRight)
        {
            Message = message;
        }
    }
}
