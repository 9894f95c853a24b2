/*
 * Catalog item backed by vault supply info. When linked, it shows the vault revision id and vault
 * name as its design item id and source, and it registers with the vault part-choice and revision
 * updaters.
 */
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Catalog.Updaters;

namespace Melnotro.ActiveBOM.Catalog
{
    internal class ActiveBomVaultCatalogItem : ActiveBomCatalogItem
    {
        public ActiveBomVaultCatalogItem(IBomCatalog catalog, BomItemType itemType)
            : base(catalog, itemType)
        {
        }

        /// <summary>
        /// Falls back to the base id when the item is not linked or the revision id is blank or
        /// whitespace; ItemSource below follows the same rule with the vault name.
        /// </summary>
        public override string DesignItemId
        {
            get
            {
                if (!LinkedToVault || string.IsNullOrWhiteSpace(VaultSupplyInfo.RevisionHrid))
                    return base.DesignItemId;

                return VaultSupplyInfo.RevisionHrid;
            }
        }

        public override string ItemSource
        {
            get
            {
                if (!LinkedToVault || string.IsNullOrWhiteSpace(VaultSupplyInfo.VaultName))
                    return base.ItemSource;

                return VaultSupplyInfo.VaultName;
            }
        }

        /// <summary>
        /// Views the inherited SupplyInfo through AsVaultSupplyInfo; GetSupplyInfoInstance creates
        /// that supply info as a VaultSupplyInfo.
        /// </summary>
        protected IBomVaultSupplyInfo VaultSupplyInfo
        {
            get { return SupplyInfo.AsVaultSupplyInfo(); }
        }

        public override bool CanUpdate
        {
            get { return true; }
        }

        /// <summary>
        /// Supply info that is not linked to the vault is registered with neither updater.
        /// </summary>
        protected override void DoRegisterForUpdate(IBomSupplyInfoUpdaters updaters)
        {
            if (VaultSupplyInfo.LinkedToVault)
            {
                updaters.VaultPartChoiceUpdater.RegisterForUpdate(VaultSupplyInfo);
                updaters.VaultRevisionUpdater.RegisterForUpdate(VaultSupplyInfo);
            }
        }

        /// <summary>
        /// Each item's supply info gets its own new part-choice collection.
        /// </summary>
        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new VaultSupplyInfo(this, new ActiveBomPartChoiceCollection(), true, false);
        }
    }
}
