using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Catalog
{
    /// <summary>
    /// One way to buy a part: manufacturer part, supplier part, stock, prices and lifecycle.
    /// </summary>
    public interface IBomPartChoice : ICopyable<IBomPartChoice>, IEquatable<IBomPartChoice>
    {
        string Manufacturer { get; set; }
        IEnumerable<string> ManufacturerAliases { get; set; }
        string ManufacturerPartNo { get; set; }
        string Supplier { get; set; }
        string SupplierPartNo { get; set; }
        string SupplierSource { get; set; }
        int SupplierPosition { get; set; }
        string Description { get; set; }
        string ProviderName { get; set; }
        string ProviderGuid { get; set; }
        int AvailableQuantity { get; set; }
        double BestUnitPrice { get; set; }
        string Currency { get; set; }
        BomLifecycleStatusId LifecycleStatusId { get; set; }
        string LifecycleStatus { get; set; }
        string SupplierUrl { get; set; }
        string ProductPhotoUrl { get; set; }
        DateTime? LastUpdatedAt { get; set; }
        string LastUpdated { get; set; }
        int? VaultRank { get; set; }
        string ManufacturerPackaging { get; set; }
        string SupplierPackaging { get; set; }
        IEnumerable<string> Datasheets { get; set; }
        IParameterList Parameters { get; }
        IList<IBomPriceBreak> PriceBreak { get; }
        void Update(IBomPartChoice partChoice);
        ISet<string> ManufacturerNames { get; }
        string ManufacturerNormalized { get; }
        string ManufacturerPartNoNormalized { get; }
        string SupplierPartNoNormalized { get; }
    }

    public interface IBomPartChoiceCollection : ICollection<IBomPartChoice>
    {
        void Sort();
        void Sort(IComparer<IBomPartChoice> comparer);
    }

    public static class PartChoiceCollectionExtensions
    {
        /// <summary>
        /// Replaces the part choices with <paramref name="updateItems"/>. With <paramref name="compareBeforeUpdate"/>
        /// nothing is replaced when the collection already holds equal part choices (in any order).
        /// Returns whether the collection changed.
        /// </summary>
        public static bool Update(this IBomPartChoiceCollection partChoices, IEnumerable<IBomPartChoice> updateItems, bool compareBeforeUpdate = false)
        {
            var newItems = updateItems.ToList();
            if (compareBeforeUpdate && partChoices.Count == newItems.Count && new HashSet<IBomPartChoice>(partChoices).SetEquals(newItems))
                return false;
            // Removed one by one, so collections that report their changes report the removals too.
            foreach (var item in partChoices.ToList())
                partChoices.Remove(item);
            foreach (var item in newItems)
                partChoices.Add(item);
            return true;
        }
    }

    public interface IBomPriceBreak
    {
        int Quantity { get; set; }
        double UnitPrice { get; set; }
        string Location { get; }
    }

    public interface IBomManufacturerLink
    {
        string ManufacturerName { get; }
        string ManufacturerPartNumber { get; }
        bool Persistent { get; }
    }

    public interface IBomSupplierLink
    {
        int Index { get; }
        string SupplierName { get; }
        string SupplierPartNumber { get; }
    }
}
