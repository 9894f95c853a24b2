using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    public partial class ComponentSupplyChainViewModel
    {
        /// <summary>
        /// One row per supplier link of every part of the component's supply chain.
        /// </summary>
        private static ObservableCollectionEx<ManufacturerSupplierLinkViewModel> Convert(PartsResult response)
        {
            var parts = response?.ManufacturerParts ?? Enumerable.Empty<ManufacturerPart>();
            return new ObservableCollectionEx<ManufacturerSupplierLinkViewModel>(
                parts.Select(ManufacturerPartViewModel.Create).SelectMany(part => part.SupplyItems.Select(item => new ManufacturerSupplierLinkViewModel(part, item))));
        }
    }
}
