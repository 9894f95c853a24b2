/*
 * Supplies this catalog's concrete updaters for supplier links, manufacturer links, vault part
 * choices and vault revisions. Each one is built from the same catalog and, where accepted, its
 * UseDirectApi setting. It also turns on comparing items before an update.
 */
using Melnotro.BOM.Catalog.Updaters;

#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Catalog.Updaters
{
    internal class ActiveBomSupplyInfoUpdaters : SupplyInfoUpdaters
    {
        protected IActiveBomCatalog Catalog
        {
            // The constructor passes an IActiveBomCatalog to the base, so this cast matches the
            // catalog given at construction.
            get { return (IActiveBomCatalog) base.Catalog; }
        }

        protected override bool CompareItemsBeforeUpdate
        {
            get { return true; }
        }

        public ActiveBomSupplyInfoUpdaters(IActiveBomCatalog catalog) : base(catalog)
        {
        }

        protected override IBomSupplyInfoUpdater CreateSupplierLinkUpdater()
        {
            return new ActiveBomSupplierLinkUpdater(Catalog, Catalog.UseDirectApi);
        }

        protected override IBomSupplyInfoUpdater CreateManufacturerLinkUpdater()
        {
            return new ActiveBomManufacturerLinkUpdater(Catalog, Catalog.UseDirectApi);
        }

        protected override IBomSupplyInfoUpdater CreateVaultPartChoiceUpdater()
        {
            return new ActiveBomVaultPartChoiceUpdater(Catalog, Catalog.UseDirectApi);
        }

        protected override IBomSupplyInfoUpdater CreateVaultRevisionUpdater()
        {
            return new ActiveBomVaultRevisionUpdater(Catalog);
        }
    }
}
