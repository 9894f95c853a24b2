/*
 * Base for the vault updaters: UpdateItems hides the inherited list and returns it through
 * AsVaultSupplyInfo, so subclasses can group items by vault GUID.
 */
using System.Collections.Generic;

namespace Melnotro.BOM.Catalog.Updaters
{
    public abstract class VaultSupplyInfoUpdater : SupplyInfoUpdater
    {
        protected const int MaxItemsInBatch = 50;

        public VaultSupplyInfoUpdater(IBomCatalog catalog)
            : base(catalog)
        {
        }

        protected IEnumerable<IBomVaultSupplyInfo> UpdateItems
        {
            get { return base.UpdateItems.AsVaultSupplyInfo(); }
        }
    }
}
