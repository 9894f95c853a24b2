/*
 * Request for the supplier offers of one manufacturer part.
 */
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;

namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts
{
    public class SupplierPartsRequest : SupplierRequestBase
    {
        public PartProviderInfo ProviderInfo { get; set; }

        public PartDescriptor PartDescriptor { get; set; }

        /// <summary>
        /// Takes the provider from the part itself and builds the descriptor from it. Prices and
        /// stocks come as default options through SupplierRequestBase.
        /// </summary>
        public static SupplierPartsRequest FromManufacturerPart(ManufacturerPart manufacturerPart)
        {
            return new SupplierPartsRequest
            {
                ProviderInfo = manufacturerPart.ProviderInfo,
                PartDescriptor = new PartDescriptor(manufacturerPart)
            };
        }
    }
}
