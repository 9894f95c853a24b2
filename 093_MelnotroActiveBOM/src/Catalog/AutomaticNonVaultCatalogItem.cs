/*
 * Automatic catalog item with schematic supply info that holds its own part-choice collection; it
 * registers with the supplier-link updater.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Catalog.Updaters;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class AutomaticNonVaultCatalogItem : ActiveBomCatalogItem
    {
        public AutomaticNonVaultCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Automatic)
        {
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new SchematicSupplyInfo(this, new ActiveBomPartChoiceCollection());
        }

        public override bool CanUpdate
        {
            get { return true; }
        }

        protected override void DoRegisterForUpdate(IBomSupplyInfoUpdaters updaters)
        {
            updaters.SupplierLinkUpdater.RegisterForUpdate(SupplyInfo);
        }
    }
}
