/*
 * Exposes a catalog item's comment, description and line number as get/set pairs. Each pair reads
 * and writes straight through to the wrapped item, with no caching.
 */
using Melnotro.ActiveBOM.Catalog;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Proxy;

namespace Melnotro.ActiveBOM.Proxy
{
    internal sealed class ProxyActiveBomCatalogItem : IProxyActiveBomCatalogItem
    {
        private readonly IActiveBomCatalogItem catalogItem;

        public ProxyActiveBomCatalogItem(IActiveBomCatalogItem catalogItem)
        {
            this.catalogItem = catalogItem;
        }

        /// <summary>
        /// Each call wraps the item's current parameter collection in a new ProxyParameterList.
        /// </summary>
        public IProxyParameterList GetParameters()
        {
            return new ProxyParameterList(catalogItem.Parameters);
        }

        public string GetComment()
        {
            return catalogItem.Comment;
        }

        public void SetComment(string value)
        {
            catalogItem.Comment = value;
        }

        public string GetDescription()
        {
            return catalogItem.Description;
        }

        public void SetDescription(string value)
        {
            catalogItem.Description = value;
        }

        public string GetLineNumber()
        {
            return catalogItem.LineNumber;
        }

        public void SetLineNumber(string value)
        {
            catalogItem.LineNumber = value;
        }
    }
}
