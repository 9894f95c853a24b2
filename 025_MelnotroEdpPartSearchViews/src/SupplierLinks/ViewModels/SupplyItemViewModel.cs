/*
 * A supplier-part view model whose selection changes are broadcast. When IsSelected actually
 * changes value, it sends itself on the shared default messenger under the
 * "MessageActionSupplyItemSelected" token, so listeners elsewhere can react without holding a
 * reference to it.
 */
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using DevExpress.Mvvm;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.ViewModels.SupplierParts;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    public class SupplyItemViewModel : SupplierPartViewModel
    {
        public SupplyItemViewModel(SupplierLinkPresentation data, ManufacturerPart partData, PartProviderType partProviderType, int priceBreakShortListLength) : base(data, partData, partProviderType, priceBreakShortListLength)
        {
        }

        private bool isSelected;
        public override bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Sending only when Set reports a change avoids repeat messages for an unchanged
                // value.
                if (Set(ref isSelected, value))
                {
                    Messenger.Send(this, "MessageActionSupplyItemSelected");
                }
            }
        }

        /// <summary>
        /// Read once per instance from Common.Messenger.DefaultMessenger at construction.
        /// </summary>
        private IMessenger Messenger { get; } = Common.Messenger.DefaultMessenger;
    }
}
