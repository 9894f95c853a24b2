/*
 * Looks up manufacturer parts in a configured vault by the text "manufacturer part-number" and
 * returns them as component references tied to that vault. Search and SearchAsync both go through
 * SearchInternal, which resolves the vault from Config by VaultId on every call. It runs a
 * single-page wildcard raw search on one dynamic-data field. It keeps only the newest revision of
 * each item, grouped by the ItemGUID entry in the hit's parameters, and converts each survivor to
 * a ComponentInfo carrying the vault's GUID.
 */
namespace Melnotro.Edp.SupplyChain.Afs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contracts.PartProviders;
    using System.Threading.Tasks;
    using Contracts.AfsInteraction;
    using Contracts.AfsInteraction.Dto;
    using Contracts.AfsInteraction.Dto.Batch;
    using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

    public class VaultPartChoiceSearchManager : IPartChoiceSearchManager, IHasVaultId
    {
        /// <summary>
        /// Field that the wildcard query matches the combined manufacturer and part number text
        /// against.
        /// </summary>
        private const string DynamicDataFieldName = "DynamicDataC623975962814A5FAAD7FA1CD85DA0DB";
        /// <summary>
        /// Key of the "name=value" parameter entry whose value groups search hits into revisions of
        /// one item.
        /// </summary>
        private const string ItemGuidParameterName = "ItemGUID";

        public VaultId VaultId { get; }

        /// <summary>
        /// Resolved per call, so configuration changes are picked up; may return null, which
        /// SearchInternal turns into an empty result.
        /// </summary>
        protected IVaultItem Vault()
        {
            return Config.Vaults.GetVault(VaultId);
        }

        public VaultPartChoiceSearchManager(VaultId vaultId)
        {
            this.VaultId = vaultId;
        }
        
        public PartChoiceSearchResult Search(PartChoiceSearchRequest request)
        {
            return SearchInternal(request);
        }

        public Task<PartChoiceSearchResult> SearchAsync(PartChoiceSearchRequest request)
        {
            // Runs the blocking search in a task from Task.Factory; exceptions from the search
            // fault the returned task instead of throwing here.
            return Task.Factory.StartNew(() => SearchInternal(request));
        }

        protected virtual PartChoiceSearchResult SearchInternal(PartChoiceSearchRequest request)
        {
            var vault = Vault();
            if (vault == null)
            {
                return PartChoiceSearchResult.CreateEmpty();
            }

            var vaultGuid = vault.VaultClient.Guid;

            // Example: Manufacturer "Acme" and PartNumber "X1" give "Acme X1"; a null Manufacturer
            // concatenates as empty, giving " X1".
            var searchString = request.Manufacturer + " " + request.PartNumber;
            // Only the first 10 hits by score are fetched, and revision filtering runs after
            // paging, so fewer than 10 components can come back.
            var rawSearchParams = new ALU_RawSearchParams
            {
                PageSize = 10,
                Offset = 0,
                Condition = new ALU_SearchConditionWildcardQuery
                {
                    Term = new ALU_SearchConditionTerm
                    {
                        Field = DynamicDataFieldName,
                        Value = searchString
                    }
                },
                SearchOrder = "<score>"
            };

            var searchResults = vault.VaultClient.ALU_RawSearchVault(rawSearchParams);

            return new PartChoiceSearchResult
            {
                Components = DeleteOldRevisions(searchResults.SearchItems).Select(item => Convert(item, vaultGuid)).ToList()
            };
        }

        /// <summary>
        /// Hits without an ItemGUID parameter are dropped; the rest are grouped by that value and
        /// each group is sorted newest CreatedAt first so First() takes the latest revision.
        /// Example: hits A(2020), A(2022), B give A(2022) and B.
        /// </summary>
        protected IEnumerable<ALU_SearchItemBase> DeleteOldRevisions(IEnumerable<ALU_SearchItemBase> source)
        {
            var items = source.Select(item => new { SearchItem = item, ItemGuid = GetParameterValue(item, ItemGuidParameterName) }).Where(t => !string.IsNullOrEmpty(t.ItemGuid))
                .GroupBy(t => t.ItemGuid, t => t.SearchItem).ToDictionary(g => g.Key, g => g.OrderByDescending(item => item.CreatedAt).ToList());

            return items.Select(pair => pair.Value.First());
        }

        private static string GetParameterValue(ALU_SearchItemBase searchItem, string parameterName)
        {
            if (searchItem.Parameters == null)
            {
                return null;
            }

            var prefix = parameterName + "=";
            foreach (var s in (List<string>)searchItem.Parameters)
            {
                // Match is case-insensitive and the first matching entry wins; "itemguid=abc"
                // against prefix "ItemGUID=" yields "abc".
                if (s.StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    return s.Substring(prefix.Length);
                }
            }

            return null;
        }

        private static ComponentInfo Convert(ALU_SearchItemBase searchItem, string vaultGuid)
        {
            // Each kept hit is treated as a manufacturer part identified by its own GUID plus the
            // vault GUID.
            return new ComponentInfo(ComponentInfo.ComponentType.ManufacturerPart, searchItem.GUID, vaultGuid);
        }
    }
}
