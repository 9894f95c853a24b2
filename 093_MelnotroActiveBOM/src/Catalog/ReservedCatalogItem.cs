/*
 * A catalog item of the Reserved type whose supply info is a ManualSupplyInfo starting with an
 * empty part-choice collection.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Variants;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class ReservedCatalogItem : ActiveBomCatalogItem
    {
        public ReservedCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Reserved)
        {
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new ManualSupplyInfo(this, new ActiveBomPartChoiceCollection());
        }
    }
}
