using DXP;
using Rt_EDMS;

namespace Melnotro.BOM.Repository
{
    using Melnotro.Edp.SupplyChain.Contracts;
    using ManufacturerPart = Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart;
    using PartDescriptor = Melnotro.Edp.SupplyChain.Contracts.Dto.PartDescriptor;
    using PartsResult = Melnotro.Edp.SupplyChain.Contracts.Dto.PartsResult;
    using SupplierPart = Melnotro.Edp.SupplyChain.Contracts.Dto.SupplierPart;
    using SupplierPartDescriptor = Melnotro.Edp.SupplyChain.Contracts.Dto.SupplierPartDescriptor;
    using INetworkActivityMonitor = RT_NetworkActivityMonitor.INetworkActivityMonitor;
    using Melnotro.Edp.SupplyChain.Contracts.Dto.Suppliers;
    using Melnotro.Edp.SupplyChain.Contracts.EdpInteraction;
    using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
    using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
    using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
    using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
    using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
    using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto.Batch;
    using Melnotro.BOM.Catalog;

    using RT_NetworkActivityMonitor;
    using RT_NetworkActivityMonitor.Common;


    /// <summary>
    ///     Provides functions to work with part supplier data
    /// </summary>
    internal sealed class SupplierDataProvider : IBomSupplierDataProvider
    {
        #region Properties

        private const string LogBenchmark = "SupplyChain benchmark";

        /// <summary>
        /// Gets the supplier aliases with the official supplier name as a key.
        /// </summary>
        public IDictionary<string, IContainsCollection<string>> SupplierAliases => supplierAliases.Value;

        #endregion

        #region Constructor

        /// <summary>
        /// Aliases load once per process, on first access to SupplierAliases. Supplier changes made
        /// later are not seen. Lazy's default mode runs the loader only once, even when threads
        /// race.
        /// </summary>
        private static readonly Lazy<IDictionary<string, IContainsCollection<string>>> supplierAliases;

        private static INetworkActivityMonitor NetworkActivityMonitor { get; }

        private IBomRepository Repository { get; }

        public SupplierDataProvider(IBomRepository repository)
        {
            this.Repository = repository;
            EDP.Utils.InitializePartSearchServer();
        }

        static SupplierDataProvider()
        {
            // Loading is deferred because LoadSupplierAliases needs initialized vaults and a
            // supply chain instance.
            supplierAliases = new Lazy<IDictionary<string, IContainsCollection<string>>>(LoadSupplierAliases);
            NetworkActivityMonitor = GlobalVars.ClientApi.GetNetworkActivityMonitor();
        }

        /// <summary>
        /// Gets vault revision info with revision GUID as a key.
        /// </summary>
        /// <param name="guids">Vault, item and revision GUIDs</param>
        /// <param name="vaultGuid">Vault GUID</param>
        /// <param name="options">Additional options to retrieve data.</param>
        /// <returns>
        /// Vault revision info with revision GUID as a key
        /// </returns>
        public IDictionary<string, IResult<IVaultRevisionInfo>> GetVaultRevisionsInfo(string vaultGuid, IEnumerable<GetRevisionInfoGuids> guids, ISet<GetRevisionInfoOption> options)
        {
            // Blocks on the async version. Failures surface wrapped in AggregateException rather
            // than as the original exception.
            return this.GetVaultRevisionsInfoAsync(vaultGuid, guids, options).Result;
        }

