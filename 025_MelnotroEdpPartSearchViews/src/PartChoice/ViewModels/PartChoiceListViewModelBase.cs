using System.Threading;
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    /// <summary>
    /// A list of part choices that loads itself; whether choices can be picked and re-ranked, and
    /// whether a load is running.
    /// </summary>
    public abstract class PartChoiceListViewModelBase : NotifyPropertyChangedBase
    {
        private bool isEditable;
        private bool isSelectable;
        private bool isLoading;
        private bool isDynamicDataLoading;

        public bool IsEditable
        {
            get => isEditable;
            set => Set(ref isEditable, value);
        }

        public bool IsSelectable
        {
            get => isSelectable;
            set => Set(ref isSelectable, value);
        }

        public bool IsLoading
        {
            get => isLoading;
            protected set => Set(ref isLoading, value);
        }

        /// <summary>
        /// Supplier data (stock, prices) of the choices is being fetched.
        /// </summary>
        public bool IsDynamicDataLoading
        {
            get => isDynamicDataLoading;
            protected set => Set(ref isDynamicDataLoading, value);
        }

        /// <summary>
        /// False when the source of the choices is not available.
        /// </summary>
        public abstract Task<bool> LoadDataAsync(CancellationToken cancellationToken, bool withDynamicLoading = false);

        public Task<bool> LoadDataAsync(bool withDynamicLoading)
        {
            return LoadDataAsync(CancellationToken.None, withDynamicLoading);
        }

        /// <summary>
        /// The supply chain's part manager, null before the supply chain is set up.
        /// </summary>
        protected IPartManager PartManager => SupplyChainEntry.Instance?.PartManager;

        /// <summary>
        /// A part with the summary of its supplier offers (best price, total stock); null for no
        /// part.
        /// </summary>
        protected static PartChoiceDynamicDataItem GetPartChoiceDynamicData(ManufacturerPart part)
        {
            if (part == null)
            {
                return null;
            }

            ServiceFactory.Instance.GetSupplierLinksPresentationManager()
                .GetPresentationAndSummary(part.SupplierLinks ?? new System.Collections.Generic.List<SupplierPart>(), PresentationOptions.Current, out var summary);
            return new PartChoiceDynamicDataItem(part, summary);
        }
    }
}
