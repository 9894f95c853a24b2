/*
 * A catalog item of the Process type whose supply info is a ManualSupplyInfo starting with an
 * empty part-choice collection.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Variants;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class ProcessCatalogItem : ActiveBomCatalogItem
    {
        public ProcessCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Process)
        {
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new ManualSupplyInfo(this, new ActiveBomPartChoiceCollection());
        }
    }
}