        /// <summary>
        /// Gets vault revision info with revision GUID as a key.
        /// </summary>
        /// <param name="guids">Vault, item and revision GUIDs</param>
        /// <param name="vaultGuid">Vault GUID</param>
        /// <param name="options">Additional options to retrieve data.</param>
        /// <returns>
        /// Vault revision info with revision GUID as a key
        /// </returns>
        public async Task<IDictionary<string, IResult<IVaultRevisionInfo>>> GetVaultRevisionsInfoAsync(string vaultGuid, IEnumerable<GetRevisionInfoGuids> guids, ISet<GetRevisionInfoOption> options)
        {
            // The network permission check runs first, so a disallowed area throws before any
            // vault access, even for empty input.
            NetworkActivityMonitor.ThrowIfActivityNotAllowed(TAllowedNetworkArea.DXPAreaEnterprise);

            var revisionResults = new Dictionary<string, IResult<IVaultRevisionInfo>>();
            var guidsList = guids.ToList();

            // Empty input returns an empty dictionary without needing a vault manager.
            if (guidsList.Nothing())
            {
                return revisionResults;
            }

            // A missing vault manager throws for the whole call. An absent or disabled vault
            // instead fails each GUID separately.
            IEDMS_VaultManager vaultManager = EdpUtils.VaultManager ?? throw new VaultException("VaultManager is not available.");
            IEDMS_Vault vault = vaultManager.GetInstalledVaultByGUID(vaultGuid);

            if (vault == null || !vault.GetEnabled())
            {
                // ToDictionary throws if two entries share a RevisionGuid.
                return guidsList.ToDictionary(g => g.RevisionGuid, g => Result<IVaultRevisionInfo>.Failed(new ItemSourceServerNotAvailableException()));
            }

            string vaultName = vault.GetHRID();

            var itemGuids = guidsList.Select(g => g.ItemGuid).ToList();
            var revisionGuids = guidsList.Select(g => g.RevisionGuid).ToList();
            // Both requests start before either is awaited, so they run concurrently.
            Task<IULB_ItemsResult> itemsWithLatestRevisionTask = vault.GetItemsWithLatestRevisionByItemGuidsAsync(itemGuids);
            Task<IULB_ItemRevisionsResult> revisionsTask = vault.GetItemRevisionsByGuidAsync(revisionGuids);

            // ConfigureAwait(false) does not resume on the captured context, so the synchronous
            // wrapper can block on the result without deadlocking.
            await Task.WhenAll(revisionsTask, itemsWithLatestRevisionTask).ConfigureAwait(false);

            var items = itemsWithLatestRevisionTask.Result.Items().ToList();
            var itemRevisions = itemsWithLatestRevisionTask.Result.ItemRevisions().ToList();
            var revisionsResult = revisionsTask.Result;
            var revisions = new List<VaultRevisionInfo>();

            foreach (string revisionGuid in revisionGuids)
            {
                IULB_ItemRevision revision = revisionsResult.GetItemRevisionByGUID(revisionGuid);
                // The item is matched by the revision's own item GUID. If either the revision or
                // its item is missing, that GUID fails.
                IULB_Item item = revision != null ? items.Find(i => string.Equals(i.GetGUID(), revision.GetItemGUID())) : null;

                if (revision == null || item == null)
                {
                    // A repeated revision GUID simply overwrites the same key with the same
                    // outcome.
                    revisionResults[revisionGuid] = Result<IVaultRevisionInfo>.Failed(new ItemNotFoundAtServerException(vaultName));
                }
                else
                {
                    // A revision counts as up to date only when it is the latest revision returned
                    // for its item.
                    bool isUpToDate = itemRevisions.Exists(r => string.Equals(r.GetGUID(), revisionGuid));
                    string lifecycleStateGuid = revision.GetLifeCycleStateGUID();

                    var revisionInfo = new VaultRevisionInfo
                    {
                        VaultName = vaultName,
                        ItemGuid = item.GetGUID(),
                        ItemHrid = item.GetHRID(),
                        RevisionId = revision.GetRevisionId(),
                        RevisionHrid = revision.GetHRID(),
                        RevisionDescription = revision.GetDescription(),
                        RevisionComment = revision.GetComment(),
                        IsRevisionUpToDate = isUpToDate,
                        FolderGuid = revision.GetFolderGUID(),
                        LifeCycleStateGuid = lifecycleStateGuid,
                        ItemParameters = ParameterList.FromEnumerable(item.Parameters()),
                        RevisionParameters = ParameterList.FromEnumerable(revision.Parameters()),
                        IsActive = item.GetIsActive()
                    };

                    revisions.Add(revisionInfo);
                    revisionResults[revisionGuid] = Result<IVaultRevisionInfo>.Succeeded(revisionInfo);
                }
            }

            // These optional lookups enrich only the revisions that succeeded. They run
            // concurrently and each one writes different properties on the shared objects.
            var additionalTasks = new List<Task>();

            // A null options set means no extra lookups.
            if (options?.Contains(GetRevisionInfoOption.LifeCycleState) ?? false)
            {
                additionalTasks.Add(GetLifecycleStates(vault, revisions));
            }

            if (options?.Contains(GetRevisionInfoOption.Folder) ?? false)
            {
                additionalTasks.Add(GetRevisionFolders(vault, revisions));
            }

            if (options?.Contains(GetRevisionInfoOption.ComponentType) ?? false)
            {
                additionalTasks.Add(GetRevisionComponentTypes(vault, revisions));
            }

            if (additionalTasks.Count > 0)
            {
                await Task.WhenAll(additionalTasks).ConfigureAwait(false);
            }

            return revisionResults;
        }

        /// <summary>
        /// Tag family used to find component type tags for items.
        /// </summary>
        private static class TagFamilyGuid
        {
            public const string ComponentType = @"4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";
        }

        /// <summary>
        /// Gets part choice for provided SPNs.
        /// </summary>
        /// <param name="spnItems">SPN items to request the info.</param>
        /// <param name="partChoiceFactory">The part choice factory method.</param>
        /// <param name="useDirectApi">If true, <see cref="IBomPartChoice.SupplierParameters"/> values in the resulting dictionary will be stored as one big string.</param>
        /// <returns>information</returns>
        /// <exception cref="ItemSourceServerNotAvailableException">Server is not available: supply chain framework is not enabled or there are no providers or suppliers installed.</exception>
        public IDictionary<SpnItem, IResult<IBomPartChoice>> GetPartChoiceForSpn(IEnumerable<SpnItem> spnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false)
        {
            // Blocks on the async version with no cancellation. Failures surface wrapped in
            // AggregateException.
            return this.GetPartChoiceForSpnAsync(spnItems, partChoiceFactory, useDirectApi, CancellationToken.None).Result;
        }

