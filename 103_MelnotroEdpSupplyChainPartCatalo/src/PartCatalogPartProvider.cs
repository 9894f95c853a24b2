/*
 * Answers part lookups, keyword searches, supplier-part queries and category requests for one
 * vault by building PartSearchRequest objects for the vault's PartCatalogClient. It then flattens
 * the per-source responses into ManufacturerPart DTOs. Synchronous and asynchronous entry points
 * share the same protected Internal methods. The asynchronous batch paths remove duplicate
 * descriptors, start one task per descriptor on a shared static scheduler built with
 * MaxParallelTasks, and zip the results back by position. Every outgoing request carries an option
 * set from GetPartCatalogSearchOptions. Sources that report failure become partial exceptions
 * instead of aborting the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Afs;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Categories;
using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Search;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts;
using Melnotro.Edp.SupplyChain.Contracts.Search;
using Melnotro.Edp.SupplyChain.Common;
using RT_ClientServerInterface;
using Melnotro.Sdk.DxpAppServer.PartCatalog2ServiceProxy;
using ManufacturerPart = Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart;
using SupplierPart = Melnotro.Edp.SupplyChain.Contracts.Dto.SupplierPart;

namespace Melnotro.Edp.SupplyChain.PartCatalogPartProvider
{
	/// <summary>
	/// Serves a single vault identified by VaultId. Because Vault calls Config.Vaults.GetVault on
	/// every access, a vault that cannot be resolved makes IsAvailable return false.
	/// </summary>
	public class PartCatalogPartProvider : IPartProvider, IPartSearch, ISupplierPartManager, IHasPartCategories, IHasVaultId, IPartProviderOptions
	{
		protected const string PartSourceName = "ODBC";
		/// <summary>
		/// Sent to the catalog as the option string "PartSourceType=2" on every request built by
		/// GetPartCatalogSearchOptions.
		/// </summary>
		protected const int OdbcPartSourceType = 2;
		protected const int DefaultPageSize = 10;
		/// <summary>
		/// Id of the only category this provider exposes. SearchInternal returns an empty result
		/// when a request names categories and none of them is this id.
		/// </summary>
		protected const int PartCatalogCategoryId = 5000000;
		protected const string PartCatalogCategoryName = "Custom Parts Provider";
		/// <summary>
		/// Built by BuildCategoriesTree on the first GetCategoriesInternal call and reused
		/// afterwards. The default Lazy mode lets only one thread run the builder.
		/// </summary>
		private readonly Lazy<CategoriesTree> categoriesTree;

		public PartCatalogPartProvider(VaultId vaultId)
		{
			VaultId = vaultId;
			categoriesTree = new Lazy<CategoriesTree>(BuildCategoriesTree);
			// Computed once from the vault guid. The supplier methods compare incoming
			// request.ProviderInfo against it with Equals.
			ProviderInfo = GetProviderInfo(vaultId.VaultGuid);
			Enabled = true;
		}

		public PartProviderInfo ProviderInfo { get; }
		public PartSourceType PartSourceType => PartSourceType.Odbc;
		public bool Enabled { get; set; }
		public VaultId VaultId { get; }
		protected IVaultItem Vault => Config.Vaults.GetVault(VaultId);

		#region Options page

		public static PartProviderInfo GetProviderInfo(string vaultGuid)
			=> new PartProviderInfo(PartSourceName, vaultGuid, PartProviderType.Internal);

		public bool IsAvailable() => Enabled && Vault != null;

		public void LoadPreferences()
		{
		}

		public void SavePreferences()
		{
		}

		public IOptionsPage GetOptionsPage() => new DXP.OptionsForm();

		#endregion Options page

		#region Get by all search fields

		public PartsResult Get(PartsRequest request)
		{
			// Runs on the calling thread. A null ProviderInfo passes a null guid and type, which
			// turns off the per-source filter in ParsePartCatalogSearchResponse.
			return GetInternal(request.Descriptor, request.ProviderInfo?.Guid, request.ProviderInfo?.SourceType,
				request.InStock, request.Options);
		}

		public Task<PartsResult> GetAsync(PartsRequest request)
		{
			// Started without a scheduler argument, so this single lookup does not go through the
			// limited TaskScheduler used by the batch path.
			return Task.Factory.StartNew(() => GetInternal(request.Descriptor, request.ProviderInfo?.Guid,
				request.ProviderInfo?.SourceType, request.InStock, request.Options));
		}

		public BatchPartsResult Get(BatchPartsRequest request)
			=> GetAsync(request, CancellationToken.None).Result;

		public async Task<BatchPartsResult> GetAsync(BatchPartsRequest request, CancellationToken cancellationToken)
		{
			// Duplicate descriptors are queried only once. This is also required because
			// ToDictionary below would throw on a repeated key.
			var descriptors = request.Descriptors.Distinct().ToList();

			// WhenAll returns results in input order, so results[i] belongs to descriptors[i].
			var results = await Task
				.WhenAll(descriptors.Select(item =>
					GetInternalAsync(item, request.ProviderInfo?.Guid, request.ProviderInfo?.SourceType,
						request.InStock, request.Options, cancellationToken)))
				.ConfigureAwait(false);

			// Pairs results by index. For example, the input [A, B, A] becomes descriptors [A, B],
			// and then the dictionary {A: results[0], B: results[1]}.
			var resultsDictionary = Enumerable.Range(0, descriptors.Count)
				.ToDictionary(i => descriptors[i], i => results[i]);

			return new BatchPartsResult {Results = resultsDictionary};
		}

		public IReadOnlyList<ManufacturerInfo> GetAllManufactures() => throw new NotSupportedException();

		protected virtual Task<PartsResult> GetInternalAsync(PartDescriptor descriptor, string partSourceGuid,
			PartProviderType? partProviderType, bool inStock, IEnumerable<string> requestOptions,
			CancellationToken cancellationToken)
		{
			// Queued on the shared TaskScheduler created with MaxParallelTasks. The token only
			// prevents a task from starting, because GetInternal itself never checks it.
			return Task.Factory.StartNew(() => GetInternal(descriptor, partSourceGuid,
					partProviderType, inStock, requestOptions),
				cancellationToken,
				TaskCreationOptions.None,
				TaskScheduler);
		}

		/// <summary>
		/// Works out the manufacturer and part number to search for, runs the
		/// manufacturer-part-number search, and optionally narrows the result to the requested part
		/// id.
		/// </summary>
		protected virtual PartsResult GetInternal(PartDescriptor descriptor, string partSourceGuid, PartProviderType? partProviderType,
			bool inStock, IEnumerable<string> requestOptions)
		{
			var manufacturer = descriptor.Manufacturer;
			var partNumber = descriptor.PartNumber;
			var partId = descriptor.Id;

			if (string.IsNullOrEmpty(manufacturer) || string.IsNullOrEmpty(partNumber))
			{
				// Without both a part id and a source guid there is no way to identify the part,
				// so an empty result is returned without calling the catalog.
				if (string.IsNullOrEmpty(partId) || string.IsNullOrEmpty(partSourceGuid))
					return PartsResult.CreateEmpty();

				// Only the first choice is used. The null-conditional call also handles a null
				// list.
				var chosenPart = Vault.PartCatalogClient
					.GetPartChoicesInfo(new PartIdentifier {PartId = partId, PartSourceGuid = partSourceGuid})
					?.FirstOrDefault();

				if (chosenPart == null)
					return PartsResult.CreateEmpty();

				manufacturer = chosenPart.ManufacturerName;
				partNumber = chosenPart.Mpn;
			}

			var options = GetPartCatalogSearchOptions(requestOptions);
			// The part number is sent as the search value and the manufacturer as an option. For
			// example, manufacturer "X" gives the option "ManufacturerName=X".
			options.Add("ManufacturerName=" + manufacturer);

			// Only the first page of DefaultPageSize (10) parts is requested.
			var searchRequest = new PartSearchRequest
			{
				Offset = 0,
				PageSize = DefaultPageSize,
				SearchValue = partNumber,
				FilterPartItem = GetFilterPartItem(inStock),
				Options = options.ToArray()
			};

			// Passing the guid and provider type lets the parser drop responses from other part
			// sources.
			ParsePartCatalogSearchResponse(Vault.PartCatalogClient.SearchPartByManufacturerPartNumber(searchRequest),
				partSourceGuid, partProviderType,
				out var totalFound, out var manufacturerParts, out var partialExceptions);

			// It is possible that PartCatalog returns several parts for specified manufacturer part number.
			// We'll filter them to find only one with a requested id.
			if (!string.IsNullOrWhiteSpace(partId))
			{
				// TotalFound keeps the unfiltered count from the catalog, so it can be larger than
				// the number of parts returned after this filter.
				manufacturerParts = manufacturerParts.Where(p => p.Id == partId).ToList();
			}

			return new PartsResult {TotalFound = totalFound, ManufacturerParts = manufacturerParts, PartialExceptions = partialExceptions};
		}

		#endregion Get by all search fields

		#region Search

		public SearchResult Search(SearchRequest request)
			=> SearchInternal(request, CancellationToken.None);

		public Task<SearchResult> SearchAsync(SearchRequest request)
		{
			return Task.Factory.StartNew(() => SearchInternal(request, CancellationToken.None));
		}

		public Task<SearchResult> SearchAsync(SearchRequest request, CancellationToken cancellationToken)
		{
			// The same token cancels a task that has not started yet and is checked once inside
			// SearchInternal.
			return Task.Factory.StartNew(() => SearchInternal(request, cancellationToken), cancellationToken);
		}

		protected virtual SearchResult SearchInternal(SearchRequest request, CancellationToken cancellationToken)
		{
			// A null or empty Categories list means no category restriction.
			if (request.Categories != null && request.Categories.Any() &&
			    !request.Categories.Contains(PartCatalogCategoryId))
				return SearchResult.CreateEmpty();

			// A zero page size returns at once without calling the catalog.
			if (request.Size == 0)
				return SearchResult.CreateEmpty();

			var options = GetPartCatalogSearchOptions(request);

			var partRequest = new PartSearchRequest
			{
				Offset = request.Offset,
				PageSize = request.Size,
				SearchValue = request.SearchData,
				FilterPartItem = GetFilterPartItem(request.Filters),
				Options = options.ToArray()
			};

			// Cancellation is checked only here, before the remote call. It is not observed while
			// the call is in progress.
			cancellationToken.ThrowIfCancellationRequested();

			// No source guid is passed, so parts from every part source in the response are kept.
			ParsePartCatalogSearchResponse(Vault.PartCatalogClient.SearchPartByKeyword(partRequest),
				out var totalFound, out var manufacturerParts, out var partialExceptions);

			return new SearchResult
			{
				TotalFound = totalFound,
				ManufacturerParts = manufacturerParts,
				PartialExceptions = partialExceptions
			};
		}

		#endregion Search

		#region Suppliers

		public IList<Supplier> GetAllSuppliers() => null;

		public IList<Supplier> GetSelectedSuppliers() => null;

		public SupplierPartsResult GetSupplierParts(SupplierPartsRequest request) => GetSupplierPartsInternal(request);

		public Task<SupplierPartsResult> GetSupplierPartsAsync(SupplierPartsRequest request)
			=> Task.Factory.StartNew(() => GetSupplierPartsInternal(request));

		public BatchSupplierPartsResult GetSupplierParts(BatchSupplierPartsRequest request)
			=> BatchGetSupplierPartsInternal(request, CancellationToken.None);

		public Task<BatchSupplierPartsResult> GetSupplierPartsAsync(BatchSupplierPartsRequest request,
			CancellationToken cancellationToken)
			=> Task.Factory.StartNew(() => BatchGetSupplierPartsInternal(request, cancellationToken), cancellationToken);

		protected virtual BatchSupplierPartsResult BatchGetSupplierPartsInternal(BatchSupplierPartsRequest request, CancellationToken cancellationToken)
		{
			// Requests aimed at another provider get an empty result, not an exception.
			if (!ProviderInfo.Equals(request.ProviderInfo))
				return BatchSupplierPartsResult.Empty;

			cancellationToken.ThrowIfCancellationRequested();

			var result = new BatchSupplierPartsResult {SupplierParts = new Dictionary<PartDescriptor, IList<SupplierPart>>()};

			// One request object is reused for all descriptors and updated each time through the
			// loop. This relies on each GetSupplierPartsInternal call finishing before the next
			// update.
			var getByMpnRequest = new SupplierPartsRequest
			{
				ProviderInfo = request.ProviderInfo,
				Options = request.Options,
				InStock = request.InStock
			};

			foreach (var descriptor in request.PartsDescriptors)
			{
				cancellationToken.ThrowIfCancellationRequested();

				// Set to this provider's own info. It already equals request.ProviderInfo after
				// the check above, so the inner Equals check passes.
				getByMpnRequest.ProviderInfo = ProviderInfo;
				getByMpnRequest.PartDescriptor = descriptor;

				var partResult = GetSupplierPartsInternal(getByMpnRequest);

				// Descriptors are not deduplicated here. A repeated descriptor is queried again
				// and the last result overwrites the earlier one.
				result.SupplierParts[descriptor] = partResult.SupplierParts;
			}

			return result;
		}

		protected virtual SupplierPartsResult GetSupplierPartsInternal(SupplierPartsRequest request)
		{
			if (!ProviderInfo.Equals(request.ProviderInfo))
				return SupplierPartsResult.Empty;

			var options = GetPartCatalogSearchOptions(request);
			// A null manufacturer concatenates to "ManufacturerName=" with an empty value.
			options.Add("ManufacturerName=" + request.PartDescriptor.Manufacturer);

			var partRequest = new PartSearchRequest
			{
				Offset = 0,
				PageSize = DefaultPageSize,
				SearchValue = request.PartDescriptor.PartNumber,
				FilterPartItem = FilterPartItem.None,
				Options = options.ToArray()
			};

			ParsePartCatalogSearchResponse(Vault.PartCatalogClient.SearchPartByManufacturerPartNumber(partRequest),
				out var _, out var manufactureParts, out var partialExceptions);

			// Only the first matching part's supplier links are returned. If it has no supplier
			// parts, SupplierLinks is null and an empty list is returned.
			var part = manufactureParts.FirstOrDefault();
			return part == null
				? SupplierPartsResult.Empty
				: new SupplierPartsResult {SupplierParts = part.SupplierLinks?.ToList() ?? new List<SupplierPart>(), PartialExceptions = partialExceptions};
		}

		#endregion Suppliers

		#region Get By SPN

		public PartsResult Get(GetBySpnRequest request)
		{
			return GetInternal(request.Descriptor, request.InStock, request.Options);
		}

		public Task<PartsResult> GetAsync(GetBySpnRequest request)
		{
			return Task.Factory.StartNew(() => GetInternal(request.Descriptor, request.InStock, request.Options));
		}

		/// <summary>
		/// Runs the lookups one after another on the calling thread, without deduplication. For a
		/// repeated supplier descriptor the last result wins.
		/// </summary>
		public BatchPartsBySpnResult Get(BatchGetBySpnRequest request)
		{
			var partResults = new Dictionary<SupplierPartDescriptor, PartsResult>();
			foreach (var descriptor in request.Descriptors)
			{
				var result = GetInternal(descriptor, request.InStock, request.Options);
				partResults[descriptor] = result;
			}

			return new BatchPartsBySpnResult {Results = partResults};
		}

		public async Task<BatchPartsBySpnResult> GetAsync(BatchGetBySpnRequest request,
			CancellationToken cancellationToken)
		{
			// Deduplicated for the same reasons as in the manufacturer batch path: fewer calls and
			// unique dictionary keys.
			var descriptors = request.Descriptors.Distinct().ToList();

			var results = await Task
				.WhenAll(descriptors.Select(item =>
					GetInternalAsync(item, request.InStock, request.Options, cancellationToken)))
				.ConfigureAwait(false);

			var resultsDictionary = Enumerable.Range(0, descriptors.Count)
				.ToDictionary(i => descriptors[i], i => results[i]);

			return new BatchPartsBySpnResult {Results = resultsDictionary};
		}

		protected virtual Task<PartsResult> GetInternalAsync(SupplierPartDescriptor descriptor, bool inStock,
			IEnumerable<string> requestOptions, CancellationToken cancellationToken)
		{
			// Queued on the shared TaskScheduler. CancellationToken.None is passed, so the
			// caller's token has no effect on this task.
			return Task.Factory.StartNew(() => GetInternal(descriptor, inStock, requestOptions),
				CancellationToken.None,
				TaskCreationOptions.None,
				TaskScheduler);
		}

		protected virtual PartsResult GetInternal(SupplierPartDescriptor descriptor, bool inStock, IEnumerable<string> requestOptions)
		{
			var options = GetPartCatalogSearchOptions(requestOptions);
			// Looks the part up by supplier part number, with the supplier name passed as an
			// option, for example "SupplierName=S".
			options.Add("SupplierName=" + descriptor.SupplierName);

			var searchRequest = new PartSearchRequest
			{
				Offset = 0,
				PageSize = DefaultPageSize,
				SearchValue = descriptor.SupplierPartNumber,
				FilterPartItem = GetFilterPartItem(inStock),
				Options = options.ToArray()
			};

			ParsePartCatalogSearchResponse(Vault.PartCatalogClient.SearchPartBySupplierPartNumber(searchRequest),
				out var totalFound, out var manufacturerParts, out var partialExceptions);

			return new PartsResult {TotalFound = totalFound, ManufacturerParts = manufacturerParts, PartialExceptions = partialExceptions};
		}

		#endregion Get By SPN

		#region Categories

		public CategoriesTree GetCategories() => GetCategoriesInternal();

		public Task<CategoriesTree> GetCategoriesAsync()
			=> Task.Factory.StartNew(GetCategoriesInternal);

		protected virtual CategoriesTree GetCategoriesInternal() => categoriesTree.Value;

		#endregion Categories

		#region Static Helpers
		/// <summary>
		/// Parses a response without source filtering by delegating with a null guid and type.
		/// </summary>
		private static void ParsePartCatalogSearchResponse(
			IReadOnlyCollection<PartSearchResponse> response,
			out int totalFound,
			out List<ManufacturerPart> manufacturerParts,
			out List<Exception> partialExceptions)
		{
			ParsePartCatalogSearchResponse(response, null, null,
				out totalFound,
				out manufacturerParts,
				out partialExceptions);
		}

		private static void ParsePartCatalogSearchResponse(
			IReadOnlyCollection<PartSearchResponse> response,
			string partSourceGuid,
			PartProviderType? partProviderType,
			out int totalFound,
			out List<ManufacturerPart> manufacturerParts,
			out List<Exception> partialExceptions)
		{
			// Each unsuccessful source contributes one exception carrying its ErrorMessage. Failed
			// sources are still walked below.
			partialExceptions = response.Where( r => !r.IsSuccess).Select(r => new Exception(r.ErrorMessage)).ToList();

			manufacturerParts = new List<ManufacturerPart>();
			totalFound = 0;

			foreach (var source in response)
			{
				// The filter applies only when a guid is given and the provider type is set to a
				// value other than the enum default. The guids are then compared ignoring case.
				if (!string.IsNullOrEmpty(partSourceGuid) &&
				    partProviderType.HasValue &&
				    partProviderType != default(PartProviderType) &&
				    !string.Equals(partSourceGuid, source.PartSourceGuid, StringComparison.InvariantCultureIgnoreCase))
					continue;

				// Totals are summed over every source that is kept. For example, sources reporting
				// 3 and 5 give totalFound = 8.
				totalFound += Convert.ToInt32(source.TotalNumber);

				if (source.ManufacturerParts != null)
					manufacturerParts.AddRange(source.ManufacturerParts.Select(item => ToDto(item, source.PartSourceGuid)));
			}
		}

		private static CategoriesTree BuildCategoriesTree()
		{
			// The category has an empty Children list, so the tree is a single root leaf that is
			// also registered in Items under the same id.
			var category = new CategoriesTreeItem { Id = PartCatalogCategoryId, Name = PartCatalogCategoryName, Children = new List<CategoriesTreeItem>(0) };
			return new CategoriesTree
			{
				RootItems = new List<CategoriesTreeItem> { category },
				Items = new Dictionary<int, CategoriesTreeItem> { { PartCatalogCategoryId, category } }
			};
		}

		private static ISet<string> GetPartCatalogSearchOptions(RequestBase request) =>
			GetPartCatalogSearchOptions(request.Options);

		private static ISet<string> GetPartCatalogSearchOptions(IEnumerable<string> requestOptions)
		{
			// Each call builds a new set from PartCatalogOptions.Default and adds
			// "PartSourceType=2". Callers can therefore add entries without touching shared state.
			var result = new HashSet<string>(PartCatalogOptions.Default)
			{
				string.Format(@"PartSourceType={0}", OdbcPartSourceType)
			};

			// Adds the "IncludeDirectAPIResult" flag only when Options.HasIncludeDirectApiResult
			// finds it requested in the caller's options.
			if(Options.HasIncludeDirectApiResult(requestOptions))
				result.Add("IncludeDirectAPIResult");

			return result;
		}

		#endregion

		#region To DTO

		/// <summary>
		/// Maps a catalog proxy part to the contract DTO. When the proxy has no supplier parts,
		/// both SupplierLinks and SupplierPartsCount stay null.
		/// </summary>
		protected static ManufacturerPart ToDto(Sdk.DxpAppServer.PartCatalog2ServiceProxy.ManufacturerPart part,
			string partSourceGuid)
		{
			return
				new ManufacturerPart
				{
					Id = part.PartId,
					ProviderInfo = GetOdbcProvider(partSourceGuid),
					Manufacturer = part.ManufacturerName,
					PartNumber = part.Mpn,
					Description = part.Description,
					Category = GetCategory(part.Category),
					Parameters = part.Parameters.GetParameters(),
					DatasheetUrls = GetDatasheetUrls(part.SupportingDocuments),
					ImageUrl = part.ProductPhotoUrl,
					LifecycleStatusId = GetLifecycleStatusId(part.LifeCycleStatusId),
					ManufacturerAliases = part.ManufacturerAliases,
					SupplierLinks = part.SupplierParts?.Select(ToDto).ToList(),
					SupplierPartsCount = part.SupplierParts?.Length
				};
		}

		protected static SupplierPart ToDto(Sdk.DxpAppServer.PartCatalog2ServiceProxy.SupplierPart supplierPart)
		{
			return
				new SupplierPart
				{
					SupplierName = supplierPart.SupplierName,
					SupplierPartNumber = supplierPart.Sku,
					Currency = supplierPart.Currency,
					PriceBreaks = supplierPart.PriceItems?.Select(ToDto).ToList(),
					SupplierUrl = supplierPart.SupplierUrl,
					AvailableQuantity = supplierPart.AvailableQuantity,
					LastUpdatedAt = supplierPart.LastUpdatedAt,
					LastUpdated = supplierPart.LastUpdated,
				};
		}

		/// <summary>
		/// Builds the same kind of info as GetProviderInfo, but with the guid of the part's own
		/// source, not the vault's.
		/// </summary>
		protected static PartProviderInfo GetOdbcProvider(string guid) =>
			new PartProviderInfo(PartSourceName, guid, PartProviderType.Internal);

		/// <summary>
		/// Null maps to Unknown. Any other value is cast directly, so an integer with no matching
		/// enum member passes through unchanged.
		/// </summary>
		protected static ManufacturerLifecycleStatusId GetLifecycleStatusId(int? id) =>
			!id.HasValue ? ManufacturerLifecycleStatusId.Unknown : (ManufacturerLifecycleStatusId)id.Value;

		/// <summary>
		/// Null becomes an empty list, so consumers can iterate DatasheetUrls without a null check.
		/// </summary>
		protected static IList<string> GetDatasheetUrls(IEnumerable<string> urls)
		{
			return urls?.ToList() ?? new List<string>();
		}

		/// <summary>
		/// Null or empty text gives no category, not a CategoryInfo with empty text.
		/// </summary>
		protected static CategoryInfo GetCategory(string source)
			=> string.IsNullOrEmpty(source) ? null : new CategoryInfo(source);

		protected static PriceBreak ToDto(PriceItem priceItem)
			=> new PriceBreak
			{
				Price = priceItem.Price,
				Quantity = priceItem.BreakQuantity,
				Currency = priceItem.Currency,
				Location = priceItem.Location
			};

		#endregion

		#region Helpers

		/// <summary>
		/// Local TaskScheduler uses for parallel execution.
		/// </summary>
		protected static readonly LimitedConcurrencyLevelTaskScheduler TaskScheduler = new LimitedConcurrencyLevelTaskScheduler(MaxParallelTasks);

		/// <summary>
		/// Max simultaneous tasks for parallel execution in GetAsync methods.
		/// </summary>
		protected const int MaxParallelTasks = 4;

		/// <summary>
		/// Combines the request flags. For example, InStock and RoHSCompliant both true give
		/// InStock | RoHS, and both false give None.
		/// </summary>
		private static FilterPartItem GetFilterPartItem(SearchFilters requestFilters)
		{
			var result = FilterPartItem.None;
			if (requestFilters.InStock)
			{
				result |= FilterPartItem.InStock;
			}
			if (requestFilters.RoHSCompliant)
			{
				result |= FilterPartItem.RoHS;
			}

			return result;
		}

		/// <summary>
		/// Only the in-stock flag can be set on this path. RoHS filtering is available only through
		/// SearchFilters.
		/// </summary>
		private static FilterPartItem GetFilterPartItem(bool inStock)
		{
			var result = FilterPartItem.None;
			if (inStock)
			{
				result |= FilterPartItem.InStock;
			}

			return result;
		}

		#endregion
	}
}
