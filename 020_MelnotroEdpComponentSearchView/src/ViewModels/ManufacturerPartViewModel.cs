/*
 * Builds the component-search view model for one manufacturer part from its DTO. It copies the
 * display fields and turns the supplier links into a presented list of supplier part view models.
 * The stock total and unit price come from the summary produced alongside that list.
 */
using System.Linq;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Services;
using Melnotro.SupplyChain.Views.ViewModels;
using Melnotro.SupplyChain.Views.ViewModels.SupplierParts;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ManufacturerPartViewModel : Melnotro.SupplyChain.Views.ViewModels.ManufacturerPartViewModel
    {
        private bool isSupplyInfoShown;

        public ManufacturerPartViewModel(ManufacturerPart dto)
        {
            ProductPictureUrl = dto.ImageUrl;
            
            MPN = dto.PartNumber;
            
            ManufacturerName = dto.Manufacturer;
            
            Description = dto.Description;
            
            // DatasheetUrls may be null; then, or when it is empty, DatasheetUrl stays null. Only
            // the first URL is kept.
            DatasheetUrl = dto.DatasheetUrls?.FirstOrDefault();
            
            // Counts the raw supplier links, so it may differ from the number of rows in
            // SupplierPartsView, which come from the presentation manager's output.
            SolutionCount = dto.SupplierLinks.Count;
            
            LifecycleStatus = new LifecycleStatusViewModel(dto.LifecycleStatusId);

            var manager = new SupplierLinksPresentationManager();
            // One call returns both the presented links and, through the out parameter, the
            // summary used below, so both reflect the current PresentationOptions.
            var supplierLinks = manager.GetPresentationAndSummary(dto.SupplierLinks, PresentationOptions.Current, out var statusSummary);
            var supplierPartViewModels = supplierLinks.Select(item =>
                    new SupplierPartViewModel(item, dto, dto.ProviderInfo?.SourceType ?? PartProviderType.Unknown, 4))
                .ToList();
            
            SupplierPartsView = new SupplierPartListViewModel(supplierPartViewModels);

            // With no supplier rows, the stock and price properties are not assigned here and keep
            // whatever the base class gives them.
            if (supplierPartViewModels.Any())
            {
                TotalStockValue = statusSummary.TotalAvailableQuantity;

                PriceValue = statusSummary.UnitPrice;
            }
        }
        
        public override bool IsSupplyInfoShown
        {
            get => isSupplyInfoShown;
            set => Set(ref isSupplyInfoShown, value);
        }

        /// <summary>
        /// Follows the supplier list built in the constructor, so supply info can be offered only
        /// when at least one supplier row exists.
        /// </summary>
        public override bool CanShowSupplyInfo => SupplierPartsView.SupplierParts.Any();

        public SupplierPartListViewModel SupplierPartsView { get; }
    }
}
