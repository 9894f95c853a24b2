/*
 * Fault detail for failed session checks; its message defaults to the invalid-session text.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Fault
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class AuthenticationFault : BaseFault
    {
        public AuthenticationFault(string message = Constants.InvalidSessionId)
        {
            Message = message;
        }

        /// <summary>
        /// A call that passes only a message binds to the first constructor and leaves Operation
        /// null; this one chains to it and then sets Operation.
        /// </summary>
        public AuthenticationFault(string message = Constants.InvalidSessionId,
            string operation = Constants.ValidateSessionOperation) : this(message)
        {
            Operation = operation;
        }
    }
}
