/*
 * Stands in for a supplier part, carrying only the supplier name and part number copied from a
 * descriptor.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Unknown
{
    public class UnknownSupplierPart : SupplierPart
    {
        public UnknownSupplierPart(SupplierPartDescriptor descriptor)
        {
            SupplierName = descriptor.SupplierName;
            SupplierPartNumber = descriptor.SupplierPartNumber;
        }
    }
}
