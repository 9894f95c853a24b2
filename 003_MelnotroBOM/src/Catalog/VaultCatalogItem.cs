/*
 * Catalog item whose identity switches to vault data once it is linked: DesignItemId becomes
 * VaultSupplyInfo.RevisionHrid and ItemSource becomes VaultSupplyInfo.VaultName, with the base
 * values used when it is unlinked or the vault value is blank. It always reports itself as
 * updatable. When its supply info is linked, it registers that supply info with the vault
 * part-choice and revision updaters after the base registrations. Its supply info instance is
 * always a VaultSupplyInfo.
 */
using Melnotro.BOM.Catalog.Updaters;

namespace Melnotro.BOM.Catalog
{
    internal partial class VaultCatalogItem : BomCatalogItem
    {
        public VaultCatalogItem(IBomCatalog catalog)
            : base(catalog)    
        {}

        public override string DesignItemId
        {
            get
            {
                if (!LinkedToVault || string.IsNullOrWhiteSpace(VaultSupplyInfo.RevisionHrid))
                {
                    return base.DesignItemId;                               
                }
                else
                {
                    return VaultSupplyInfo.RevisionHrid;
                }
            }
        }

        public override string ItemSource
        {
            get
            {
                if (!LinkedToVault || string.IsNullOrWhiteSpace(VaultSupplyInfo.VaultName))
                {
                    return base.ItemSource;                                          
                }

                return VaultSupplyInfo.VaultName;                                        
            }
        }

        public override bool CanUpdate
        {
            get { return true; }
        }
        
        public override void RegisterForUpdate(IBomSupplyInfoUpdaters updaters)
        {
            base.RegisterForUpdate(updaters);

            if (VaultSupplyInfo.LinkedToVault)
            {
                updaters.VaultPartChoiceUpdater.RegisterForUpdate(VaultSupplyInfo);
                updaters.VaultRevisionUpdater.RegisterForUpdate(VaultSupplyInfo);
            }

        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new VaultSupplyInfo(this);
        } 
    }
}
