using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Options;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Catalog
{
    /// <summary>
    /// Catalog interface that connects live models to the all aspects of the solution.
    /// </summary>
    public interface IBomCatalog
    {
        /// <summary>Component that constructs new live models within the scope of this catalog.</summary>
        IBomCatalogFactory Factory { get; }

        /// <summary>Component that holds live models of all known catalog items and allows quick lookups by supplier (or vault item) part numbers.</summary>
        IBomCatalogItemCollection Items { get; }

        /// <summary>Holds the mapping of the domain parameters, a.k.a. ComponentId (<see cref="ComponentId" />).</summary>
        IBomGroupParametersOption GroupParameters { get; }

        /// <summary>Holds the mapping of the domain parameters, a.k.a. LinkParameter (<see cref="LinkParameter" />).</summary>
        IManufacturerLinkParametersOption ManufacturerLinkParameters { get; }

        // Catalog service level interface

        /// <summary>Repository used for translating between the item model and component parameters, exposed by design solution manager.</summary>
        IBomRepository Repository { get; set; }

        /// <summary>Test if the provider should query supplier information via Melnotro Live.</summary>
        bool UseDirectApi { get; set; }

        /// <summary>Update all items in this catalog with supplier (or vault) information.</summary>
        /// <param name="updateSupplierData">Requery all part properties.</param>
        /// <remarks>Extensive update that affects all cached catalog items, avoid calling this, and only apply updates to items that have actually been affected since the last update.
        /// Instead use <see cref="UpdateSupplierData(System.Collections.Generic.IEnumerable{Melnotro.BOM.Catalog.IBomCatalogItem})" />.</remarks>
        void Update(bool updateSupplierData = true);

        /// <summary>Update all items in this catalog with supplier (or vault) information.</summary>
        /// <param name="fullUpdate">Requery all part properties.</param>
        /// <returns>Aggregated results of updating supplier info.</returns>
        /// <remarks>Extensive update that affects all cached catalog items, avoid calling this, and only apply updates to items that have actually been affected since the last update.
        /// Instead use <see cref="UpdateSupplierData(System.Collections.Generic.IEnumerable{Melnotro.BOM.Catalog.IBomCatalogItem})" />.</remarks>
        IAggregateResult UpdateSupplierData(bool fullUpdate = true);
        /// <summary>
        /// The async updates return IAggregateUpdateResult so callers can also see whether items
        /// changed.
        /// </summary>
        Task<IAggregateUpdateResult> UpdateSupplierDataAsync(bool fullUpdate = true);
        Task<IAggregateUpdateResult> UpdateSupplierDataAsync(CancellationToken cancellationToken, bool fullUpdate = true);


        /// <summary>Update supplier (or vault item information) on the given set of items.</summary>
        /// <param name="items">Item catalog models (<see cref="IBomCatalogItem" />) to query updates for.</param>
        /// <returns>Aggregated results of updating supplier info.</returns>
        IAggregateResult UpdateSupplierData(IEnumerable<IBomCatalogItem> items);
        /// <summary>
        /// Async update of a chosen set of items; the second overload adds cancellation.
        /// </summary>
        Task<IAggregateUpdateResult> UpdateSupplierDataAsync(IEnumerable<IBomCatalogItem> items);
        Task<IAggregateUpdateResult> UpdateSupplierDataAsync(IEnumerable<IBomCatalogItem> items, CancellationToken cancellationToken);

        /// <summary>Create a key string for uniquely identifying a catalog item corresponding to a component.</summary>
        /// <param name="component">Component to extract the properties required to create the unique key.</param>
        /// <returns>Unique string for the current lifetime. Must be compatible with item look up via <see cref="IBomCatalogItemCollection.FindByUniqueId"/>.</returns>
        string UniqueIdForComponent(IBomRepositoryComponent component);

        /// <summary>Create a key string for uniquely identifying a catalog item corresponding to a Vault component.</summary>
        /// <param name="itemGuid">Vault item guid</param>
        /// <param name="revisionGuid">Vault revision guid</param>
        /// <returns>Unique string for the current lifetime. Must be compatible with item look up via <see cref="IBomCatalogItemCollection.FindByUniqueId"/>.</returns>
        string UniqueIdForVaultComponent(string itemGuid, string revisionGuid);

        /// <summary>Create a key string for uniquely identifying a catalog item corresponding to a component from a separate library.</summary>
        /// <param name="libraryIdentifier">Component library identifier.</param>
        /// <param name="designItemId">Design item identifier.</param>
        /// <returns>Unique string for the current lifetime. Must be compatible with item look up via <see cref="IBomCatalogItemCollection.FindByUniqueId"/>.</returns>
        string UniqueIdForLibraryComponent(string libraryIdentifier, string designItemId);
    }
}
