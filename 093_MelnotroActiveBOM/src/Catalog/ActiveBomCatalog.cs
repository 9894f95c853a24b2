using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM.Catalog.Updaters;
using Melnotro.ActiveBOM.Document;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Catalog.Updaters;
using Melnotro.BOM.Repository;

namespace Melnotro.ActiveBOM.Catalog
{
    /// <summary>
    /// The Active BOM catalog: the items of the design (kept in step with the repository) and the items that live
    /// only in the BOM document (custom rows, placeholders, manual vault items...).
    /// </summary>
    internal sealed class ActiveBomCatalog : BomCatalog, IActiveBomCatalog
    {
        private IActiveBomCatalogItemCollection items;

        private ActiveBomCatalog()
        {
        }

        public new static IActiveBomCatalogFactory Factory => factory.Value;

        private static readonly Lazy<IActiveBomCatalogFactory> factory = new Lazy<IActiveBomCatalogFactory>(() => new ActiveBomCatalogFactory());

        IActiveBomCatalogFactory IActiveBomCatalog.Factory => Factory;

        IBomCatalogFactory IBomCatalog.Factory => Factory;

        public new IActiveBomCatalogItemCollection Items => (IActiveBomCatalogItemCollection)base.Items;

        protected override IBomCatalogItemCollection GetBomCatalogItemCollection()
        {
            return items ?? (items = new ActiveBomCatalogItemCollection(this));
        }

        protected override IBomSupplyInfoUpdaters CreateSupplyInfoUpdaters()
        {
            return new ActiveBomSupplyInfoUpdaters(this);
        }

        /// <summary>
        /// Matches the design components with the items: each component finds its item (or a new automatic item is
        /// made for it). Items keep what the document says about them; design items no component refers to any more
        /// are marked as not used in the design (and are not saved).
        /// </summary>
        protected override void UpdateFromRepository()
        {
            var allItems = (IEnumerable<IActiveBomCatalogItem>)Items;
            foreach (var item in allItems.Where(IsDesignItem))
                item.IsUsedInDesign = false;

            foreach (var component in Repository.Components.AllVariants())
            {
                var item = Items.Find(component);
                if (item == null)
                {
                    item = (IActiveBomCatalogItem)Factory.CreateItem(this, component);
                    Items.Add(item);
                }
                else
                {
                    item.AsImportable<IBomRepositoryComponent>().ImportFrom(component);
                }
                item.IsUsedInDesign = true;
            }
        }

        internal static bool IsDesignItem(IActiveBomCatalogItem item)
        {
            return item.ItemType == BomItemType.Automatic || item.ItemType == BomItemType.Vault;
        }

        public void Assign(IActiveBomCatalog other)
        {
            Items.AsCopyable().Assign(other.Items);
            GroupParameters.AsCopyable().Assign(other.GroupParameters);
            ManufacturerLinkParameters.AsCopyable().Assign(other.ManufacturerLinkParameters);
            UseDirectApi = other.UseDirectApi;
        }

        public void CopyFrom(IActiveBomCatalog source) => Assign(source);

        public void CopyTo(IActiveBomCatalog destination) => destination.AsCopyable().Assign(this);

        public void ImportFrom(IParameterList parameters)
        {
            UseDirectApi = parameters.Get(nameof(UseDirectApi), false);
        }

        public void ExportTo(IParameterList parameters)
        {
            parameters.Set(nameof(UseDirectApi), UseDirectApi);
        }

        private sealed class ActiveBomCatalogFactory : BomCatalogFactory, IActiveBomCatalogFactory
        {
            public new IActiveBomCatalog CreateCatalog() => new ActiveBomCatalog();

            IBomCatalog IBomCatalogFactory.CreateCatalog() => CreateCatalog();

            public new IActiveBomCatalog CreateCatalog(IBomRepository repository)
            {
                var catalog = CreateCatalog();
                catalog.Repository = repository;
                return catalog;
            }

