/*
 * Stands in for a missing manufacturer part, with empty manufacturer and part number, "Unknown
 * part" as description and Unknown lifecycle status.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Unknown
{
    public class UnknownManufacturerPart : ManufacturerPart
    {
        public UnknownManufacturerPart()
        {
            Manufacturer = string.Empty;
            PartNumber = string.Empty;
            Description = "Unknown part";
            LifecycleStatusId = ManufacturerLifecycleStatusId.Unknown;
        }
    }
}
