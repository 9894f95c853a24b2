using System;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog
{
    /// <summary>Factory interface for creating catalog items.</summary>
    public interface IBomCatalogFactory
    {
        /// <summary>Create a new instance of Catalog interface.</summary>
        /// <returns>Catalog.</returns>
        IBomCatalog CreateCatalog();

        /// <summary>Create a new instance of Catalog interface linked to given repository.</summary>
        /// <param name="repository">Repository to link with.</param>
        /// <returns>Catalog.</returns>
        IBomCatalog CreateCatalog(IBomRepository repository);

        /// <summary>Create a new catalog item.</summary>
        /// <param name="catalog">Catalog to use as owner.</param>
        /// <param name="linkedToVault">Is the component linked to Vault?</param>
        /// <returns>Catalog item.</returns>
        IBomCatalogItem CreateItem(IBomCatalog catalog, bool linkedToVault);
        /// <summary>Create a new schematic object catalog item.</summary>
        /// <param name="catalog">Catalog to use as owner.</param>
        /// <param name="linkedToVault">Is the component linked to Vault?</param>
        /// <param name="component">Link with a repository object with this name.</param>
        /// <returns>Catalog item.</returns>
        IBomCatalogItem CreateItem(IBomCatalog catalog, bool linkedToVault, IBomRepositoryComponent component);

        /// <summary>Create a new schematic object catalog item.</summary>
        /// <param name="catalog">Catalog to use as owner.</param>
        /// <param name="component">Link with a repository object with this name.</param>
        /// <returns>Catalog item.</returns>
        IBomCatalogItem CreateItem(IBomCatalog catalog, IBomRepositoryComponent component);
        /// <summary>Create a new catalog item to match the contents of other item.</summary>
        /// <param name="catalog">Catalog to use as owner.</param>
        /// <param name="other">Item to copy name/value pairs from into the new item.</param>
        /// <returns>Catalog item.</returns>
        IBomCatalogItem CreateItem(IBomCatalog catalog, IBomCatalogItem other);

        /// <summary>Create a part choice.</summary>
        /// <returns>Part choice.</returns>
        IBomPartChoice CreatePartChoice();

        /// <summary>Create a price break.</summary>
        /// <returns>Price break.</returns>
        IBomPriceBreak CreatePriceBreak();
        /// <summary>Create a price break.</summary>
        /// <param name="quantity">Quantity for the price.</param>
        /// <param name="unitPrice">Price for the given quantity.</param>
        /// <param name="location">Source of the price.</param>
        /// <returns>Price break.</returns>
        IBomPriceBreak CreatePriceBreak(int quantity, double unitPrice, string location);

        /// <summary>Create a manufacturer link.</summary>
        /// <param name="manufacturerName">Name of the manufacturer.</param>
        /// <param name="manufacturerPartNumber">Part number.</param>
        /// <param name="persistent">Should the link be flagged as read only? Manufacturer links from supply info are readonly.</param>
        /// <returns>Manufacturer Link.</returns>
        IBomManufacturerLink CreateManufacturerLink(string manufacturerName, string manufacturerPartNumber, bool persistent);
        /// <summary>Create a manufacturer link that matches the content of other link.</summary>
        /// <param name="other">Name/value pairs to copy to the new link.</param>
        /// <returns>Manufacturer Link.</returns>
        IBomManufacturerLink CreateManufacturerLink(IBomManufacturerLink other);

        /// <summary>Create a supplier link.</summary>
        /// <param name="index">Index of the supplier.</param>
        /// <param name="supplierName">Name of the supplier.</param>
        /// <param name="supplierPartNumber">Part number.</param>
        /// <returns>Supplier link.</returns>
        IBomSupplierLink CreateSupplierLink(int index, string supplierName, string supplierPartNumber);
        /// <summary>Create a supplier link that matches the content of other link.</summary>
        /// <param name="other">Name/value pairs to copy to the new link.</param>
        /// <returns>Supplier Link.</returns>
        IBomSupplierLink CreateSupplierLink(IBomSupplierLink other);
    }
}
