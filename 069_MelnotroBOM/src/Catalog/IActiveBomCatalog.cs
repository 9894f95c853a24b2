using System;
using System.Collections.Generic;
using Melnotro.ActiveBOM.Document;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Catalog
{
    /// <summary>
    /// The Active BOM catalog: design items plus the items kept only in the BOM document.
    /// </summary>
    public interface IActiveBomCatalog : IBomCatalog, ICopyable<IActiveBomCatalog>, IExportableImportable<IParameterList>
    {
        new IActiveBomCatalogFactory Factory { get; }
        new IActiveBomCatalogItemCollection Items { get; }
    }

    public interface IActiveBomCatalogFactory : IBomCatalogFactory
    {
        new IActiveBomCatalog CreateCatalog();
        new IActiveBomCatalog CreateCatalog(IBomRepository repository);
        IActiveBomCatalog CreateCatalog(IBomRepository repository, IBomDocument document);
        IActiveBomCatalogItem CreateItem(IActiveBomCatalog catalog, BomItemType itemType);
        IActiveBomCatalogItem CreateItem(IActiveBomCatalog catalog, IParameterList parameters);
        IActiveBomCatalogItem CreateItem(IActiveBomCatalog catalog, IActiveBomCatalogItem other);
        IActiveBomCatalogItem CreateAlternateItem(IActiveBomCatalogItem parentItem);
        IActiveBomCatalogItem CreateAlternateItem(IActiveBomCatalogItem parentItem, IParameterList parameters);
        IActiveBomCatalogItem CreateAlternateItem(IActiveBomCatalogItem parentItem, IActiveBomCatalogItem other);
        IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalogItem catalogItem);
        IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalogItem catalogItem, IActiveBomCatalogItemInstance other);
        IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalog catalog, IParameterList parameters);
        IActiveBomPartChoice CreatePartChoice(BomPartChoiceType partChoiceType);
        IActiveBomPartChoice CreatePartChoice(IParameterList parameters);
        IActiveBomSolution CreateSolution(IActiveBomCatalogItem catalogItem, string manufacturer, string manufacturerPartNo);
        IActiveBomSolution CreateSolution(IActiveBomCatalogItem catalogItem, IParameterList parameters);
        IBomManufacturerLink CreateManufacturerLink(IParameterList parameters);
    }

    public interface IActiveBomCatalogItem : IBomCatalogItem, ICopyable<IActiveBomCatalogItem>, IExportableImportable<IParameterList>
    {
        new IActiveBomCatalog Catalog { get; }
        new IActiveBomPartChoiceCollection PartChoices { get; }
        BomItemType ItemType { get; }
        BomItemStatus Status { get; set; }
        double TargetPrice { get; set; }
        string Note { get; set; }
        string LineNumber { get; set; }
        string AlternativeGroupName { get; set; }
        IList<string> AlternativeUniqueIds { get; }
        IParameterList CustomParameters { get; }
        IParameterList Parameters { get; }
        IList<IActiveBomCatalogItemInstance> ItemInstances { get; }
        bool IsAlternateItem { get; }
        IActiveBomCatalogItem Parent { get; }
        IList<IActiveBomCatalogItem> AlternateItems { get; }
        IEnumerable<IActiveBomSolution> Solutions { get; }
        IReadOnlyDictionary<string, IEnumerable<string>> DifferentParamsPairs { get; }
        bool IsUsedInDesign { get; set; }
        void Initialize();
        void Reset();
    }

    public interface IActiveBomCatalogItemCollection : IBomCatalogItemCollection, ICollection<IActiveBomCatalogItem>, ICopyable<IActiveBomCatalogItemCollection>
    {
        new int Count { get; }
        new void Clear();
        new IEnumerator<IActiveBomCatalogItem> GetEnumerator();
        new IActiveBomCatalogItem Find(long id);
        new IActiveBomCatalogItem Find(string uniqueId);
        IActiveBomCatalogItem Find(string uniqueId, BomItemType itemType);
        new IActiveBomCatalogItem Find(string uniqueId, string selectedParametersHash);
        new IActiveBomCatalogItem Find(IBomRepositoryComponent component);
        IActiveBomCatalogItem Find(IActiveBomCatalogItem item);
        IActiveBomCatalogItem Find(IActiveBomCatalogItem item, IEqualityComparer<IActiveBomCatalogItem> comparer);
        IActiveBomCatalogItem Find(Func<IActiveBomCatalogItem, bool> predicate);
        IEnumerable<IActiveBomCatalogItem> FindAll(IActiveBomCatalogItem item);
        IEnumerable<IActiveBomCatalogItem> FindAll(IActiveBomCatalogItem item, IEqualityComparer<IActiveBomCatalogItem> comparer);
    }

    /// <summary>
    /// One placement of a catalog item that is not in the design (e.g. a custom row), with its designator and quantity.
    /// </summary>
    public interface IActiveBomCatalogItemInstance : ICopyable<IActiveBomCatalogItemInstance>, IExportableImportable<IParameterList>, IExportable<IBomParameterDictionary>
    {
        IActiveBomCatalogItem CatalogItem { get; }
        BomItemType ItemType { get; }
        string UniqueId { get; }
        string PhysicalDesignator { get; set; }
        int Index { get; set; }
        int Quantity { get; set; }
    }

    public interface IActiveBomPartChoice : IBomPartChoice, ICopyable<IActiveBomPartChoice>, IEquatable<IActiveBomPartChoice>, IExportableImportable<IParameterList>
    {
        BomPartChoiceType PartChoiceType { get; }
        int Rank { get; set; }
        bool Pinned { get; set; }
        uint Priority { get; set; }
        bool Lost { get; set; }
        void Update(IActiveBomPartChoice partChoice);
    }

    public interface IActiveBomPartChoiceCollection : IBomPartChoiceCollection, ICollection<IActiveBomPartChoice>
    {
        new int Count { get; }
        new void Clear();
        new IEnumerator<IActiveBomPartChoice> GetEnumerator();
        void Sort(IComparer<IActiveBomPartChoice> comparer);
        /// <summary>Tells the collection's listeners that its part choices changed.</summary>
        void OnCollectionChanged();
        event EventHandler CollectionChanged;
    }

    /// <summary>
    /// A way to fill a catalog item: one manufacturer part, with the part choices that supply it and a user rank.
    /// </summary>
    public interface IActiveBomSolution : IEquatable<IActiveBomSolution>
    {
        string Manufacturer { get; set; }
        string ManufacturerPartNo { get; set; }
        string Description { get; }
        BomLifecycleStatusId LifecycleStatusId { get; }
        string LifecycleStatus { get; }
        string ProductPhotoUrl { get; }
        IEnumerable<string> Datasheets { get; }
        string ManufacturerPackaging { get; }
        uint Rank { get; set; }
        int? VaultRank { get; }
        IEnumerable<IActiveBomPartChoice> PartChoices { get; }
        IActiveBomPartChoice FirstPartChoiceWithManufacturerData { get; }
        ISet<string> ManufacturerNames { get; }
        string ManufacturerNormalized { get; }
        string ManufacturerPartNoNormalized { get; }
    }
}
