/*
 * Adds one string, ContentVaultItemGuid, to ManufacturerPart.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    public class MelnotroManufacturerPart : ManufacturerPart
    {
        public string ContentVaultItemGuid { get; set; }
    }
}
