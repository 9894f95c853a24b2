using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.BOM.Catalog.Updaters;

namespace Melnotro.BOM.Catalog
{
    /// <summary>
    /// An item of the BOM catalog: one distinct part (library or vault component) with its supply information.
    /// </summary>
    public interface IBomCatalogItem
    {
        IBomCatalog Catalog { get; }
        long Id { get; }
        string UniqueId { get; set; }
        string UniqueIdOnly { get; }
        string UniqueIdFull { get; }
        string ItemSource { get; set; }
        string DesignItemId { get; set; }
        string Description { get; set; }
        string Comment { get; set; }
        string SelectedParametersHash { get; set; }
        IBomSupplyInfo SupplyInfo { get; }
        IBomPartChoiceCollection PartChoices { get; }
        bool LinkedToVault { get; }
        bool CanUpdate { get; }
        bool IsUpdated { get; }
        void RegisterForUpdate(IBomSupplyInfoUpdaters updaters);
        void UpdateSupplierData();
        Task UpdateSupplierDataAsync();
        Task UpdateSupplierDataAsync(CancellationToken cancellationToken);
        IAggregateResult UpdateResult { get; }
        List<IBomManufacturerLink> ManufacturerLinks { get; }
    }

    /// <summary>
    /// The collection of catalog items with lookups by id, unique id and repository component.
    /// </summary>
    public interface IBomCatalogItemCollection : ICollection<IBomCatalogItem>
    {
        IBomCatalogItem Find(long id);
        IBomCatalogItem Find(string uniqueId);
        IBomCatalogItem Find(string uniqueId, string selectedParametersHash);
        IBomCatalogItem Find(Repository.IBomRepositoryComponent component);
        IBomCatalogItem Find(IBomCatalogItem item);
        IBomCatalogItem Find(IBomCatalogItem item, IEqualityComparer<IBomCatalogItem> comparer);
        IEnumerable<IBomCatalogItem> FindAll(IBomCatalogItem item);
        IEnumerable<IBomCatalogItem> FindAll(IBomCatalogItem item, IEqualityComparer<IBomCatalogItem> comparer);
    }
}
