/*
 * Reshapes part-search output into lists of manufacturer parts. MergeSupplierLinks collapses
 * repeated manufacturer parts into one copy each and unites their supplier links.
 * FlattenAllManufacturerPartsForSpnSearch turns a batch result keyed by supplier part number into
 * one flat list. When asked, it gathers the numbers that found nothing under a single ghost
 * UnknownManufacturerPart.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Unknown;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;

namespace Melnotro.Edp.SupplyChain.Contracts.Helpers
{
    public static class SupplierLinksHelper
    {
        /// <summary>
        /// Merges different segments of analog part chains result into a single list of parts, each with merged supplier links list
        /// </summary>
        /// <param name="manufacturerAndSupplierParts">Each manufacturer part is potentially a chain of combined manufacturer and supplier entities (including entities with no links or ghost part, which are not parts at all)</param>
        public static List<ManufacturerPart> MergeSupplierLinks(IReadOnlyCollection<ManufacturerPart> manufacturerAndSupplierParts)
        {
            var emptySupplierLinks = new List<SupplierPart>(0);
            // Parts are grouped by the Equals and GetHashCode of ManufacturerPart; each group's
            // links go into a HashSet, so a link seen twice is kept once.
            var map = new Dictionary<ManufacturerPart, ISet<SupplierPart>>();
            foreach (var manufacturerAndSupplierPart in manufacturerAndSupplierParts)
            {
                var supplierLinks = manufacturerAndSupplierPart.SupplierLinks ?? emptySupplierLinks;
                ISet<SupplierPart> linkSet;
                if (map.TryGetValue(manufacturerAndSupplierPart, out linkSet))
                {
                    linkSet.AddRange(supplierLinks);
                }
                else
                {
                    // The key is a new part built from the first occurrence with no links; only
                    // this copy gets SupplierLinks set below.
                    var manufacturerPart = new ManufacturerPart(manufacturerAndSupplierPart, Enumerable.Empty<SupplierPart>());
                    linkSet = new HashSet<SupplierPart>(supplierLinks);
                    map[manufacturerPart] = linkSet;
                }
            }

            // E.g. P with links A,B, then P with B,C, then Q with null links, gives P with A,B,C
            // and Q with an empty list.
            foreach (var record in map)
            {
                record.Key.SupplierLinks = record.Value.ToList();
            }

            return map.Keys.ToList();
        }

        public static List<ManufacturerPart> FlattenAllManufacturerPartsForSpnSearch(BatchPartsBySpnResult searchResult,
            bool addGhostManufacturerPart)
        {
            var result = new List<ManufacturerPart>();
            var ghostSpns = new List<SupplierPartDescriptor>();
            foreach (var lookupResult in searchResult.Results)
            {
                var searchedSpn = lookupResult.Key;
                var partsResult = lookupResult.Value;

                // E.g. with the flag set, S1 finding M1 while S2 and S3 find nothing gives [M1,
                // ghost with links S2,S3]; without the flag, S2 and S3 add nothing.
                if (addGhostManufacturerPart && partsResult.ManufacturerParts.Count == 0)
                {
                    ghostSpns.Add(searchedSpn);
                }
                else
                {
                    result.AddRange(partsResult.ManufacturerParts);
                }
            }

            // The ghost part is appended last and holds one UnknownSupplierPart per unmatched
            // number.
            if (addGhostManufacturerPart && ghostSpns.Any())
            {
                result.Add(CreateGhostManufacturerPart(ghostSpns.Select(spn => new UnknownSupplierPart(spn))));
            }

            return result;
        }

        private static ManufacturerPart CreateGhostManufacturerPart(IEnumerable<SupplierPart> supplierParts) =>
            new UnknownManufacturerPart
            {
                SupplierLinks = supplierParts.ToList()
            };
    }
}
