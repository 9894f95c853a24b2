/*
 * Base fault detail with serialized Operation and Message. The two-argument constructor defaults
 * Operation to "OTHER", but every derived fault here sets its properties directly and so never
 * gets that default.
 */
using System.Runtime.Serialization;

namespace PartCatalog.Contracts.Fault
{
    [DataContract(Namespace = "http://PartCatalog2.melnotro.com/")]
    public class BaseFault
    {
        public BaseFault()
        {
        }

        public BaseFault(string message, string operation = "OTHER")
        {
            Message = message;
            Operation = operation;
        }

        [DataMember]
        public string Operation { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
