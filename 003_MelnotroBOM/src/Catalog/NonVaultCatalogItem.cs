/*
 * Library item that can always be updated. It registers with the supplier-link updater as well as,
 * when it has links, the manufacturer-link updater.
 */
using Melnotro.BOM.Catalog.Updaters;

namespace Melnotro.BOM.Catalog
{
	internal sealed class NonVaultCatalogItem : BomCatalogItem
	{
		public NonVaultCatalogItem(IBomCatalog catalog) : base(catalog)
		{
		}

		public override bool CanUpdate
		{
			get { return true; }
		}

		public override void RegisterForUpdate(IBomSupplyInfoUpdaters updaters)
		{
			base.RegisterForUpdate(updaters);
			// Added after the base call, so supplier links are registered even for items with no
			// manufacturer links.
			updaters.SupplierLinkUpdater.RegisterForUpdate(SupplyInfo);
		}

		protected override IBomSupplyInfo GetSupplyInfoInstance()
		{
			return new SchematicSupplyInfo(this);
		}
	}
}
