/*
 * Extension helpers for catalog items and supply info. IsManaged reads the item's vault-link flag,
 * and each Is/As pair tests or casts a supply info to one of three specific kinds.
 */
namespace Melnotro.BOM.Catalog
{
    public static class Extensions
    {
        public static bool IsManaged(this IBomCatalogItem catalogItem)
        {
            return catalogItem.LinkedToVault;
        }

        public static bool IsSchematicSupplyInfo(this IBomSupplyInfo supplyInfo)
        {
            return supplyInfo is IBomSchematicSupplyInfo;
        }

        /// <summary>
        /// The As methods use direct casts, which throw InvalidCastException for a supply info of
        /// another kind and pass a null through as null, so call the matching Is method first.
        /// </summary>
        public static IBomSchematicSupplyInfo AsSchematicSupplyInfo(this IBomSupplyInfo supplyInfo)
        {
            return (IBomSchematicSupplyInfo)supplyInfo;
        }

        public static bool IsVaultSupplyInfo(this IBomSupplyInfo supplyInfo)
        {
            return supplyInfo is IBomVaultSupplyInfo;
        }

        public static IBomVaultSupplyInfo AsVaultSupplyInfo(this IBomSupplyInfo supplyInfo)
        {
            return (IBomVaultSupplyInfo)supplyInfo;
        }

        public static bool IsDatabaseSupplyInfo(this IBomSupplyInfo supplyInfo)
        {
            return supplyInfo is IBomDatabaseSupplyInfo;
        }

        public static IBomDatabaseSupplyInfo AsDatabaseSupplyInfo(this IBomSupplyInfo supplyInfo)
        {
            return (IBomDatabaseSupplyInfo)supplyInfo;
        }
    }
}
