/*
 * Pairs one manufacturer part with one of its supply items, so that a single list entry carries
 * both; both references are set once in the constructor and never change.
 */
using Melnotro.Common.Wpf.Extensions;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.CommonTypes;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    public class ManufacturerSupplierLinkViewModel : NotifyPropertyChangedBase
    {
        public ManufacturerSupplierLinkViewModel(ManufacturerPartViewModel part, SupplyItemViewModel supplyItem)
        {
            Part = part;
            SupplyItem = supplyItem;
        }

        public ManufacturerPartViewModel Part { get; }

        public SupplyItemViewModel SupplyItem { get; }
    }
}
