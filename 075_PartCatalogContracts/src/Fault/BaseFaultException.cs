/*
 * Typed fault exception whose reason text is detail.ToString(), so detail must be non-null; faults
 * without a ToString override give their type name as the reason.
 */
using System.ServiceModel;

namespace PartCatalog.Contracts.Fault
{
    public class BaseFaultException<T> : FaultException<T> where T : BaseFault
    {
        public BaseFaultException(T detail) : base(detail, new FaultReason(detail.ToString()))
        {
        }
    }
}
