/*
 * Loads a component's part choices from the vault part-choice service, wraps each one in a row
 * view model, and saves rank edits back. LoadDataAsync keeps a cloned baseline in
 * InitialPartChoices. The rows hold the original PartChoice objects, so editing a rank changes
 * those objects and leaves the baseline alone. A SystemRank change on any row triggers
 * UpdateDataAsync, which sends both the baseline and the current list. After a successful send it
 * re-clones the baseline. Supply data comes either from one shared component supply-chain request
 * or, for added parts, from a per-part supplier query. Each row matches its own part in that data
 * lazily.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.PartSearch.Engine.Interfaces;
    using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
    using Melnotro.Edp.SupplyChain.Contracts;
    using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
    using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
    using Melnotro.Edp.SupplyChain.Contracts.Dto;

    public class PartChoiceListViewModel_VaultBased : PartChoiceListViewModelBase
    {
        /// <summary>
        /// Can be null, in which case component-based dynamic data resolves to null and rows show
        /// only their stored fields.
        /// </summary>
        private readonly IComponentSupplyChainManager componentSupplyChainManager = SupplyChainEntry.Instance.ComponentSupplyChainManager;
        private ObservableCollection<PartChoiceViewModel_VaultBased> items;
        private IList<PartChoiceViewModel_VaultBased> selectedItems;
        /// <summary>
        /// Single-slot semaphore that serialises saves.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim updateLock = new System.Threading.SemaphoreSlim(1, 1);

        public string VaultGuid { get; set; }

        public string ItemGuid { get; set; }

        public IList<PartChoice> InitialPartChoices { get; set; }

        public bool ApplyChanges { get; set; } = true;

        public ObservableCollection<PartChoiceViewModel_VaultBased> Items
        {
            get
            {
                return this.items;
            }

            private set
            {
                this.Set(ref this.items, value, nameof(this.Items));
            }
        }

        public IList<PartChoiceViewModel_VaultBased> SelectedItems
        {
            get
            {
                return this.selectedItems;
            }
        
            set
            {
                this.Set(ref this.selectedItems, value, nameof(this.SelectedItems));
            }
        }

        public void Reset()
        {
            this.Items = null;
            this.SelectedItems = null;
        }

        /// <summary>
        /// ObservableCollection's constructor raises no CollectionChanged for the initial items, so
        /// handlers are attached to them here. New items get handlers through OnCollectionChanged
        /// instead.
        /// </summary>
        public void AssignItems(IEnumerable<PartChoiceViewModel_VaultBased> newItems)
        {
            this.Items = new ObservableCollection<PartChoiceViewModel_VaultBased>(newItems);
            foreach (var item in this.Items)
            {
                item.PropertyChanged += this.OnItemPropertyChanged;
                item.CanEditRank = this.IsEditable;
            }

            this.Items.CollectionChanged += this.OnCollectionChanged;
            // The selection starts empty on every assignment, so earlier selections never carry
            // over.
            this.SelectedItems = new List<PartChoiceViewModel_VaultBased>();
        }

        public void AddItem(PartChoice partChoice, ManufacturerPart part)
        {
            // there may not be duplicates
            if (this.Items.Any(item => IsSamePart(item.Data, partChoice)))
            {
                return;
            }

            // The supplier query for the added part starts immediately; only matching it to the
            // row waits for the lazy loader.
            var item = this.CreatePartChoice(partChoice, this.GetDynamicDataFromPart(part));

            // Adding raises CollectionChanged, which subscribes the row's rank handler.
            this.Items.Add(item);
        }

        public override async Task<bool> LoadDataAsync(System.Threading.CancellationToken cancellationToken, bool withDynamicLoading = false)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                this.IsLoading = true;

                // Items stays null when the method returns false because the service is
                // unavailable.
                this.Reset();

                var partChoiceManager = ServiceFactory.Instance.GetPartChoiceManager(
                    VaultId.FromGuid(VaultGuid));

                if (!partChoiceManager.IsServiceAvailable())
                {
                    return false;
                }

                var request = new PartChoiceRequest { ItemGuid = this.ItemGuid };
                var result = await partChoiceManager.GetPartChoicesAsync(request).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                // Cloned so that later in-place rank edits on the rows' PartChoice objects do not
                // alter the baseline sent with the next update.
                this.InitialPartChoices = result.PartChoices.ToList().ConvertAll(pc => pc.Clone()).ToList();

                if (this.InitialPartChoices.Count == 0)
                {
                    this.AssignItems(Enumerable.Empty<PartChoiceViewModel_VaultBased>());
                    return true;
                }

                // Called once for the whole list. The async method runs up to its first await
                // right away, so one supply-chain request is issued now and its task is shared by
                // every row, even when withDynamicLoading is false.
                var getComponentDynamicDataTask = this.GetDynamicDataFromComponent();

                // The rows wrap the original, non-cloned PartChoice objects from the result.
                var partChoiceViewModels = result.PartChoices.Select(pc => this.CreatePartChoice(pc, getComponentDynamicDataTask));

                this.AssignItems(partChoiceViewModels);

                if (withDynamicLoading)
                {
                    this.StartLoadingDynamicData();
                }

                return true;
            }
            finally
            {
                this.IsLoading = false;
            }
        }

        public async Task UpdateDataAsync()
        {
            // Saves run one after another so each one starts from the baseline left by the previous one.
            await this.updateLock.WaitAsync();
            try
            {
                // With no vault or with ApplyChanges off, edits stay in memory only and the
                // baseline is not touched.
                if (string.IsNullOrEmpty(this.VaultGuid) || !this.ApplyChanges)
                {
                    return;
                }

                var partChoiceManager = ServiceFactory.Instance.GetPartChoiceManager(
                                                VaultId.FromGuid(this.VaultGuid));

                if (!partChoiceManager.IsServiceAvailable())
                {
                    // A caller going through OnItemPropertyChanged swallows this, so the rank edit
                    // stays pending against the old baseline.
                    throw new Exception("Part Choice Edit API not available");
                }

                var partChoices = this.Items.Select(item => item.Data)
                                        .ToList();
                var partChoiceUpdateRequest = new PartChoiceUpdateRequest
                                              {
                                                  ItemGuid = this.ItemGuid,
                                                  VaultGuid = this.VaultGuid,
                                                  InitialPartChoices = this.InitialPartChoices,
                                                  PartChoices = partChoices
                                              };
                // The baseline is replaced only after this call completes; a thrown exception
                // skips the next statement.
                await partChoiceManager.UpdatePartChoicesAsync(partChoiceUpdateRequest).ConfigureAwait(false);

                // update initialPartChoice to the new value.
                this.InitialPartChoices = partChoices.ConvertAll(pc => pc.Clone()).ToList();
            }
            finally
            {
                this.IsLoading = false;
                this.updateLock.Release();
            }
        }

        public void StartLoadingDynamicData()
        {
            // A snapshot keeps the loop valid if the collection changes while rows start loading.
            foreach (var item in this.Items.ToList()) // could be a removal, create a list first.
            {
                item.StartLoadingDynamicData();
            }
        }

        /// <summary>
        /// Duplicate check used by AddItem. It uses PartChoice.Equals only when both sides carry a
        /// part source GUID and a part id. Otherwise it compares manufacturer and part number
        /// without regard to case, so "ABC"/"x1" matches "abc"/"X1".
        /// </summary>
        private static bool IsSamePart(PartChoice x, PartChoice y)
        {
            if (x == null || y == null)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(x.PartSourceGuid)
                && !string.IsNullOrEmpty(x.PartId)
                && !string.IsNullOrEmpty(y.PartSourceGuid)
                && !string.IsNullOrEmpty(y.PartId))
            {
                return x.Equals(y);
            }

            // take manufacturer/MPN/providerid based on part id gotten during direct search
            return
                string.Equals(x.Manufacturer, y.Manufacturer, StringComparison.OrdinalIgnoreCase)
                && string.Equals(x.PartNumber, y.PartNumber, StringComparison.OrdinalIgnoreCase);
        }

        private async Task<PartsResult> GetDynamicDataFromComponent()
        {
            if (componentSupplyChainManager == null)
            {
                return null;
            }

            Task<PartsResult> getPartsTask;

            try
            {
                // Set flag before call, so we can see that it means 'requested'
                this.IsDynamicDataLoading = true;

                var req = new ComponentIdRequest(this.VaultGuid, this.ItemGuid);
                getPartsTask = componentSupplyChainManager.GetSupplyChainAsync(req);

                // Resumes on the captured context, so the flag reset in the finally block happens
                // there.
                return await getPartsTask.ConfigureAwait(true);
            }
            finally
            {
                // Done: reset the flag
                this.IsDynamicDataLoading = false;
            }
        }

        private PartChoiceViewModel_VaultBased CreatePartChoice(PartChoice pc, Task<PartsResult> getPartsTask)
        {
            var partChoiceViewModel = PartChoiceViewModel_VaultBased.Create(
                pc,
                new Lazy<Task<PartChoiceDynamicDataItem>>(() => this.GetPartChoiceDynamicDataAsync(pc, getPartsTask)));

            partChoiceViewModel.CanEditRank = this.IsEditable;

            return partChoiceViewModel;
        }

        private async Task<PartChoiceDynamicDataItem> GetPartChoiceDynamicDataAsync(PartChoice pc, Task<PartsResult> getPartsTask)
        {
            var partsResult = await getPartsTask.ConfigureAwait(false);
            if (partsResult == null)
            {
                return null;
            }

            // A row with no matching part still gets a result built from a null part, and this
            // method returns no null in that case.
            var part = partsResult.ManufacturerParts.FirstOrDefault(item => this.IsSamePart(item, pc));

            var result = GetPartChoiceDynamicData(part);
            return result;
        }

        /// <summary>
        /// Matches a supply-chain part to a row. Ids are compared ordinally and case-sensitively
        /// when both are present. Otherwise the part needs a non-empty manufacturer and part
        /// number, both matched case-insensitively.
        /// </summary>
        private bool IsSamePart(ManufacturerPart part, PartChoice partChoice)
        {
            if (!string.IsNullOrEmpty(part.Id)
                && !string.IsNullOrEmpty(partChoice.PartId))
            {
                return part.Id == partChoice.PartId;
            }

            // take manufacturer/MPN/providerid based on part id gotten during direct search
            return
                !string.IsNullOrEmpty(part.Manufacturer)
                && !string.IsNullOrEmpty(part.PartNumber)
                && part.Manufacturer.Equals(partChoice.Manufacturer, StringComparison.OrdinalIgnoreCase)
                && part.PartNumber.Equals(partChoice.PartNumber, StringComparison.OrdinalIgnoreCase);
        }

        private async Task<PartsResult> GetDynamicDataFromPart(ManufacturerPart part)
        {
            // PartManager is inherited; without it an added part's row resolves to null dynamic
            // data.
            if (this.PartManager == null)
            {
                return null;
            }

            var providerInfo = part.ProviderInfo;
            var supplierLinksQuery = new Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.SupplierParts.SupplierPartsRequest
                                     {
                                         ProviderInfo = providerInfo,
                                         PartDescriptor = new PartDescriptor(part.Id),
                                     };

            var supplierLinksResponse = await this.PartManager.GetSupplierPartsAsync(supplierLinksQuery).ConfigureAwait(false);

            // Mutates the caller's part so its supplier links travel with it into the single-item
            // result below.
            part.SupplierLinks = supplierLinksResponse.SupplierParts;

            // Wrapped as a one-part result so added parts go through the same matching path as
            // component-loaded ones.
            return new PartsResult
                   {
                       ManufacturerParts = new[] { part },
                       TotalFound = 1
                   };
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach(PartChoiceViewModel_VaultBased item in e.NewItems)
                {
                    item.PropertyChanged += this.OnItemPropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach(PartChoiceViewModel_VaultBased item in e.OldItems)
                {
                    item.PropertyChanged -= this.OnItemPropertyChanged;
                }
            }
        }

        private async void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only rank changes trigger a save; the row raises "SystemRank" from its rank setter.
            if (e.PropertyName == "SystemRank")
            {
                try
                {
                    await this.UpdateDataAsync();
                }
                catch (Exception)
                {
                    // The baseline is kept, so the next save sends the pending changes again.
                }
            }
        }
    }
}
