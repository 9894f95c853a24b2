/*
 * A catalog item of the Custom type that uses a manual supply info with an empty part-choice
 * collection. It routes its Designator, Index and Quantity parameters to a single item instance,
 * which it creates on first access.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Variants;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class CustomCatalogItem : ActiveBomCatalogItem
    {
        public CustomCatalogItem(IBomCatalog catalog)
            : base(catalog, BomItemType.Custom)
        {
        }

        protected override IBomSupplyInfo GetSupplyInfoInstance()
        {
            return new ManualSupplyInfo(this, new ActiveBomPartChoiceCollection());
        }

        protected override void InitializeParameterMappings()
        {
            base.InitializeParameterMappings();
            // The getter and setter are both resolved through ItemInstance each time, so reading
            // or writing any mapped parameter makes sure the first instance exists.
            Parameters.AddMapping("Designator", ParameterMapping<string>.Create(() => ItemInstance.PhysicalDesignator, value => ItemInstance.PhysicalDesignator = value));
            Parameters.AddMapping("Index", ParameterMapping<int>.Create(() => ItemInstance.Index, value => ItemInstance.Index = value));
            Parameters.AddMapping("Quantity", ParameterMapping<int>.Create(() => ItemInstance.Quantity, value => ItemInstance.Quantity = value));
        }

        private IActiveBomCatalogItemInstance ItemInstance
        {
            get
            {
                // The instance is created lazily through the catalog factory, so a Custom item
                // always has at least one instance once it is touched, and index 0 is the one
                // used.
                if (ItemInstances.Count == 0)
                {
                    ItemInstances.Add(Catalog.Factory.CreateItemInstance(this));
                }
                return ItemInstances[0];
            }
        }
    }
}
