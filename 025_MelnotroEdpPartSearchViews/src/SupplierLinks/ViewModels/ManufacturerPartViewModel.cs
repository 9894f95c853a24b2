/*
 * Wraps a ManufacturerPart DTO as a manufacturer-part view model for the supplier-links list.
 * Create stores the DTO and turns its supplier links into SupplyItemViewModel entries through the
 * presentation manager, using the current presentation options. It then copies the DTO's display
 * fields onto the inherited properties and switches rank editing off.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels
{
    public class ManufacturerPartViewModel : Melnotro.SupplyChain.Views.ViewModels.ManufacturerPartViewModel
    {
        private ManufacturerPart data;
        private ObservableCollection<SupplyItemViewModel> supplyItems;

        private static Melnotro.SupplyChain.Views.Services.ISupplierLinksPresentationManager PresentationManager
        {
            get { return ServiceFactory.Instance.GetSupplierLinksPresentationManager(); }
        }

        public ManufacturerPart Data
        {
            get { return data; }
            set { Set(ref data, value); }
        }

        public ObservableCollection<SupplyItemViewModel> SupplyItems
        {
            get { return supplyItems; }
            private set { Set(ref supplyItems, value); }
        }

        /// <summary>
        /// The part must not be null, since Convert and Initialize both read it; Initialize runs
        /// after Data is set because it reads the backing field.
        /// </summary>
        public static ManufacturerPartViewModel Create(ManufacturerPart manufacturerPart)
        {
            var manufacturerPartViewModel = new ManufacturerPartViewModel
            {
                Data = manufacturerPart,
                SupplyItems = Convert(manufacturerPart)
            };

            manufacturerPartViewModel.Initialize();

            return manufacturerPartViewModel;
        }

        private static ObservableCollection<SupplyItemViewModel> Convert(ManufacturerPart manufacturerPart)
        {
            var presentations = PresentationManager.GetPresentation(manufacturerPart.SupplierLinks, PresentationOptions.Current);

            // Each supply item gets the part's provider source type, or the enum's default when
            // ProviderInfo is null, and is marked as coming from the database.
            return new ObservableCollection<SupplyItemViewModel>(presentations.Select(item => new SupplyItemViewModel(item, manufacturerPart, manufacturerPart.ProviderInfo?.SourceType ?? default, (int)Source.Database)));
        }

        private void Initialize()
        {
            ManufacturerName = data.Manufacturer;
            MPN = data.PartNumber;
            Description = data.Description;
            // Only the first datasheet URL is shown; a null or empty list gives null.
            DatasheetUrl = data.DatasheetUrls?.FirstOrDefault();
            LifecycleStatus = new LifecycleStatusViewModel(data.LifecycleStatusId);
            ProductPictureUrl = data.ImageUrl;

            CanEditRank = false;
        }
    }
}
