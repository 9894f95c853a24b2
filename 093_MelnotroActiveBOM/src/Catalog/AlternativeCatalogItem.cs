/*
 * Vault catalog item tied to a parent item and marked as an alternate; its full id nests its own
 * under the parent's, so parent "P" and own "A" give "P\A".
 */
using Melnotro.BOM.Catalog;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class AlternativeCatalogItem : ManualVaultCatalogItem
    {
        private readonly IBomCatalogItem parentItem;

        /// <summary>
        /// parentItem must be non-null, because its Catalog is read in the base call before the
        /// field is set.
        /// </summary>
        public AlternativeCatalogItem(IBomCatalogItem parentItem)
            : base(parentItem.Catalog)
        {
            this.parentItem = parentItem;
        }

        public override string UniqueIdFull
        {
            get { return parentItem.UniqueId + "\\" + base.UniqueIdFull; }
        }

        public override bool IsAlternateItem
        {
            get { return true; }
        }
    }
}
