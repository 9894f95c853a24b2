/*
 * Holds the per-placement data of a catalog item, namely the designator, index and quantity, and
 * reads its type and unique id through to the shared catalog item. It moves that data to and from
 * parameter lists and copies it between instances. ImportFrom reads only the three per-placement
 * values, because ItemType and UniqueId always come from the wrapped catalog item.
 */
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class ActiveBomCatalogItemInstance : IActiveBomCatalogItemInstance
    {
        /// <summary>
        /// The catalog item this instance belongs to; it is set once by the constructor and never
        /// replaced.
        /// </summary>
        private readonly IActiveBomCatalogItem catalogItem;

        public ActiveBomCatalogItemInstance(IActiveBomCatalogItem catalogItem)
        {
            this.catalogItem = catalogItem;
        }

        public IActiveBomCatalogItem CatalogItem => catalogItem;

        public BomItemType ItemType => catalogItem.ItemType;

        public string UniqueId => catalogItem.UniqueId;

        public string PhysicalDesignator { get; set; }

        public int Index { get; set; }

        public int Quantity { get; set; }

        public void ExportTo(IBomParameterDictionary parameters)
        {
            // Designator uses the natural string comparer, and Quantity is the only value tagged
            // as user-defined.
            parameters.SetParameter("Designator", PhysicalDesignator, BomParameterSource.None, BomParameterStrValueComparer.Natural);
            parameters.SetParameter("Quantity", Quantity, BomParameterSource.Bom_UserDefined);
            parameters.SetParameter("UniqueId", UniqueId, BomParameterSource.None);
        }

        public void ImportFrom(IParameterList parameters)
        {
            PhysicalDesignator = parameters.Get("Designator", "");
            Index = parameters.Get("Index", 0);
            Quantity = parameters.Get("Quantity", 0);
        }

        public void ExportTo(IParameterList parameters)
        {
            // ItemType and UniqueId are written here but ImportFrom ignores them, since both are
            // derived from catalogItem.
            parameters.Set("ItemType", ItemType);
            parameters.Set("UniqueId", UniqueId);
            parameters.Set("Designator", PhysicalDesignator);
            parameters.Set("Index", Index);
            parameters.Set("Quantity", Quantity);
        }

        public void Assign(IActiveBomCatalogItemInstance other)
        {
            // Only the per-placement fields are copied; the target keeps its own catalog item.
            PhysicalDesignator = other.PhysicalDesignator;
            Index = other.Index;
            Quantity = other.Quantity;
        }

        public void CopyFrom(IActiveBomCatalogItemInstance source)
        {
            Assign(source);
        }

        public void CopyTo(IActiveBomCatalogItemInstance destination)
        {
            // The copy runs through destination.AsCopyable().Assign, so the destination's own
            // Assign logic decides what is taken.
            destination.AsCopyable().Assign(this);
        }
    }
}