            IBomCatalog IBomCatalogFactory.CreateCatalog(IBomRepository repository) => CreateCatalog(repository);

            /// <summary>
            /// The catalog of the document, joined with the design: the document's items keep their part choices,
            /// ranks and user data, and the design's components are matched to them.
            /// </summary>
            public IActiveBomCatalog CreateCatalog(IBomRepository repository, IBomDocument document)
            {
                var catalog = document.Catalog;
                catalog.Repository = repository;
                return catalog;
            }

            public new IBomCatalogItem CreateItem(IBomCatalog catalog, bool linkedToVault)
            {
                return CreateItem((IActiveBomCatalog)catalog, linkedToVault ? BomItemType.Vault : BomItemType.Automatic);
            }

            public new IBomCatalogItem CreateItem(IBomCatalog catalog, bool linkedToVault, IBomRepositoryComponent component)
            {
                var item = CreateItem(catalog, linkedToVault);
                item.AsImportable<IBomRepositoryComponent>().ImportFrom(component);
                return item;
            }

            public new IBomCatalogItem CreateItem(IBomCatalog catalog, IBomRepositoryComponent component)
            {
                return CreateItem(catalog, component.GetItemType() == BomItemType.Vault || component.LinkedToVault(), component);
            }

            public new IBomCatalogItem CreateItem(IBomCatalog catalog, IBomCatalogItem other)
            {
                if (other is IActiveBomCatalogItem activeItem)
                    return CreateItem((IActiveBomCatalog)catalog, activeItem);
                var item = CreateItem(catalog, other.LinkedToVault);
                item.AsCopyable().Assign(other);
                return item;
            }

            public IActiveBomCatalogItem CreateItem(IActiveBomCatalog catalog, BomItemType itemType)
            {
                var item = NewItem(catalog, itemType, false);
                if (item == null)
                    throw new BomException($"Catalog item type not supported: {itemType}.");
                return item;
            }

            /// <summary>An item read from a document; null for an item type this catalog does not know.</summary>
            public IActiveBomCatalogItem CreateItem(IActiveBomCatalog catalog, IParameterList parameters)
            {
                var item = NewItem(catalog, parameters.Get("ItemType", BomItemType.Unknown), parameters.Contains("DBTableName"));
                item?.ImportFrom(parameters);
                return item;
            }

            public IActiveBomCatalogItem CreateItem(IActiveBomCatalog catalog, IActiveBomCatalogItem other)
            {
                var item = other.IsAlternateItem
                    ? new AlternativeCatalogItem(other.Parent ?? other)
                    : NewItem(catalog, other.ItemType, other.SupplyInfo is IBomDatabaseSupplyInfo);
                if (item == null)
                    return null;
                item.Initialize();
                ((IActiveBomCatalogItem)item).AsCopyable().Assign(other);
                return item;
            }

            /// <summary>A new, empty alternate of the item.</summary>
            public IActiveBomCatalogItem CreateAlternateItem(IActiveBomCatalogItem parentItem)
            {
                var item = new AlternativeCatalogItem(parentItem);
                item.Initialize();
                return item;
            }

            public IActiveBomCatalogItem CreateAlternateItem(IActiveBomCatalogItem parentItem, IParameterList parameters)
            {
                var item = new AlternativeCatalogItem(parentItem);
                item.Initialize();
                item.ImportFrom(parameters);
                return item;
            }

            public IActiveBomCatalogItem CreateAlternateItem(IActiveBomCatalogItem parentItem, IActiveBomCatalogItem other)
            {
                var item = new AlternativeCatalogItem(parentItem);
                item.Initialize();
                ((IActiveBomCatalogItem)item).AsCopyable().Assign(other);
                return item;
            }

            public IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalogItem catalogItem)
            {
                return new ActiveBomCatalogItemInstance(catalogItem);
            }

            public IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalogItem catalogItem, IActiveBomCatalogItemInstance other)
            {
                var instance = CreateItemInstance(catalogItem);
                instance.AsCopyable().Assign(other);
                return instance;
            }

