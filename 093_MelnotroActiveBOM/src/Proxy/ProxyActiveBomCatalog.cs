/*
 * Wraps an active BOM catalog for proxy callers that address items by string id. FindItem and
 * DeleteItem convert that id to a long before looking the item up. AddCustomRow creates an item
 * through the catalog's factory with a fresh GUID as its unique id, and labels it "Custom row N".
 * It then adds the item to the catalog with one instance of quantity 1 and returns a new wrapper.
 * Every returned wrapper is new, but it refers to the catalog's own item.
 */
using System.Linq;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Proxy;

namespace Melnotro.ActiveBOM.Proxy
{
    internal sealed class ProxyActiveBomCatalog : IProxyActiveBomCatalog
    {
        private readonly IActiveBomCatalog catalog;

        public ProxyActiveBomCatalog(IActiveBomCatalog catalog)
        {
            this.catalog = catalog;
        }

        public IProxyActiveBomCatalogItem FindItem(string catalogId)
        {
            var itemId = ConvertFrom<string>.ToInt64(catalogId);
            var result = catalog.Items.Find(itemId);
            return result is null ? null : new ProxyActiveBomCatalogItem(result);
        }

        public bool DeleteItem(string catalogId)
        {
            var itemId = ConvertFrom<string>.ToInt64(catalogId);
            var result = catalog.Items.Find(itemId);
            // Returns false when the id is not found; otherwise it returns whatever Remove
            // reports.
            return result is not null && catalog.Items.Remove(result);
        }

        public IProxyActiveBomCatalogItem AddCustomRow()
        {
            var newItem = CreateCatalogItem(BomItemType.CustomRow);
            ApplyDefaultsTo(newItem, "Custom row", BomItemType.CustomRow);
            InsertItem(newItem);
            return new ProxyActiveBomCatalogItem(newItem);
        }

        private IActiveBomCatalogItem CreateCatalogItem(BomItemType itemType)
        {
            var result = catalog.Factory.CreateItem(catalog, itemType);
            result.UniqueId = System.Guid.NewGuid().ToString();
            return result;
        }

        private void ApplyDefaultsTo(IActiveBomCatalogItem target, string prefix, BomItemType itemType)
        {
            // Counts items of the same type before the new one is added, so with two existing
            // custom rows, ic is 2 and the label is "Custom row 3".
            var ic = ((System.Collections.Generic.IEnumerable<IActiveBomCatalogItem>)catalog.Items).Count(c => c.ItemType == itemType);
            var comment = $"{prefix} {ic + 1}";
            target.Comment = comment;
            // Comment and DesignItemId receive the same generated label.
            target.DesignItemId = comment;
        }

        private void InsertItem(
            IActiveBomCatalogItem catalogItem,
            bool createInstance = true,
            bool updateSupplierData = false
        )
        {
            // The item joins the catalog before its instance is created and attached.
            catalog.Items.Add(catalogItem);
            if (createInstance)
            {
                CreateItemInstance(catalogItem);
            }

            if (updateSupplierData)
            {
                catalogItem.UpdateSupplierData();
            }
        }

        private IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalogItem catalogItem, int quantity = 1)
        {
            var instance = catalog.Factory.CreateItemInstance(catalogItem);
            instance.Quantity = quantity;
            catalogItem.ItemInstances.Add(instance);
            return instance;
        }
    }
}
