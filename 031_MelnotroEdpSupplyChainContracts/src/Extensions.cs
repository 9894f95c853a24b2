/*
 * Extension helpers over manufacturer parts, the part manager's provider list and plain strings.
 * The part helpers read content vault and datasheet data and return null or false when that data
 * is absent. The manager helpers pick providers by their ProviderInfo.SourceType.
 */
using System;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    public static class Extensions
    {
        #region ManufacturerPart Extensions

        /// <summary>
        /// True only for a MelnotroManufacturerPart with a non-empty content vault item GUID.
        /// </summary>
        public static bool ExistsInContentVault(this ManufacturerPart part)
        {
            return !string.IsNullOrEmpty(part.GetContentVaultItemGiud());
        }

        /// <summary>
        /// Any part that is not a MelnotroManufacturerPart, including a null part, yields null, so
        /// ExistsInContentVault is false for it.
        /// </summary>
        public static string GetContentVaultItemGiud(this ManufacturerPart part)
        {
            var cvPart = part as MelnotroManufacturerPart;
            return cvPart?.ContentVaultItemGuid;
        }

        /// <summary>
        /// Returns the first URL, or null when DatasheetUrls is null or empty.
        /// </summary>
        public static string GetDatasheetUrl(this ManufacturerPart part)
        {
            return part.DatasheetUrls?.FirstOrDefault();
        }

        /// <summary>
        /// A null DatasheetUrls list counts as no datasheet.
        /// </summary>
        public static bool HasDatasheet(this ManufacturerPart part)
        {
            return part.DatasheetUrls?.Any() ?? false;
        }

        #endregion

        #region IPartManager

        public static PartProviders.IPartProvider GetMelreRen(this IPartManager partManager)
        {
            // Null when no provider has the Melnotro source type; if several have it, the first in
            // PartProviders order wins.
            return partManager.PartProviders.FirstOrDefault(
                item => item.ProviderInfo.SourceType == PartProviders.PartProviderType.Melnotro);
        }

        /// <summary>
        /// The filter is lazy: it runs each time the result is enumerated, so it reflects the
        /// provider list at that moment, in its order.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<PartProviders.IPartProvider> GetPartCatalogPartProviders(
            this IPartManager partManager)
        {
            return
                partManager.PartProviders.Where(
                    item => item.ProviderInfo.SourceType == PartProviders.PartProviderType.PartCatalog);
        }

        #endregion

        #region String

        private const int MinPartNumberLength = 2;

        /// <summary>
        /// Only the length is checked, so "R1" passes while "R" and null fail; whitespace counts as
        /// characters.
        /// </summary>
        public static bool IsPartNumber(this string source)
        {
            return source != null && source.Length >= MinPartNumberLength;
        }

        #endregion
    }
}