        /// <summary>
        /// Gets part choice for provided SPNs.
        /// </summary>
        /// <param name="spnItems">SPN items to request the info.</param>
        /// <param name="partChoiceFactory">The part choice factory method.</param>
        /// <param name="useDirectApi">If true, <see cref="IBomPartChoice.SupplierParameters"/> values in the resulting dictionary will be stored as one big string.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>information</returns>
        /// <exception cref="OperationCanceledException">The task was cancelled.</exception>
        /// <exception cref="ItemSourceServerNotAvailableException">Server is not available: supply chain framework is not enabled or there are no providers or suppliers installed.</exception>
        public async Task<IDictionary<SpnItem, IResult<IBomPartChoice>>> GetPartChoiceForSpnAsync(IEnumerable<SpnItem> spnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            NetworkActivityMonitor.ThrowIfActivityNotAllowed(TAllowedNetworkArea.DXPAreaEDMS);

            if (spnItems == null)
            {
                throw new ArgumentNullException(nameof(spnItems));
            }

            // Distinct keeps the dictionary keys unique. Duplicates collapse by SpnItem equality.
            var spnItemsList = spnItems.Distinct().ToList();

            SupplyChainEntry.EnsureVaultsInitialized();
            if (SupplyChainEntry.Instance == null)
            {
                return spnItemsList.ToDictionary(i => i, i => Result<IBomPartChoice>.Failed(new ItemSourceServerNotAvailableException()));
            }

            SupplyChainEntry.Instance.ThrowIfNoSuppliersInstalled();

            // Each descriptor is later used as a key into response.Results, so the lookup depends
            // on descriptor equality.
            var descriptorsForSpn = spnItemsList.ToDictionary(item => item, item => new SupplierPartDescriptor(item.SupplierName, item.SupplierPartNumber));

            var request = new BatchGetBySpnRequest { Descriptors = descriptorsForSpn.Values.ToList() };

            // Metadata is null when the repository has no project id.
            request.Metadata = this.GetBomMetadata();

            if (useDirectApi)
            {
                request.Options.Add("IncludeDirectAPIResult");
            }

            BatchPartsBySpnResult response;
            try
            {
                using (this.Repository.Logger.LogTiming(LogBenchmark, "GetPartChoiceForSpn"))
                {
                    // The part manager must implement ISupplierPartManager. An invalid cast is
                    // caught below and rethrown as SupplyChainException.
                    response = await ((ISupplierPartManager)SupplyChainEntry.Instance.PartManager).GetAsync(request, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates unchanged, so callers can tell it apart from service
                // errors.
                throw;
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept.
                throw new SupplyChainException(ex.Message);
            }

            var dictionary = new Dictionary<SpnItem, IResult<IBomPartChoice>>();

            foreach (var spnItem in spnItemsList)
            {
                var descriptor = descriptorsForSpn[spnItem];
                // A missing result leaves result null, which becomes a server-not-available
                // failure for that SPN.
                response.Results.TryGetValue(descriptor, out PartsResult result);

                // Keys follow the distinct input order, so each distinct SPN gets exactly one
                // entry.
                dictionary.Add(spnItem, GetPartChoiceForSpnResult(result, descriptor, partChoiceFactory));
            }

            return dictionary;
        }

        /// <summary>
        /// Gets part choices for the specified MPNs.
        /// </summary>
        /// <param name="mpnItems">MPN items to request the info.</param>
        /// <param name="partChoiceFactory">The part choice factory method.</param>
        /// <param name="useDirectApi">If true, <see cref="IBomPartChoice.SupplierParameters"/> values in the resulting dictionary will be stored as one big string.</param>
        /// <returns>Part choices for specified MPNs</returns>
        /// <exception cref="ItemSourceServerNotAvailableException">Server is not available: supply chain framework is not enabled or there are no providers or suppliers installed.</exception>
        public IDictionary<MpnItem, IResult<IEnumerable<IBomPartChoice>>> GetPartChoicesForMpn(IEnumerable<MpnItem> mpnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false)
        {
            // Blocks on the async version with no cancellation. Failures surface wrapped in
            // AggregateException.
            return this.GetPartChoicesForMpnAsync(mpnItems, partChoiceFactory, useDirectApi, CancellationToken.None).Result;
        }

        /// <summary>
        /// Gets part choices for the specified MPNs.
        /// </summary>
        /// <param name="mpnItems">MPN items to request the info.</param>
        /// <param name="partChoiceFactory">The part choice factory method.</param>
        /// <param name="useDirectApi">If true, <see cref="IBomPartChoice.SupplierParameters"/> values in the resulting dictionary will be stored as one big string.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Part choices for specified MPNs.</returns>
        /// <exception cref="OperationCanceledException">The task was cancelled.</exception>
        /// <exception cref="ItemSourceServerNotAvailableException">Server is not available: supply chain framework is not enabled or there are no providers or suppliers installed.</exception>
        public async Task<IDictionary<MpnItem, IResult<IEnumerable<IBomPartChoice>>>> GetPartChoicesForMpnAsync(IEnumerable<MpnItem> mpnItems, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            NetworkActivityMonitor.ThrowIfActivityNotAllowed(TAllowedNetworkArea.DXPAreaEDMS);

            if (mpnItems == null)
            {
                throw new ArgumentNullException(nameof(mpnItems));
            }

            // Distinct keeps the dictionary keys unique. Duplicates collapse by MpnItem equality.
            var mpnItemsList = mpnItems.Distinct().ToList();

            SupplyChainEntry.EnsureVaultsInitialized();

            if (SupplyChainEntry.Instance == null)
            {
                return mpnItemsList.ToDictionary(i => i, i => Result<IEnumerable<IBomPartChoice>>.Failed(new ItemSourceServerNotAvailableException()));
            }

            SupplyChainEntry.Instance.ThrowIfNoSuppliersInstalled();


            // Read once per call and applied to every MPN result. Null means no filtering.
            var allowedSuppliers = this.GetAllowedSuppliers();
            var descriptorsForMpn = mpnItemsList.ToDictionary(item => item, item => new PartDescriptor(item.ManufacturerName, item.ManufacturerPartNumber));
            var request = new BatchPartsRequest { Descriptors = descriptorsForMpn.Values.ToList() };

            request.Metadata = this.GetBomMetadata();

            // MPN requests must ask explicitly for supplier parts, prices, stock and parameters.
            ProcessMpnOptions(request);

            if (useDirectApi)
            {
                request.Options.Add("IncludeDirectAPIResult");
            }

            BatchPartsResult response;

            try
            {
                using (this.Repository.Logger.LogTiming(LogBenchmark, "GetPartChoicesForMpn"))
                {
                    response = await SupplyChainEntry.Instance.PartManager.GetAsync(request, cancellationToken).ConfigureAwait(false);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation propagates unchanged. All other failures become
                // SupplyChainException.
                throw;
            }
            catch (Exception ex)
            {
                throw new SupplyChainException(ex.Message);
            }

            var dictionary = new Dictionary<MpnItem, IResult<IEnumerable<IBomPartChoice>>>();

            foreach (var mpnItem in mpnItemsList)
            {
                var descriptor = descriptorsForMpn[mpnItem];
                // A missing result leaves result null, which becomes a server-not-available
                // failure for that MPN.
                response.Results.TryGetValue(descriptor, out PartsResult result);

                dictionary.Add(mpnItem, GetPartChoiceForMpnResult(result, allowedSuppliers, partChoiceFactory));
            }

            return dictionary;
        }

        /// <summary>
        /// Gets part choices for the specified item GUIDs in vault.
        /// </summary>
        /// <param name="vaultGuid">The vault GUID.</param>
        /// <param name="itemGuids">Item GUIDs, must not be null or have 0 elements.</param>
        /// <param name="partChoiceFactory">The part choice factory method.</param>
        /// <param name="useDirectApi">If true, <see cref="IBomPartChoice.SupplierParameters"/> values in the resulting dictionary will be stored as one big string.</param>
        /// <returns>Part choices for items with specified GUIDs.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if itemGuids is empty.</exception>
        /// <exception cref="ItemSourceServerNotAvailableException">Server is not available: supply chain framework is not enabled or there are no providers or suppliers installed or vault is not enabled or has no part catalog.</exception>
        public IDictionary<string, IResult<IEnumerable<IBomPartChoice>>> GetPartChoicesFromVault(string vaultGuid, IEnumerable<string> itemGuids, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false)
        {
            // Blocks on the async version. Failures surface wrapped in AggregateException.
            return this.GetPartChoicesFromVaultAsync(vaultGuid, itemGuids, partChoiceFactory, useDirectApi).Result;
        }

        /// <summary>
        /// Gets part choices for the specified item GUIDs in vault.
        /// </summary>
        /// <param name="vaultGuid">The vault GUID.</param>
        /// <param name="itemGuids">Item GUIDs, must not be null or have 0 elements.</param>
        /// <param name="partChoiceFactory">The part choice factory method.</param>
        /// <param name="useDirectApi">If true, <see cref="IBomPartChoice.SupplierParameters"/> values in the resulting dictionary will be stored as one big string.</param>
        /// <returns>Part choices for items with specified GUIDs.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if itemGuids is empty.</exception>
        /// <exception cref="ItemSourceServerNotAvailableException">Server is not available: supply chain framework is not enabled or there are no providers or suppliers installed or vault is not enabled or has no part catalog.</exception>
        public async Task<IDictionary<string, IResult<IEnumerable<IBomPartChoice>>>> GetPartChoicesFromVaultAsync(string vaultGuid, IEnumerable<string> itemGuids, Func<IBomPartChoice> partChoiceFactory, bool useDirectApi = false)
        {
            NetworkActivityMonitor.ThrowIfActivityNotAllowed(TAllowedNetworkArea.DXPAreaEnterprise);

            // Unlike the other lookups, null or empty input throws instead of returning an empty
            // dictionary.
            if (itemGuids.NullOrNothing())
            {
                throw new ArgumentOutOfRangeException(nameof(itemGuids));
            }

            var itemGuidsList = itemGuids.Distinct().ToList();

            SupplyChainEntry.EnsureVaultsInitialized();
            // A null Instance or VaultHelper fails every GUID instead of throwing.
            IVaultHelper vaultHelper = SupplyChainEntry.Instance?.VaultHelper;

            if (vaultHelper == null || vaultHelper.IsVaultEnabled(vaultGuid) == false || vaultHelper.HasPartCatalog(vaultGuid) == false)
            {
                return itemGuidsList.ToDictionary(i => i, i => Result<IEnumerable<IBomPartChoice>>.Failed(new ItemSourceServerNotAvailableException()));
            }

            var request = new BatchComponentIdRequest
            {
                VaultGuid = vaultGuid,
                ItemGuidsList = itemGuidsList,
                Options =
                {
                    IncludeParameters = this.Repository.Options.IncludeCloudParameters,
                    DirectApiResult = useDirectApi
                },
                Metadata = this.GetBomMetadata()
            };

            BatchComponentSupplyChainResult response;

            try
            {
                using (this.Repository.Logger.LogTiming(LogBenchmark, "GetPartChoicesFromVault"))
                {
                    response = await SupplyChainEntry.Instance.ComponentSupplyChainManager.GetSupplyChainAsync(request).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // No separate cancellation path exists here. Every exception becomes
                // SupplyChainException with only the message kept.
                throw new SupplyChainException(ex.Message);
            }

            string vaultName = vaultHelper.GetVaultName(vaultGuid);
            // Only this one vault GUID turns on allowed-supplier filtering below. Items from every
            // other vault keep all of their supplier links.
            var isAudit = "B7D15EC3-160A-466F-A46C-7801FE6295A7".Equals(vaultGuid, StringComparison.InvariantCultureIgnoreCase);

            var itemsPartChoices = new Dictionary<string, IEnumerable<IBomPartChoice>>();
            var allowedSuppliers = this.GetAllowedSuppliers();

            foreach (KeyValuePair<string, PartsResult> itemResult in response.Results)
            {
                string itemGuid = itemResult.Key;

                foreach (ManufacturerPart manufacturerPart in itemResult.Value.ManufacturerParts)
                {
                    List<IBomPartChoice> partChoices;

                    if (itemsPartChoices.TryGetValue(itemGuid, out IEnumerable<IBomPartChoice> existing))
                    {
                        // This cast holds because, while this loop runs, every value stored in
                        // itemsPartChoices is a List. The Enumerable.Empty entries are added only
                        // afterwards, and only for GUIDs that never got an entry here.
                        partChoices = (List<IBomPartChoice>)existing;
                    }
                    else
                    {
                        partChoices = new List<IBomPartChoice>();
                        itemsPartChoices.Add(itemGuid, partChoices);
                    }

                    IPartProvider provider = SupplyChainEntry.Instance.PartManager.GetPartProvider(manufacturerPart.ProviderInfo);

                    // A provider that cannot be resolved (null) is kept. Only a provider that is
                    // known and reports itself unavailable drops its manufacturer parts.
                    if (provider != null && !provider.IsAvailable())
                    {
                        continue;
                    }

                    // A manufacturer part with no supplier links still yields one part choice that
                    // carries no supplier data, so the item is not reported as not found.
                    if (manufacturerPart.SupplierLinks.NullOrNothing())
                    {
                        var partChoice = partChoiceFactory();
                        partChoice.SetData(manufacturerPart, this.Repository.Options.IncludeCloudParameters);
                        partChoices.Add(partChoice);

                        continue;
                    }

                    foreach (SupplierPart supplierPart in manufacturerPart.SupplierLinks)
                    {
                        // A null supplier name becomes empty, and normalization leaves empty names
                        // unchanged.
                        string normalizedSupplierName = NormalizeSupplierName(supplierPart.SupplierName ?? string.Empty);

                        if (isAudit)
                        {
                            // When allowedSuppliers is null, the comparison is null == false,
                            // which is false. So a missing list keeps every supplier instead of
                            // dropping them all.
                            if (allowedSuppliers?.Contains(normalizedSupplierName) == false)
                            {
                                continue;
                            }
                        }

                        var partChoice = partChoiceFactory();
                        partChoice.SetData(manufacturerPart, supplierPart, this.Repository.Options.IncludeCloudParameters);
                        partChoice.Supplier = normalizedSupplierName;
                        partChoices.Add(partChoice);
                    }
                }
            }

            // Add not found part choices:

            var notFoundItemGuids = itemGuidsList.Where(itemGuid => !itemsPartChoices.ContainsKey(itemGuid));

            foreach (string itemGuid in notFoundItemGuids)
            {
                try
                {
                    var componentInfo = new ComponentInfo(ComponentInfo.ComponentType.Item, itemGuid, vaultGuid);

                    // Items that exist in the vault but have no part get an empty successful
                    // result. Items that are absent, or whose check throws, keep no entry and
                    // become ItemNotFoundAtServerException failures below.
                    if (await vaultHelper.ComponentExistsAsync(componentInfo).ConfigureAwait(false))
                    {
                        // Item exists without the part.
                        itemsPartChoices.Add(itemGuid, Enumerable.Empty<IBomPartChoice>());
                    }
                }
                catch
                {
                    // skip item with errors
                }
            }

            // Results follow the distinct input GUIDs, so any extra keys in the response are
            // dropped. Every requested GUID always gets either a success or a failure.
            return itemGuidsList.ToDictionary(itemGuid => itemGuid, itemGuid => itemsPartChoices.TryGetValue(itemGuid, out IEnumerable<IBomPartChoice> result) ? Result<IEnumerable<IBomPartChoice>>.Succeeded(result) : Result<IEnumerable<IBomPartChoice>>.Failed(new ItemNotFoundAtServerException(vaultName)));
        }

        /// <summary>
        /// Normalizes the supplier name by mapping possible aliases to official names.
        /// </summary>
        /// <param name="nameOrAlias">The supplier name or alias.</param>
        /// <returns>Normalized supplier name</returns>
        public string NormalizeSupplierName(string nameOrAlias)
        {
            if (string.IsNullOrEmpty(nameOrAlias))
            {
                return nameOrAlias;
            }

            // Keys compare ignoring case, so an official name is returned in the casing the caller
            // passed, not the stored casing.
            if (this.SupplierAliases.ContainsKey(nameOrAlias))
            {
                return nameOrAlias;
            }

            // The first official name whose alias set contains the input wins. Unknown names are
            // returned unchanged. For example, if "Foo Inc" is an alias of "Foo", the result is
            // "Foo", and "Bar" stays "Bar".
            return this.SupplierAliases.FirstOrDefault(item => item.Value.Contains(nameOrAlias)).Key ?? nameOrAlias;
        }

        /// <summary>
        /// Queried again on each access; nothing is cached.
        /// </summary>
        public IEnumerable<string> AvailableCurrencies => GetAvailableCurrencies();

        /// <summary>
        /// Gets the available currencies.
        /// </summary>
        /// <returns>Collection of available currencies.</returns>
        private IEnumerable<string> GetAvailableCurrencies()
        {
            return SupplyChainEntry.Instance.CurrencyManager.GetAvailableCurrencies();
        }

        /// <summary>
        /// Gets allowed suppliers or null if there are no any.
        /// </summary>
        public IContainsCollection<string> AllowedSuppliers => GetAllowedSuppliers();

        /// <summary>
        /// Gets allowed suppliers.
        /// </summary>
        private IContainsCollection<string> GetAllowedSuppliers()
        {
            SupplyChainEntry.EnsureVaultsInitialized();
            IPartManager partManager = SupplyChainEntry.Instance.PartManager;

            // Null tells callers to skip supplier filtering entirely.
            if (partManager == null)
            {
                return null;
            }

            // Ignore-case comparison, so names that differ only in case count as one supplier.
            var allowedSuppliers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (IPartProvider partProvider in partManager.PartProviders)
            {
                if (partProvider.IsAvailable())
                {
                    if (partProvider is ISupplierPartManager supplierPartManager)
                    {
                        IList<Supplier> suppliers = supplierPartManager.GetSelectedSuppliers();
                        // When a provider has no selected-supplier list, its own provider name is
                        // allowed instead, except a provider named "ODBC".
                        if (suppliers != null)
                        {
                            allowedSuppliers.AddRange(suppliers.Select(supplier => NormalizeSupplierName(supplier.Name)));
                        }
                        else
                        {
                            // EDMS-89968, new law of getting the supplier name from provider
                            string providerName = partProvider.ProviderInfo.Name;
                            if (!providerName.Equals("ODBC", StringComparison.OrdinalIgnoreCase))
                            {
                                allowedSuppliers.Add(providerName);
                            }
                        }
                    }
                }
            }

            // The returned collection is sorted by name.
            var set = ContainsCollection<string>.Create(allowedSuppliers.OrderBy(s => s));
            return set;
        }
        #endregion

        #region Helper functions

        /// <summary>
        /// Gets a ComponentType tag for revisions; and assigns it to each revision as ComponentType
        /// </summary>
        /// <param name="vault">Vault to retrieve data from</param>
        /// <param name="revisions">VaultRevisionInfo list to retrieve and fill data.</param>
        private static async Task GetRevisionComponentTypes(IEDMS_Vault vault, List<VaultRevisionInfo> revisions)
        {
            IULB_TagsResult componentTypesResult = await vault.GetTagsForTagFamilyAsync(TagFamilyGuid.ComponentType).ConfigureAwait(true);
            Dictionary<string, IULB_Tag> componentTypeTags = componentTypesResult.AsEnumerable().ToDictionary(t => t.GetGUID(), t => t);

            // With no component type tags, no item tag can match, so the second vault call is
            // skipped.
            if (componentTypeTags.Count == 0)
            {
                // no component types - nowhere to look for
                return;
            }

            // get IULB_ItemTagsResult with items from revisions and component type tags
            IULB_ItemTagsResult itemTagsResult = await vault.GetItemTagsAsync(itemGuids: revisions.Select(r => r.ItemGuid).Distinct()).ConfigureAwait(true);

            foreach (IULB_ItemTag itemTag in itemTagsResult.AsEnumerable())
            {
                if (componentTypeTags.TryGetValue(itemTag.GetTagGUID(), out IULB_Tag tag))
                {
                    // Several revisions can share one item, and all of them get the tag.
                    revisions.FindAll(r => string.Equals(r.ItemGuid, itemTag.GetItemGUID()))
                             .ForEach(r => { r.ComponentType = tag.GetHRID(); });
                }
            }
        }

        /// <summary>
        /// Gets a folder for revisions; and assigns its full path to each revision as Folder
        /// </summary>
        /// <param name="vault">Vault to retrieve data from</param>
        /// <param name="revisions">VaultRevisionInfo list to retrieve and fill data.</param>
        private static async Task GetRevisionFolders(IEDMS_Vault vault, List<VaultRevisionInfo> revisions)
        {
            // get IULB_Folder list from revisions
            var folders = await vault.GetFoldersWithParentsByGuidAsync(revisions.Select(r => r.FolderGuid).Distinct()).ConfigureAwait(true);
            List<IULB_Folder> foldersList = folders.ToList();

            foreach (IULB_Folder folder in foldersList)
            {
                List<VaultRevisionInfo> folderRevisions = revisions.FindAll(r => string.Equals(r.FolderGuid, folder.GetGUID()));

                if (folderRevisions.Any())
                {
                    // The path is built from the folders fetched with their parents.
                    string folderFullPath = foldersList.GetFullPath(folder);
                    folderRevisions.ForEach(r => { r.Folder = folderFullPath; });
                }
            }
        }

        /// <summary>
        /// Gets lifecycleState for revisions; and assigns to each revision LifeCycleStateHrid and LifeCycleStateColor
        /// </summary>
        /// <param name="vault">Vault to retrieve data from.</param>
        /// <param name="revisions">VaultRevisionInfo list to retrieve and fill data.</param>
        private static async Task GetLifecycleStates(IEDMS_Vault vault, List<VaultRevisionInfo> revisions)
        {
            IULB_LifeCycleStatesResult statesResult = await vault.GetLifecycleStatesByGuidAsync(revisions.Select(r => r.LifeCycleStateGuid).Distinct(), false).ConfigureAwait(true);

            foreach (IULB_LifeCycleState lifecycleState in statesResult.AsEnumerable())
            {
                // Several revisions can share one lifecycle state, and all of them get its values.
                foreach (VaultRevisionInfo revision in revisions.FindAll(r => string.Equals(r.LifeCycleStateGuid, lifecycleState.GetGUID())))
                {
                    revision.LifeCycleStateHrid = lifecycleState.GetHRID();
                    revision.IsInitialLifeCycleState = lifecycleState.GetIsInitialState();
                    revision.IsApplicableLifeCycleState = lifecycleState.GetIsApplicable();
                    revision.LifeCycleStateColor = lifecycleState.GetTextColor().ToString();
                }
            }
        }

        /// <summary>
        /// Loads aliases dictionary
        /// </summary>
        /// <returns>
        /// Aliases dictionary
        /// </returns>
        private static IDictionary<string, IContainsCollection<string>> LoadSupplierAliases()
        {
            SupplyChainEntry.EnsureVaultsInitialized();
            ISupplierPartManager supplierPartManager = SupplyChainEntry.Instance.GetSupplierPartManager();

            if (supplierPartManager == null)
            {
                // No supplier part manager means no aliases, so normalization returns names
                // unchanged.
                return new Dictionary<string, IContainsCollection<string>>();
            }

            IList<Supplier> suppliers = supplierPartManager.GetAllSuppliers();
            var suppliersDictionary = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            foreach (Supplier supplier in suppliers)
            {
                string name = supplier.Name;
                IList<string> aliases = supplier.Aliases;

                // Suppliers without aliases are left out. Their names still normalize to
                // themselves through the fallback.
                if (aliases == null || aliases.Count == 0)
                {
                    continue;
                }

                // A name that appears more than once merges its aliases, ignoring case.
                if (suppliersDictionary.TryGetValue(name, out HashSet<string> hash))
                {
                    hash.UnionWith(aliases);
                }
                else
                {
                    suppliersDictionary.Add(name, new HashSet<string>(aliases, StringComparer.OrdinalIgnoreCase));
                }
            }

            return suppliersDictionary.ToDictionary(item => item.Key, item => ContainsCollection<string>.Create(item.Value), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Processes the MPN options.
        /// </summary>
        /// <param name="request">The request.</param>
        private static void ProcessMpnOptions(RequestBase request)
        {
            request.Options.AddRange(new[] { "IncludeSupplierParts", "IncludeSupplierPrices", "IncludeSupplierStocks", "IncludeSupplierParameters" });
        }

        private IResult<IBomPartChoice> GetPartChoiceForSpnResult(PartsResult result, SupplierPartDescriptor descriptor, Func<IBomPartChoice> partChoiceFactory)
        {
            if (result == null)
            {
                return Result<IBomPartChoice>.Failed(new ItemSourceServerNotAvailableException());
            }

            // Only the first manufacturer part and its first supplier link are used for an SPN.
            ManufacturerPart manufacturerPart = result.ManufacturerParts?.FirstOrDefault();
            var supplierPart = manufacturerPart?.SupplierLinks?.FirstOrDefault();

            if (supplierPart == null)
            {
                return Result<IBomPartChoice>.Failed(new SupplierPartNotFoundException(descriptor.SupplierName, descriptor.SupplierPartNumber));
            }

            var partChoice = partChoiceFactory();
            partChoice.SetData(manufacturerPart, supplierPart, this.Repository.Options.IncludeCloudParameters);
            // SetData fills Supplier from the supplier part, and the name is then mapped to its
            // official form.
            partChoice.Supplier = this.NormalizeSupplierName(partChoice.Supplier);

            return Result<IBomPartChoice>.Succeeded(partChoice);
        }

        private IResult<IEnumerable<IBomPartChoice>> GetPartChoiceForMpnResult(PartsResult result, IContainsCollection<string> allowedSuppliers, Func<IBomPartChoice> partChoiceFactory)
        {
            if (result == null)
            {
                return Result<IEnumerable<IBomPartChoice>>.Failed(new ItemSourceServerNotAvailableException());
            }

            // No manufacturer parts is a successful empty result, unlike a null result, which is a
            // failure.
            if (result.ManufacturerParts.NullOrNothing())
            {
                return Result<IEnumerable<IBomPartChoice>>.Succeeded(Enumerable.Empty<IBomPartChoice>());
            }

            var partChoices = new List<IBomPartChoice>();

            foreach (var manufacturerPart in result.ManufacturerParts)
            {
                if (manufacturerPart.SupplierLinks.NullOrNothing())
                {
                    var partChoice = partChoiceFactory();
                    partChoice.SetData(manufacturerPart, this.Repository.Options.IncludeCloudParameters);
                    partChoices.Add(partChoice);
                    continue;
                }

                foreach (var supplierPart in manufacturerPart.SupplierLinks)
                {
                    string normalizedSupplierName = NormalizeSupplierName(supplierPart.SupplierName);

                    // Blank supplier names skip the allowed-supplier check and are always kept.
                    if (!string.IsNullOrWhiteSpace(normalizedSupplierName))
                    {
                        if (allowedSuppliers?.Contains(normalizedSupplierName) == false)
                        {
                            continue;
                        }
                    }

                    var partChoice = partChoiceFactory();
                    partChoice.SetData(manufacturerPart, supplierPart, this.Repository.Options.IncludeCloudParameters);
                    partChoice.Supplier = normalizedSupplierName;
                    partChoices.Add(partChoice);
                }
            }

            return Result<IEnumerable<IBomPartChoice>>.Succeeded(partChoices);
        }

        private IDictionary<string, string> GetBomMetadata()
        {
            // The metadata dictionary carries the project id under "Source", or is null when the
            // id is blank.
            return string.IsNullOrWhiteSpace(this.Repository.ProjectUniqueId) ? (IDictionary<string, string>)null : new Dictionary<string, string>
                                                                                                                  {
                                                                                                                      { "Source", this.Repository.ProjectUniqueId }
                                                                                                                  };
        }

        /// <summary>
        /// Converts the amount from one currency to another.
        /// </summary>
        /// <param name="amount">The amount.</param>
        /// <param name="fromCurrency">From currency.</param>
        /// <param name="toCurrency">To currency.</param>
        /// <returns>
        /// Converted amount or NaN on error.
        /// </returns>
        public double ConvertCurrency(double amount, string fromCurrency, string toCurrency)
        {
            // A blank currency code yields NaN rather than an exception.
            if (string.IsNullOrWhiteSpace(fromCurrency) || string.IsNullOrWhiteSpace(toCurrency))
            {
                return double.NaN;
            }

            // The same currency, ignoring case, returns the amount unchanged without consulting
            // the currency manager. For example, 12.5 from "usd" to "USD" returns 12.5.
            if (fromCurrency.Equals(toCurrency, StringComparison.OrdinalIgnoreCase))
            {
                return amount;
            }

            // A missing instance or currency manager, or a null conversion result, gives NaN.
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values outside the
            // decimal range.
            decimal? converted = SupplyChainEntry.Instance?.CurrencyManager?.Convert(Convert.ToDecimal(amount), fromCurrency, toCurrency);
            return converted.HasValue ? Convert.ToDouble(converted.Value) : double.NaN;
        }
        #endregion
    }
}
