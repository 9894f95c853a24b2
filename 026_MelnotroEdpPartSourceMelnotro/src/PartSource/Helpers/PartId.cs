/*
 * Captures the identifier, part number and manufacturer of a manufacturer part so the part can be
 * referred to without keeping the whole DTO.
 */
namespace Melnotro.Edp.PartSource.Melnotro.PartSource.Helpers
{
    using Dto = global::Melnotro.Edp.SupplyChain.Contracts.Dto;

    class PartId
    {
        public string Id { get; set; }
        public string Mpn { get; set; }
        public string ManufacturerName { get; set; }

        public static PartId FromPart(Dto.ManufacturerPart part)
        {
            return new PartId
            {
                Id = part.Id,
                ManufacturerName = part.Manufacturer,
                Mpn = part.PartNumber
            };
        }
    }
}
