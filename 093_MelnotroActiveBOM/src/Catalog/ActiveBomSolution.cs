/*
 * Represents one manufacturer and part number pair within a catalog item. It lazily gathers the
 * item's matching part choices and caches them until the item's part choice collection raises
 * CollectionChanged. UpdateSolution rebuilds the cache and then overwrites the manufacturer and
 * part number with the values of the preferred part choice. The name getters and every property
 * derived from part choices run UpdateSolution first. The change event is subscribed on the first
 * GetPartChoices call and removed on Dispose. Equality and hashing are delegated to
 * ActiveBomSolutionEqualityComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Contracts;

#pragma warning disable 1591    // xml

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class ActiveBomSolution : Disposable, IActiveBomSolution, IExportableImportable<IParameterList>
    {
        public ActiveBomSolution(IActiveBomCatalogItem catalogItem)
        {
            CatalogItem = catalogItem;
            // Kept in a field so the same delegate instance can be removed in UnsubscribeEvents;
            // it only marks the cache stale, and the rebuild happens on the next read.
            partChoicesChanged = (sender, args) => needPartChoicesUpdate = true;
        }

        public ActiveBomSolution(IActiveBomCatalogItem catalogItem, string manufacturer, string manufacturerPartNo)
            : this(catalogItem)
        {
            Manufacturer = manufacturer;
            ManufacturerPartNo = manufacturerPartNo;

            // Resolves at once, so the names passed in may be replaced by those of the first
            // matching part choice with manufacturer data.
            UpdateSolution();
        }

        public string Manufacturer
        {
            get
            {
                // Reading can change the value, because UpdateSolution may reassign Manufacturer
                // from the matched part choice.
                UpdateSolution();
                return manufacturer;
            }

            set
            {
                manufacturer = value;
                // The normalized form, which the equality comparer relies on, is recomputed on
                // every assignment, including those made by UpdateSolution.
                ManufacturerNormalized = NormalizationUtils.NormalizeCompanyName(manufacturer).Intern();
            }
        }

        public string ManufacturerPartNo
        {
            get
            {
                UpdateSolution();
                return manufacturerPartNo;
            }

            set
            {
                manufacturerPartNo = value;
                ManufacturerPartNoNormalized = NormalizationUtils.NormalizePartNumber(manufacturerPartNo).Intern();
            }
        }

        public string Description
        {
            // Empty when no cached part choice has manufacturer data.
            get { return FirstPartChoiceWithManufacturerData?.Description ?? ""; }
        }

        public BomLifecycleStatusId LifecycleStatusId
        {
            // A null pick falls back to None, so the result is never null.
            get { return GetPartChoices().FirstOrAnyOrDefault(p => p.LifecycleStatusId != BomLifecycleStatusId.None)?.LifecycleStatusId ?? BomLifecycleStatusId.None; }
        }

        public string LifecycleStatus
        {
            get { return GetPartChoices().FirstOrAnyOrDefault(p => p.LifecycleStatusId != BomLifecycleStatusId.None)?.LifecycleStatus ?? ""; }
        }

        public string ProductPhotoUrl
        {
            get { return FirstPartChoiceWithManufacturerData?.ProductPhotoUrl ?? ""; }
        }

        public IEnumerable<string> Datasheets
        {
            get { return FirstPartChoiceWithManufacturerData?.Datasheets ?? Enumerable.Empty<string>(); }
        }

        public string ManufacturerPackaging
        {
            get { return FirstPartChoiceWithManufacturerData?.ManufacturerPackaging ?? ""; }
        }

        /// <summary>
        /// Stored as is and persisted through import and export; it is not derived from part
        /// choices.
        /// </summary>
        public uint Rank { get; set; }

        public int? VaultRank
        {
            get { return FirstPartChoiceWithManufacturerData?.VaultRank; }
        }

        public IEnumerable<IActiveBomPartChoice> PartChoices
        {
            // Only part choices with supplier data are exposed here, while the
            // manufacturer-derived properties filter on manufacturer data instead.
            get { return PartChoicesWithSuppliers; }
        }

        public IActiveBomPartChoice FirstPartChoiceWithManufacturerData
        {
            get
            {
                var list = GetPartChoices().Where(p => p.HasManufacturerData()).ToList();
                // Preference order is: not lost with at least one alias, then not lost, then any;
                // the result is null for an empty list. Example: [A lost with aliases, B not lost
                // without aliases] yields B.
                var first = list.FirstOrDefault(p => !p.Lost && p.ManufacturerAliases.Any())
                            ?? list.FirstOrDefault(p => !p.Lost)
                            ?? list.FirstOrDefault();

                return first;
            }
        }

        public ISet<string> ManufacturerNames
        {
            // Before the first UpdateSolution this returns a fresh empty case-insensitive set, and
            // this getter does not trigger an update.
            get { return manufacturerNames ?? new HashSet<string>(StringComparer.OrdinalIgnoreCase); }
        }

        public string ManufacturerNormalized { get; private set; }

        public string ManufacturerPartNoNormalized { get; private set; }

        public bool Equals(IActiveBomSolution other)
        {
            return EqualityComparer.Equals(this, other);
        }

        public void ImportFrom(IParameterList parameters)
        {
            // Missing keys default to empty names and rank 0.
            Manufacturer = parameters.Get("Manufacturer", "");
            ManufacturerPartNo = parameters.Get("ManufacturerPartNo", "");
            Rank = parameters.Get("Rank", 0U);
        }

        public void ExportTo(IParameterList parameters)
        {
            // The getters run UpdateSolution, so the exported names are the ones resolved against
            // the catalog item.
            parameters.Set("Manufacturer", Manufacturer);
            parameters.Set("ManufacturerPartNo", ManufacturerPartNo);
            parameters.Set("Rank", Rank);
        }

        public override bool Equals(object other)
        {
            // Objects that are not solutions become null, and the comparer returns false for them.
            return EqualityComparer.Equals(this, other as IActiveBomSolution);
        }

        public override int GetHashCode()
        {
            return EqualityComparer.GetHashCode(this);
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing is false, nothing is released.
            if (disposing && eventsSubscribed)
            {
                UnsubscribeEvents();
            }
        }

        private IActiveBomCatalogItem CatalogItem { get; }

        private IEnumerable<IActiveBomPartChoice> GetPartChoices()
        {
            // Subscription is deferred until part choices are first needed.
            if (!eventsSubscribed)
            {
                SubscribeEvents();
            }

            UpdateSolution();
            return partChoices;
        }

        private void UpdateSolution()
        {
            if (partChoices != null && !needPartChoicesUpdate)
            {
                return;
            }

            // The flag is cleared, and partChoices is assigned below, before
            // FirstPartChoiceWithManufacturerData runs; that property calls back into
            // UpdateSolution, which then returns early instead of recursing.
            needPartChoicesUpdate = false;
            // Reads the backing fields rather than the getters, because the getters would re-enter
            // UpdateSolution.
            manufacturerNames = CatalogItem.PartChoices.GetManufacturerNames(manufacturer);
            partChoices = CatalogItem.PartChoices.ForManufacturerMpn(manufacturerNames, manufacturerPartNo).ToList();

            var pc = FirstPartChoiceWithManufacturerData;
            if (pc != null)
            {
                // Assigns through the setters so the normalized forms follow the canonical names.
                Manufacturer = pc.Manufacturer;
                ManufacturerPartNo = pc.ManufacturerPartNo;
            }
        }

        private IEnumerable<IActiveBomPartChoice> PartChoicesWithSuppliers
        {
            // Deferred query, re-filtered on every enumeration.
            get { return GetPartChoices().Where(p => p.HasSupplierData()); }
        }

        private IEqualityComparer<IActiveBomSolution> EqualityComparer
        {
            get { return ActiveBomSolutionEqualityComparer.Default; }
        }

        private void SubscribeEvents()
        {
            CatalogItem.PartChoices.CollectionChanged += partChoicesChanged;
            eventsSubscribed = true;
        }

        private void UnsubscribeEvents()
        {
            CatalogItem.PartChoices.CollectionChanged -= partChoicesChanged;
            eventsSubscribed = false;
        }

        private readonly EventHandler partChoicesChanged;

        private List<IActiveBomPartChoice> partChoices;
        private ISet<string> manufacturerNames;
        /// <summary>
        /// Starts true so the first read builds the cache.
        /// </summary>
        private bool needPartChoicesUpdate = true;
        private bool eventsSubscribed;
        private string manufacturer;
        private string manufacturerPartNo;
    }


    /// <summary>
    /// Treats solutions as equal when their normalized part numbers match and their manufacturers
    /// match, either by normalized name or by shared alias names.
    /// </summary>
    internal sealed class ActiveBomSolutionEqualityComparer : IEqualityComparer<IActiveBomSolution>
    {
        public static IEqualityComparer<IActiveBomSolution> Default
        {
            get { return defaultComparer.Value; }
        }

        public bool Equals(IActiveBomSolution x, IActiveBomSolution y)
        {
            // Also covers both being null.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // A solution without manufacturer data equals nothing but itself.
            if (!x.HasManufacturerData() || !y.HasManufacturerData())
            {
                return false;
            }

            return IsSameManufacturer(x, y)
                    && IsSameManufacturerPartNo(x, y);
        }

        public int GetHashCode(IActiveBomSolution obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Hashes only the part number, upper-cased to agree with the case-insensitive
            // comparison, because manufacturers can match through alias overlap even when their
            // normalized names differ.
            return obj.ManufacturerPartNoNormalized.ToUpperInvariant()
                  .GetHashCode();
        }

        private bool IsSameManufacturer(IActiveBomSolution x, IActiveBomSolution y)
        {
            if (string.Equals(x.ManufacturerNormalized, y.ManufacturerNormalized, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Example: normalized names differ, but both sets contain the same alias, so the
            // manufacturers count as the same; Overlaps uses the comparer of x's set.
            return x.ManufacturerNames.Overlaps(y.ManufacturerNames);
        }

        private bool IsSameManufacturerPartNo(IActiveBomSolution x, IActiveBomSolution y)
        {
            return string.Equals(x.ManufacturerPartNoNormalized, y.ManufacturerPartNoNormalized, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A single shared instance, since the comparer holds no state.
        /// </summary>
        private static readonly Lazy<IEqualityComparer<IActiveBomSolution>> defaultComparer = new Lazy<IEqualityComparer<IActiveBomSolution>>(() => new ActiveBomSolutionEqualityComparer());
    }
}
