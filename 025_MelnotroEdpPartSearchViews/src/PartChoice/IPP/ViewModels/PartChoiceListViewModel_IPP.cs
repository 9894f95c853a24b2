using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.PartChoice.IPP.ViewModels
{
    /// <summary>
    /// The part choices of one design component: from the vault for a library component, found
    /// by its supplier parameters for any other.
    /// </summary>
    public class PartChoiceListViewModel_IPP : PartChoiceListViewModelBase
    {
        private ObservableCollection<PartChoiceViewModel_VaultBased> items = new ObservableCollection<PartChoiceViewModel_VaultBased>();

        public DesignComponentDescriptorBase ComponentDescriptor { get; set; }

        public ObservableCollection<PartChoiceViewModel_VaultBased> Items
        {
            get => items;
            private set => Set(ref items, value);
        }

        public override async Task<bool> LoadDataAsync(CancellationToken cancellationToken, bool withDynamicLoading = false)
        {
            cancellationToken.ThrowIfCancellationRequested();
            IsLoading = true;
            try
            {
                var list = new PartChoiceListViewModel_VaultBased { ApplyChanges = false, IsEditable = IsEditable };
                var result = true;
                switch (ComponentDescriptor)
                {
                    case ManagedDesignComponentDescriptor managed:
                        list.VaultGuid = managed.VaultGuid;
                        list.ItemGuid = managed.ItemGuid;
                        result = await list.LoadDataAsync(cancellationToken).ConfigureAwait(true);
                        break;
                    case UnmanagedDesignComponentDescriptor unmanaged:
                        var manager = ServiceFactory.Instance.GetUnmanagedPartChoiceManager();
                        if (!manager.IsServiceAvailable())
                        {
                            result = false;
                            break;
                        }
                        var choices = await manager.GetPartChoicesForUnmanagedComponentAsync(unmanaged, cancellationToken).ConfigureAwait(true);
                        list.AssignItems(Enumerable.Empty<PartChoiceViewModel_VaultBased>());
                        foreach (var choice in choices.PartChoices)
                        {
                            list.AddItem(choice, ToPart(choice));
                        }
                        break;
                    default:
                        result = false;
                        break;
                }

                Items = list.Items ?? new ObservableCollection<PartChoiceViewModel_VaultBased>();
                if (result && withDynamicLoading)
                {
                    foreach (var item in Items)
                    {
                        item.StartLoadingDynamicData();
                    }
                }
                return result;
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// The manufacturer part a choice names, with the provider it came from.
        /// </summary>
        private static ManufacturerPart ToPart(Engine.Interfaces.PartChoice.PartChoice choice)
        {
            var provider = SupplyChainEntry.Instance.PartManager.PartProviders
                .FirstOrDefault(p => string.Equals(p.ProviderInfo.Guid, choice.PartSourceGuid, System.StringComparison.OrdinalIgnoreCase));
            return new ManufacturerPart
            {
                Id = choice.PartId,
                ProviderInfo = provider?.ProviderInfo,
                Manufacturer = choice.Manufacturer,
                PartNumber = choice.PartNumber,
                Description = choice.Description
            };
        }
    }
}
