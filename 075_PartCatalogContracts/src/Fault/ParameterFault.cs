/*
 * Fault detail for invalid arguments; its ToString, and so its fault reason, reads "operation -
 * message".
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Fault
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class ParameterFault : BaseFault
    {
        public ParameterFault(string message, string operation = Constants.InvalidParameter)
        {
            Message = message;
            Operation = operation;
        }

        /// <summary>
        /// ("PageSize must be positive", "Checking parameters") returns "Checking parameters -
        /// PageSize must be positive".
        /// </summary>
        public static string FormatReason(string message, string operation)
        {
            return string.Format("{0} - {1}", operation, message);
        }

        public override string ToString()
        {
            return FormatReason(Message, Operation);
        }
    }
}
