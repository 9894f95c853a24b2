/*
 * Fetches supply-chain data (manufacturer parts with supplier offers, price breaks and stock) for
 * one or many component GUIDs from the vault's part catalog client and maps the proxy types into
 * contract DTOs. Every public entry point goes through LoadComponentDynamicData, which yields null
 * when no vault is configured; callers turn that null into an empty result. Single requests
 * flatten every returned part into one PartsResult. Batch requests group the data by ComponentGuid
 * and build one PartsResult per GUID. The async variants wrap the synchronous load in a task and
 * share the same mapping helpers.
 */
namespace Melnotro.Edp.SupplyChain.Afs
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Contracts.AfsInteraction;
    using Contracts.AfsInteraction.Dto;
    using Contracts.AfsInteraction.Dto.Batch;
    using Contracts.Dto;
    using ComponentDynamicData = Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy.ComponentDynamicData;
    using PartCatalog2ServiceProxy = Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;

    public class VaultSupplyChainManager : IComponentSupplyChainManager, IHasVaultId
    {
        public VaultId VaultId { get; }

        /// <summary>
        /// Resolved per call; null means the vault is not configured.
        /// </summary>
        protected IVaultItem Vault()
        {
            return Config.Vaults.GetVault(VaultId);
        }

        /// <summary>
        /// Read at load time and passed into the catalog options with each request.
        /// </summary>
        protected string LiveSessionId => Config.Vaults.LiveSessionId;

        public VaultSupplyChainManager(VaultId vaultId)
        {
            VaultId = vaultId;
        }
        
        public PartsResult GetSupplyChain(ComponentIdRequest request)
        {
            // The single GUID is wrapped in an array so single and batch requests share one
            // loader.
            var componentDynamicDatas = LoadComponentDynamicData(new [] { request.ItemGuid }, request.Options, request.Metadata);
            if (componentDynamicDatas != null)
            {
                return SingleResult(componentDynamicDatas);
            }

            return PartsResult.CreateEmpty();
        }

        public async Task<PartsResult> GetSupplyChainAsync(ComponentIdRequest request)
        {
            // ConfigureAwait(false) lets the continuation run without the caller's synchronization
            // context.
            var componentDynamicDatas = await LoadComponentDynamicDataAsync(new [] { request.ItemGuid }, request.Options, request.Metadata).ConfigureAwait(false);
            if (componentDynamicDatas == null)
            {
                return PartsResult.CreateEmpty();
            }

            return SingleResult(componentDynamicDatas);
        }

        public BatchComponentSupplyChainResult GetSupplyChain(BatchComponentIdRequest request)
        {
            var componentDynamicDatas = LoadComponentDynamicData(request.ItemGuidsList, request.Options, request.Metadata);
            if (componentDynamicDatas != null)
            {
                return BatchResult(componentDynamicDatas);
            }

            return BatchComponentSupplyChainResult.CreateEmpty();
        }

        public async Task<BatchComponentSupplyChainResult> GetSupplyChainAsync(BatchComponentIdRequest request)
        {
            var componentDynamicDatas = await LoadComponentDynamicDataAsync(request.ItemGuidsList, request.Options, request.Metadata).ConfigureAwait(false);
            if (componentDynamicDatas == null)
            {
                return BatchComponentSupplyChainResult.CreateEmpty();
            }

            return BatchResult(componentDynamicDatas);
        }

        /// <summary>
        /// TotalFound is the number of converted parts, so it always equals the list length.
        /// </summary>
        private static PartsResult SingleResult(IEnumerable<ComponentDynamicData> data)
        {
            var manufacturerParts = Convert(data);
            return new PartsResult
            {
                ManufacturerParts = manufacturerParts,
                TotalFound = manufacturerParts.Count
            };
        }

        private static BatchComponentSupplyChainResult BatchResult(IEnumerable<ComponentDynamicData> data)
        {
            // Entries with a null or empty ComponentGuid are dropped, and requested GUIDs with no
            // data get no key. Example: entries A, A, B and "" give keys A (parts of both A
            // entries) and B.
            var groups = data.Where(item => !string.IsNullOrEmpty(item.ComponentGuid))
                .GroupBy(item => item.ComponentGuid);

            var batchResult = new BatchComponentSupplyChainResult()
            {
                Results = new Dictionary<string, PartsResult>()
            };

            foreach (var group in groups)
            {
                var guid = group.Key;
                var partResult = SingleResult(@group);
                // GroupBy keys are distinct, so the indexer never overwrites an earlier group.
                batchResult.Results[guid] = partResult;
            }

            return batchResult;
        }


        private static IList<ManufacturerPart> Convert(IEnumerable<ComponentDynamicData> source)
        {
            // Entries whose ManufacturerParts is null are skipped, and every part of the others is
            // mapped in source order.
            return source
                .Where(item => item.ManufacturerParts != null)
                .SelectMany(item => item.ManufacturerParts, (item, part) => CreateManufacturerPart(part))
                .ToList();
        }

        private static ManufacturerPart CreateManufacturerPart(PartCatalog2ServiceProxy.ManufacturerPart manufacturerPart)
        {
            // The list is created before the object and assigned by reference, so filling it later
            // also fills SupplierLinks.
            var supplierParts = new List<SupplierPart>();
            var result = new ManufacturerPart
            {
                Id = manufacturerPart.PartId,
                Manufacturer = manufacturerPart.ManufacturerName,
                PartNumber = manufacturerPart.Mpn,
                Description = manufacturerPart.Description,
                ImageUrl = manufacturerPart.ProductPhotoUrl,
                DatasheetUrls = manufacturerPart.SupportingDocuments,
                Parameters = Utils.GetParameters(manufacturerPart.Parameters),
                LifecycleStatusId = GetLifecycleStatusId(manufacturerPart.LifeCycleStatusId),
                ManufacturerAliases = manufacturerPart.ManufacturerAliases,
                Packaging = manufacturerPart.Packaging,
                Rank = manufacturerPart.Rank,
                SupplierLinks = supplierParts
            };

            // SupplierPartsCount is set only when the proxy supplies supplier parts; otherwise it
            // keeps its default and SupplierLinks stays an empty list.
            if (manufacturerPart.SupplierParts != null)
            {
                supplierParts.AddRange(manufacturerPart.SupplierParts.Select(GetSupplierPart));
                result.SupplierPartsCount = supplierParts.Count;
            }

            result.SupplierLinks = supplierParts;
            result.ProviderInfo = null;

            return result;
        }

        private static SupplierPart GetSupplierPart(PartCatalog2ServiceProxy.SupplierPart supplierPart)
        {
            return new SupplierPart
            {
                SupplierName = supplierPart.SupplierName,
                SupplierPartNumber = supplierPart.Sku,
                PriceBreaks = GetPriceBreaks(supplierPart),
                AvailableQuantity = supplierPart.AvailableQuantity,
                SupplierUrl = supplierPart.SupplierUrl,
                Currency = supplierPart.Currency,
                LastUpdatedAt = supplierPart.LastUpdatedAt,
                LastUpdated = supplierPart.LastUpdated,
                Packaging = supplierPart.Packaging,
                Stocks = GetStocks(supplierPart)
            };
        }

        private static ManufacturerLifecycleStatusId GetLifecycleStatusId(int? source)
        {
            // Null maps to the enum's zero value; any other integer is cast without checking that
            // it is a defined member, so 3 becomes (ManufacturerLifecycleStatusId)3.
            return !source.HasValue ? default(ManufacturerLifecycleStatusId) : (ManufacturerLifecycleStatusId)source.Value;
        }

        private static IList<PriceBreak> GetPriceBreaks(PartCatalog2ServiceProxy.SupplierPart supplierPart)
        {
            // A missing price list becomes an empty array, so consumers get an empty collection
            // instead of null.
            if (supplierPart.PriceItems == null)
            {
                return new PriceBreak[0];
            }

            return supplierPart.PriceItems.Select(item => new PriceBreak
            {
                Quantity = item.BreakQuantity,
                Price = item.Price,
                Currency = item.Currency,
                Location = item.Location
            }).ToList();
        }

        private static IList<Stock> GetStocks(PartCatalog2ServiceProxy.SupplierPart supplierPart)
        {
            // As with prices, missing stock items give an empty array rather than null.
            if (supplierPart.StockItems == null)
            {
                return new Stock[0];
            }

            return supplierPart.StockItems.Select(item => new Stock
            {
                Quantity = item.Quantity,
                Location = item.LocationName
            }).ToList();
        }

        private IEnumerable<ComponentDynamicData> LoadComponentDynamicData(IEnumerable<string> itemGuids, SupplyChainRequestOptions options, IDictionary<string, string> metadata)
        {
            // The null-conditional returns null when no vault is configured; a null returned by
            // the client passes through the same way.
            return Vault()?.PartCatalogClient.GetComponentDynamicData(itemGuids, PartCatalogOptions.ForComponentDynamicData(options, metadata, LiveSessionId));
        }

        private Task<IEnumerable<ComponentDynamicData>> LoadComponentDynamicDataAsync(IEnumerable<string> itemGuids, SupplyChainRequestOptions options, IDictionary<string, string> metadata)
        {
            // Runs the blocking catalog call in a task from Task.Factory; a failure faults the
            // returned task.
            return Task.Factory.StartNew(() => LoadComponentDynamicData(itemGuids, options, metadata));
        }
    }
}
