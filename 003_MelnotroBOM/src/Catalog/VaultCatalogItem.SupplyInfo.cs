namespace Melnotro.BOM.Catalog
{
    internal partial class VaultCatalogItem
    {
        /// <summary>The supply info of a vault item is always vault supply info.</summary>
        private IBomVaultSupplyInfo VaultSupplyInfo => SupplyInfo.AsVaultSupplyInfo();
    }
}
