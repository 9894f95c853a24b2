using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;

namespace Melnotro.Edp.SupplyChain.Contracts.Dto
{
    /// <summary>
    /// A manufacturer part found by a part provider, with its supplier offers (SupplierLinks).
    /// Two parts are equal when they come from the same provider and have the same id,
    /// manufacturer and part number, so repeated finds of one part can be merged.
    /// </summary>
    public class ManufacturerPart
    {
        public string Id { get; set; }

        public PartProviderInfo ProviderInfo { get; set; }

        public string Manufacturer { get; set; }

        public string PartNumber { get; set; }

        public string Description { get; set; }

        public CategoryInfo Category { get; set; }

        public bool? IsRoHSCompliant { get; set; }

        public string ImageUrl { get; set; }

        public string DetailsUrl { get; set; }

        public IList<string> DatasheetUrls { get; set; }

        public IList<Parameter> Parameters { get; set; }

        public ManufacturerLifecycleStatusId LifecycleStatusId { get; set; }

        public string LifecycleStatusName { get; set; }

        public IList<string> ManufacturerAliases { get; set; }

        public IList<string> Packaging { get; set; }

        public int? Rank { get; set; }

        /// <summary>
        /// Number of supplier parts the provider knows for this part; null when not reported.
        /// </summary>
        public int? SupplierPartsCount { get; set; }

        public IList<SupplierPart> SupplierLinks { get; set; }

        public ManufacturerPart()
        {
        }

        /// <summary>
        /// Copies the manufacturer data of source and gives the copy the supplier links passed in.
        /// </summary>
        public ManufacturerPart(ManufacturerPart source, IEnumerable<SupplierPart> supplierLinks)
        {
            Id = source.Id;
            ProviderInfo = source.ProviderInfo;
            Manufacturer = source.Manufacturer;
            PartNumber = source.PartNumber;
            Description = source.Description;
            Category = source.Category;
            IsRoHSCompliant = source.IsRoHSCompliant;
            ImageUrl = source.ImageUrl;
            DetailsUrl = source.DetailsUrl;
            DatasheetUrls = source.DatasheetUrls;
            Parameters = source.Parameters;
            LifecycleStatusId = source.LifecycleStatusId;
            LifecycleStatusName = source.LifecycleStatusName;
            ManufacturerAliases = source.ManufacturerAliases;
            Packaging = source.Packaging;
            Rank = source.Rank;
            SupplierPartsCount = source.SupplierPartsCount;
            SupplierLinks = supplierLinks?.ToList();
        }

        public override bool Equals(object obj)
        {
            var other = obj as ManufacturerPart;
            return other != null
                && Equals(ProviderInfo, other.ProviderInfo)
                && Id == other.Id
                && Manufacturer == other.Manufacturer
                && PartNumber == other.PartNumber;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hash = ProviderInfo?.GetHashCode() ?? 0;
                hash = hash * 397 ^ (Id?.GetHashCode() ?? 0);
                hash = hash * 397 ^ (Manufacturer?.GetHashCode() ?? 0);
                return hash * 397 ^ (PartNumber?.GetHashCode() ?? 0);
            }
        }
    }
}