            /// <summary>An instance read from a document, for the item it names; null when the catalog has no such item.</summary>
            public IActiveBomCatalogItemInstance CreateItemInstance(IActiveBomCatalog catalog, IParameterList parameters)
            {
                var catalogItem = catalog.Items.Find(parameters.Get("UniqueId", ""), parameters.Get("ItemType", BomItemType.Unknown));
                if (catalogItem == null)
                    return null;
                var instance = CreateItemInstance(catalogItem);
                instance.ImportFrom(parameters);
                return instance;
            }

            public new IBomPartChoice CreatePartChoice() => CreatePartChoice(BomPartChoiceType.ActiveBom);

            public IActiveBomPartChoice CreatePartChoice(BomPartChoiceType partChoiceType) => new ActiveBomPartChoice(partChoiceType);

            public IActiveBomPartChoice CreatePartChoice(IParameterList parameters)
            {
                var partChoice = new ActiveBomPartChoice();
                partChoice.ImportFrom(parameters);
                return partChoice;
            }

            public IActiveBomSolution CreateSolution(IActiveBomCatalogItem catalogItem, string manufacturer, string manufacturerPartNo)
            {
                return new ActiveBomSolution(catalogItem, manufacturer, manufacturerPartNo);
            }

            public IActiveBomSolution CreateSolution(IActiveBomCatalogItem catalogItem, IParameterList parameters)
            {
                var solution = new ActiveBomSolution(catalogItem);
                solution.ImportFrom(parameters);
                return solution;
            }

            public new IBomManufacturerLink CreateManufacturerLink(string manufacturerName, string manufacturerPartNumber, bool persistent)
            {
                return new ActiveBomManufacturerLink(manufacturerName, manufacturerPartNumber, persistent);
            }

            public new IBomManufacturerLink CreateManufacturerLink(IBomManufacturerLink other)
            {
                return CreateManufacturerLink(other.ManufacturerName, other.ManufacturerPartNumber, other.Persistent);
            }

            public IBomManufacturerLink CreateManufacturerLink(IParameterList parameters)
            {
                var link = new ActiveBomManufacturerLink();
                link.ImportFrom(parameters);
                return link;
            }

            private static ActiveBomCatalogItem NewItem(IActiveBomCatalog catalog, BomItemType itemType, bool databaseLinked)
            {
                ActiveBomCatalogItem item;
                switch (itemType)
                {
                    case BomItemType.Automatic:
                        item = databaseLinked ? new AutomaticDbLinkCatalogItem(catalog) : new AutomaticNonVaultCatalogItem(catalog);
                        break;
                    case BomItemType.Vault:
                        item = new AutomaticVaultCatalogItem(catalog);
                        break;
                    case BomItemType.ManualVault:
                        item = new ManualVaultCatalogItem(catalog);
                        break;
                    case BomItemType.Custom:
                    case BomItemType.CustomRow:
                    case BomItemType.CustomItem:
                    case BomItemType.Row:
                    case BomItemType.DoNotFit:
                        item = new CustomCatalogItem(catalog);
                        break;
                    case BomItemType.Reserved:
                        item = new ReservedCatalogItem(catalog);
                        break;
                    case BomItemType.Placeholder:
                        item = new PlaceHolderCatalogItem(catalog);
                        break;
                    case BomItemType.Process:
                        item = new ProcessCatalogItem(catalog);
                        break;
                    default:
                        return null;
                }
                item.Initialize();
                return item;
            }
        }
    }

    internal static class ActiveBomCatalogItemExtensions
    {
        /// <summary>
        /// Whether the item is kept in the document: items of the design only while they are used in it, all other
        /// items always.
        /// </summary>
        public static bool HasStock(this IActiveBomCatalogItem item)
        {
            return item.IsUsedInDesign || !ActiveBomCatalog.IsDesignItem(item);
        }
    }
}
