/*
 * Extension helpers for catalog items and part choices. They resolve a component's item type, test
 * rank and manufacturer data, and match part choices by manufacturer and normalised part number.
 * Manufacturer matching widens a single name into the set of alias names found on the collection's
 * choices, and GetManufacturerNames feeds that set to ForManufacturerMpn and
 * GroupByManufacturerMpn. Two choices match when their name sets overlap and their normalised part
 * numbers are equal, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;

namespace Melnotro.ActiveBOM.Catalog
{
    public static class Extensions
    {
        public static BomItemType GetItemType(this IBomRepositoryComponent component)
        {
            // Unknown is used as the fallback value. An Unknown type then resolves to Vault when
            // the component is linked to a vault, and to Standard otherwise.
            var itemType = component.ItemType.ToEnum(true, BomItemType.Unknown);
            if (itemType == BomItemType.Unknown)
            {
                itemType = component.LinkedToVault() ? BomItemType.Vault : BomItemType.Standard;
            }
            return itemType;
        }

        public static bool HasRank(this IActiveBomPartChoice partChoice)
        {
            // The range is inclusive, so only Rank1 through Rank3 count, and NoRank or any other
            // value does not.
            return partChoice.Rank >= (int)BomPartChoiceRank.Rank1 && partChoice.Rank <= (int)BomPartChoiceRank.Rank3;
        }

        public static bool HasManufacturerData(this IActiveBomSolution solution)
        {
            // Both fields must be non-blank; a manufacturer without a part number does not count.
            return !string.IsNullOrWhiteSpace(solution.Manufacturer) && !string.IsNullOrWhiteSpace(solution.ManufacturerPartNo);
        }

        /// <summary>
        /// Returns the first element that matches. If none matches it returns the last element, and
        /// it returns default only for an empty sequence. For example, [a,b,c] with no match gives
        /// c.
        /// </summary>
        public static T FirstOrAnyOrDefault<T>(this IEnumerable<T> partChoices, Func<T, bool> predicate)
        {
            T lastOne = default(T);
            foreach (var partChoice in partChoices)
            {
                if (predicate(partChoice)) return partChoice;
                lastOne = partChoice;
            }
            return lastOne;
        }

        public static IBomManufacturerLink FindManufacturerLink(this IBomCatalogItem catalogItem, IActiveBomSolution solution)
        {
            // Both the name and the part number are compared ordinally, ignoring case, against the
            // solution's values.
            return catalogItem.ManufacturerLinks.Find(ml => string.Equals(ml.ManufacturerName, solution.Manufacturer, StringComparison.OrdinalIgnoreCase) &&
                                                            string.Equals(ml.ManufacturerPartNumber, solution.ManufacturerPartNo, StringComparison.OrdinalIgnoreCase));
        }

        public static IEnumerable<IEnumerable<IActiveBomPartChoice>> GroupByManufacturerMpn(this IActiveBomPartChoiceCollection partChoices)
        {
            // Choices that lack manufacturer data are skipped. A key's hash uses only the part
            // number, so choices with the same part number and overlapping name sets fall into one
            // group.
            var partChoiceByManufacturerANdMpnKey = new Dictionary<ManufacturerMpnKey, List<IActiveBomPartChoice>>();
            foreach (var partChoice in partChoices)
            {
                if (partChoice.HasManufacturerData())
                {
                    var key = new ManufacturerMpnKey(partChoices.GetManufacturerNames(partChoice.Manufacturer), partChoice.ManufacturerPartNoNormalized);
                    if (!partChoiceByManufacturerANdMpnKey.TryGetValue(key, out List<IActiveBomPartChoice> list))
                    {
                        list = new List<IActiveBomPartChoice>();
                        partChoiceByManufacturerANdMpnKey[key] = list;
                    }
                    list.Add(partChoice);
                }
            }
            return partChoiceByManufacturerANdMpnKey.Values;
        }

        public static IEnumerable<IActiveBomPartChoice> ForManufacturerMpn(this IActiveBomPartChoiceCollection partChoices, string manufacturer, string manufacturerPartNo)
        {
            var manufacturerNames = partChoices.GetManufacturerNames(manufacturer);
            return partChoices.ForManufacturerMpn(manufacturerNames, manufacturerPartNo);
        }

        public static IEnumerable<IActiveBomPartChoice> ForManufacturerMpn(this IActiveBomPartChoiceCollection partChoices, ISet<string> manufacturerNames, string manufacturerPartNo)
        {
            // The input part number is normalised the same way as ManufacturerPartNoNormalized
            // before the comparison, which ignores case.
            var manufacturerPartNoNormalized = NormalizationUtils.NormalizePartNumber(manufacturerPartNo).Intern();
            return ((IEnumerable<IActiveBomPartChoice>)partChoices).Where(p => manufacturerNames.Overlaps(p.ManufacturerNames) && string.Equals(p.ManufacturerPartNoNormalized, manufacturerPartNoNormalized, StringComparison.OrdinalIgnoreCase));
        }

        public static ISet<string> GetManufacturerNames(this IActiveBomPartChoiceCollection partChoices, string manufacturer)
        {
            // The set compares ignoring case. For a blank manufacturer it stays empty, so
            // ForManufacturerMpn then matches nothing.
            var manufacturers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrWhiteSpace(manufacturer))
            {
                // The raw and normalised names are only search seeds and are not added themselves.
                // The result holds all names of every choice with manufacturer data that carries
                // either one, and it is empty if none does.
                var addManufacturers = new[] { manufacturer, NormalizationUtils.NormalizeCompanyName(manufacturer).Intern() };
                manufacturers.AddRange(((IEnumerable<IActiveBomPartChoice>)partChoices).Where(p => p.HasManufacturerData() && p.ManufacturerNames.Overlaps(addManufacturers)).SelectMany(p => p.ManufacturerNames));
            }
            return manufacturers;
        }

        internal static ActiveBomCatalogItem AsObject(this IActiveBomCatalogItem catalogItem)
        {
            // This is a direct cast, so a different IActiveBomCatalogItem implementation throws
            // InvalidCastException.
            return (ActiveBomCatalogItem)catalogItem;
        }
        internal static ActiveBomSolution AsObject(this IActiveBomSolution solution)
        {
            return (ActiveBomSolution)solution;
        }

        /// <summary>
        /// A dictionary key for grouping. Equality needs overlapping name sets and equal part
        /// numbers ignoring case, and the hash uses only the part number.
        /// </summary>
        private class ManufacturerMpnKey : IEquatable<ManufacturerMpnKey>
        {
            private string ManufacturerPartNoNormalized { get; }
            private ISet<string> ManufacturerNames { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public ManufacturerMpnKey(IEnumerable<string> manufacturerNames, string manufacturerPartNoNormalized)
            {
                ManufacturerNames.AddRange(manufacturerNames);
                ManufacturerPartNoNormalized = manufacturerPartNoNormalized;
            }
            public bool Equals(ManufacturerMpnKey other)
            {
                if (other == null) return false;
                return ManufacturerNames.Overlaps(other.ManufacturerNames) && string.Equals(ManufacturerPartNoNormalized, other.ManufacturerPartNoNormalized, StringComparison.OrdinalIgnoreCase);
            }
            public override bool Equals(object other)
            {
                return Equals((ManufacturerMpnKey)other);
            }
            public override int GetHashCode()
            {
                // The part number is upper-cased so that keys equal under the case-insensitive
                // comparison hash the same; a null part number hashes to 0.
                return ManufacturerPartNoNormalized?.ToUpperInvariant().GetHashCode() ?? 0;
            }
        }
    }
}
