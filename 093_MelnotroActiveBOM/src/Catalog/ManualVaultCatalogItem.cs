/*
 * A vault catalog item of the ManualVault type that saves and loads the vault, item and revision
 * GUIDs of its VaultSupplyInfo along with the base parameters. Its supply info is created with an
 * empty part-choice collection.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Variants;

namespace Melnotro.ActiveBOM.Catalog
{
    internal class ManualVaultCatalogItem : ActiveBomVaultCatalogItem
    {
        public ManualVaultCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.ManualVault)
        {
        }

        public override void ImportFrom(IParameterList parameters)
        {
            base.ImportFrom(parameters);
            // The GUIDs are applied after base.ImportFrom, so they override whatever the base
            // import put on VaultSupplyInfo, and a missing key yields an empty string.
            VaultSupplyInfo.VaultGuid = parameters.Get("VaultGUID", "");
            VaultSupplyInfo.ItemGuid = parameters.Get("ItemGUID", "");
            VaultSupplyInfo.RevisionGuid = parameters.Get("RevisionGUID", "");
        }
        public override void ExportTo(IParameterList parameters)
        {
            base.ExportTo(parameters);
            parameters.Set("VaultGUID", VaultSupplyInfo.VaultGuid);
            parameters.Set("ItemGUID", VaultSupplyInfo.ItemGuid);
            parameters.Set("RevisionGUID", VaultSupplyInfo.RevisionGuid);
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new VaultSupplyInfo(this, new ActiveBomPartChoiceCollection(), true, true);
        }
    }
}
