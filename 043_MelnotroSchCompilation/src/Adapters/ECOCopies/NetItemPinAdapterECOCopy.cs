/*
 * ECO copy of a pin that keeps the wrapped pin's data but returns a supplied mapped id from DM_Id.
 */
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Adapters.ECOCopies
{
    public class NetItemPinAdapterECOCopy : NetItemPinAdapter
    {
        private readonly string mappedId;

        public NetItemPinAdapterECOCopy(Layer3Id id, NetItemPinAdapter netItemPin, string mappedId) : base(id, netItemPin)
        {
            this.mappedId = mappedId;
        }

        public override string DM_Id() => mappedId;
    }
}
