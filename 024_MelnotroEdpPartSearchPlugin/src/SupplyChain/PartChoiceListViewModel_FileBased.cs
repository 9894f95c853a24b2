/*
 * Presents the part choices of one component in a component library document as view models, and
 * writes additions and removals back into that document. Component and Document must be set before
 * AddItem, RemoveItems or LoadDataAsync, because those methods dereference them. LoadDataAsync
 * rebuilds Items from the component's part choice data and gives each item a loader that queries
 * the part manager for supplier data. Every edit marks the component's part choice list and the
 * document as changed, then refreshes the document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartChoice;
using Melnotro.Edp.PartSearch.Engine.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction;
using Melnotro.Edp.PartSearch.Plugin.EdpInteraction.DtoImpl;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Services;
using RT_Catalog2;
using Rt_ComponentLibrary;
using JetBrains.Annotations;
using ManufacturerPart = Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart;
using PartProviderInfo = Melnotro.Edp.SupplyChain.Contracts.PartProviders.PartProviderInfo;

namespace Melnotro.Edp.PartSearch.Plugin.SupplyChain
{
    /// <summary>
    /// Specific view model for file based part choices.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class PartChoiceListViewModel_FileBased : PartChoiceListViewModelBase
    {
        #region backing fields

        private ObservableCollection<PartChoiceViewModel_FileBased> items;

        private IList<PartChoiceViewModel_FileBased> selectedItems;

        #endregion

        public ObservableCollection<PartChoiceViewModel_FileBased> Items
        {
            get { return items; }
            private set { Set(ref items, value); }
        }

        public IList<PartChoiceViewModel_FileBased> SelectedItems
        {
            get { return selectedItems; }
            set { Set(ref selectedItems, value); }
        }

        /// <summary>
        /// Deletes all loaded part choices
        /// </summary>
        public void Reset()
        {
            // Leaves Items and SelectedItems null until AssignItems runs again.
            Items = null;
            SelectedItems = null;
        }

        /// <summary>
        /// For file based part choices the root component is needed.
        /// </summary>
        public IComponentDefinition Component { get; set; }

        /// <summary>
        /// For file based part choices for loading the root component.
        /// </summary>
        public IComponentLibraryDocument Document { get; set; }

        public void AssignItems(IEnumerable<PartChoiceViewModel_FileBased> newItems)
        {
            // Enumerating the sequence here is what creates the view models when it comes from the
            // CreatePartChoiceViewModels iterator. The selection starts as an empty list, not
            // null.
            Items = new ObservableCollection<PartChoiceViewModel_FileBased>(newItems);
            SelectedItems = new List<PartChoiceViewModel_FileBased>();
        }

        public void AddItem(PartChoice partChoice, ManufacturerPart part)
        {
            // RequiredPartChoice is used for component variations but for some reason also used for part choices.
            var requiredPartChoice = Document.CreateRequiredPartChoice();
            requiredPartChoice.SetIsInternalID(false);
            requiredPartChoice.SetVisible(true);
            // The name must not clash with existing required part choices; for example, "Part
            // Choice 1" and "Part Choice 2" already present yield "Part Choice 3".
            requiredPartChoice.SetName(GetUniqueRequiredPartChoiceName());
            // The required part choice is registered in the component set before the part choice
            // data below refers to it.
            Document.GetComponentSet().RequiredPartChoices().Add(requiredPartChoice);

            // the part choice data stores the required part choice
            var partChoiceData = Document.CreatePartChoiceData();
            partChoiceData.SetDescription(partChoice.Description);
            partChoiceData.SetManufacturerName(partChoice.Manufacturer);
            partChoiceData.SetMPN(partChoice.PartNumber);
            partChoiceData.SetPartID(partChoice.PartId);
            partChoiceData.SetPartChoiceType(4);
            partChoiceData.SetPartSourceGUID(partChoice.PartSourceGuid);
            partChoiceData.SetRequiredPartChoice(requiredPartChoice);

            // required part choice and part choice data are both stored in lists on the component. 
            // PartChoice knows about a part choice which combines both requiredPartChoice and partChoiceData
            // the information is stored in the component's part choice list
            Component.GetPartChoiceDatas().Add(partChoiceData);

            // without setting changed the part choice is not persisted.
            Component.SetPartChoiceListChanged(true);

            // mark document as changed to show datamanger icon
            Document.SetModified(true);

            // refresh component to enable undo
            Document.Refresh(new System.Text.StringBuilder());
        }

        public void RemoveItems(IEnumerable<PartChoiceViewModel_FileBased> items)
        {
            // Deferred query: Contains re-enumerates the given items for each index checked below.
            var toDeletePartChoices = items
                .Select(i => i.Data);

            // deleting a RequiredPartChoice would remove its corresponding PartChoiceData
            // The list GetPartChoiceDatas is sorted by name. 
            // The index of the item may change while deleting.
            IPartChoiceDataList partChoceDatas = Component.GetPartChoiceDatas();
            // Walking from the last index down means a deletion at i shifts only entries already
            // visited. For example, with three entries, deleting index 2 and then index 0 is safe.
            for (int i = partChoceDatas.Count() - 1; i >= 0; i--)
            {
                // An entry is deleted when it equals the Data of one of the given view models.
                if (toDeletePartChoices.Contains(partChoceDatas.Get(i)))
                {
                    partChoceDatas.Delete(i);
                }
            }

            // without setting changed the part choice is not persisted.
            Component.SetPartChoiceListChanged(true);

            // mark document as changed to show data manager icon
            Document.SetModified(true);

            // refresh component to enable undo
            Document.Refresh(new System.Text.StringBuilder());
        }

        public override async Task<bool> LoadDataAsync(CancellationToken cancellationToken, bool withDynamicLoading = false)
        {
            try
            {
                // Checked before any state changes, so a cancelled call leaves the current items
                // untouched.
                cancellationToken.ThrowIfCancellationRequested();

                IsLoading = true;

                // Clears the old items first, so an exception below leaves Items null.
                Reset();

                var data = Component.GetPartChoiceDatas();
                // Each loader is invoked while AssignItems enumerates the sequence, so
                // GetDynamicDataLoader runs up to its first await at that point, whatever the
                // value of withDynamicLoading.
                var partChoices = CreatePartChoiceViewModels(
                    data,
                    this.GetDynamicDataLoader);

                AssignItems(partChoices);

                // A cancellation here keeps the newly assigned items but skips dynamic loading.
                cancellationToken.ThrowIfCancellationRequested();

                if (withDynamicLoading)
                {
                    // Runs the loop off the calling thread. If the token is already cancelled
                    // before the task starts, the task is cancelled and the await throws.
                    await Task.Factory
                        .StartNew(StartLoadingDynamicData, cancellationToken)
                        .ConfigureAwait(true);
                }

                return true;
            }
            finally
            {
                // Cleared on every exit path, including cancellation and exceptions.
                IsLoading = false;
            }
        }

        public async Task UpdateDataAsync()
        {
            await Task.Run(() =>
            {
                try
                {
                    IsLoading = true;
                }
                finally
                {
                    IsLoading = false;
                }
            })
            .ConfigureAwait(true);
        }

        /// <summary>
        /// Specification maps to Specification, Supplier and Internal both map to DxpCompanyVault,
        /// and any other type maps to Unknown.
        /// </summary>
        private static PartProviderType GetPartProviderType(TPartChoiceType partChoiceType)
        {
            switch (partChoiceType)
            {
                case TPartChoiceType.Specification:
                    return PartProviderType.Specification;
                case TPartChoiceType.Supplier:
                case TPartChoiceType.Internal:
                    return PartProviderType.DxpCompanyVault;
                default:
                    return PartProviderType.Unknown;
            }
        }

        private void StartLoadingDynamicData()
        {
            // Iterates a snapshot, so replacing or changing Items during the loop does not break
            // enumeration.
            foreach (var part in Items.ToList())
            {
                part.StartLoadingDynamicData();
            }
        }

        /// <summary>
        /// Picks the lowest free number. If only "Part Choice 2" exists, it returns "Part Choice
        /// 1".
        /// </summary>
        private string GetUniqueRequiredPartChoiceName()
        {
            var nameStrg = "Part Choice ";
            var counter = 1;
            var propName = nameStrg + counter;

            var list = Document.GetComponentSet().RequiredPartChoices();
            var nameList = new HashSet<string>();
            for (int i = 0; i < list.Count(); i++)
            {
                nameList.Add(list.Get(i).GetName());
            }
            while (nameList.Contains(propName))
            {
                propName = nameStrg + (++counter);
            }
            return propName;
        }

        private async Task<PartChoiceDynamicDataItem> GetDynamicDataLoader(IPartChoiceData partChoiceData)
        {
            // No request is made without a part manager, a manufacturer name and an MPN; the
            // caller then gets a null result.
            if (PartManager == null || string.IsNullOrEmpty(partChoiceData.GetManufacturerName())
                || string.IsNullOrEmpty(partChoiceData.GetMPN()))
            {
                return null;
            }

            // The stored integer type is cast to TPartChoiceType to pick the provider.
            PartProviderType providerType = GetPartProviderType((TPartChoiceType)partChoiceData.GetPartChoiceType());
            var request = new PartsRequest
            {
                Descriptor = new PartDescriptor(partChoiceData.GetManufacturerName(), partChoiceData.GetMPN()),
                ProviderInfo = new PartProviderInfo(string.Empty, partChoiceData.GetPartSourceGUID(), providerType)
            };
            // These options ask the part manager for supplier parts, prices and stock levels
            // together with the part.
            request.Options.Add("IncludeSupplierParts");
            request.Options.Add("IncludeSupplierPrices");
            request.Options.Add("IncludeSupplierStocks");
            // ConfigureAwait(false) lets the rest of the method continue on a thread-pool thread.
            var result = await PartManager
                .GetAsync(request)
                .ConfigureAwait(false);

            // Only the first manufacturer part is used. A null result or list passes null on to
            // GetPartChoiceDynamicData.
            var firstSupplierPart = result?.ManufacturerParts?.FirstOrDefault();

            return GetPartChoiceDynamicData(firstSupplierPart);
        }

        private IEnumerable<PartChoiceViewModel_FileBased> CreatePartChoiceViewModels(IPartChoiceDataList partChoiceDataList, Func<IPartChoiceData, Task<PartChoiceDynamicDataItem>> dynamicDataLoader)
        {
            for (int i = 0; i < partChoiceDataList.Count(); i++)
            {
                // The loader task is created here and the Lazy only hands back this already
                // started task.
                var loader = dynamicDataLoader(partChoiceDataList.Get(i));
                yield return new PartChoiceViewModel_FileBased(Document, Component, partChoiceDataList.Get(i), new Lazy<Task<PartChoiceDynamicDataItem>>(() => loader));
            }
        }
    }
}
