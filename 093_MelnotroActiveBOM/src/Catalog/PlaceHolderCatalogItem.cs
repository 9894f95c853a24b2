/*
 * A catalog item of the Placeholder type whose supply info is a ManualSupplyInfo starting with an
 * empty part-choice collection.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Variants;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class PlaceHolderCatalogItem : ActiveBomCatalogItem
    {
        public PlaceHolderCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Placeholder)
        {
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new ManualSupplyInfo(this, new ActiveBomPartChoiceCollection());
        }
    }
}
