/*
 * Builds supplier-part rows for the supply chain views from a SupplierLinkPresentation.
 * SupplierPartViewModel exposes the supplier's name, part number and URL, and fills an observable
 * list of price-break rows from the converted price breaks. Long lists are cut to a set length
 * with a "Show more" command row. That row and the matching "Show less" row both rebuild the list
 * through the same method, switching between short and full mode.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.SupplyChain.Views.ViewModels.SupplierParts
{
    /// <summary>
    /// A price-break row that runs an action instead of showing a quantity and price.
    /// UpdatePriceBreaks uses it for the show more and show less toggles.
    /// </summary>
    public class PriceBreakCommandItemViewModel : PriceBreakViewModel
    {
        public PriceBreakCommandItemViewModel(string title, System.Action commandAction) : base(title)
        {
            this.Command = new SimpleCommand(commandAction);
        }

        public System.Windows.Input.ICommand Command { get; }
    }

    public class PriceBreakViewModel
    {
        public PriceBreakViewModel(string title)
        {
            Title = title;
        }

        public PriceBreakViewModel(int quantity, decimal price, string title) : this(title)
        {
            Quantity = quantity;
            Price = price;
        }

        public string Title { get; }

        public int Quantity { get; }

        public decimal Price { get; }
    }

    public class SupplierPartListViewModel : NotifyPropertyChangedBase
    {
        public SupplierPartListViewModel(List<SupplierPartViewModel> supplierParts)
        {
            SupplierParts = supplierParts;
        }

        public List<SupplierPartViewModel> SupplierParts { get; }
    }

    public class SupplierPartViewModel : NotifyPropertyChangedBase
    {
        public SupplierLinkPresentation Data{get;}
        public ManufacturerPart PartData { get; }
        public string SupplierName => Data.Source.SupplierName;

        public string SupplierPartNoText => Data.Source.SupplierPartNumber;

        public string SupplierPartUrl => Data.Source.SupplierUrl;

        public ObservableCollectionEx<PriceBreakViewModel> PriceBreaks { get; } =
            new ObservableCollectionEx<PriceBreakViewModel>();

        public SupplierLinkAttentionedValue OverallStatus => Data.OverallStatus;

        public System.Windows.Input.ICommand NavigateToSupplierPartCommand { get; }

        public int PriceBreakShortListLength { get; private set; }
        public PartProviderType ProviderType { get; private set; }

        public virtual bool IsSelected { get; set; }

        private IList<PriceBreak> PriceBreaksSource { get; }

        public SupplierPartViewModel(SupplierLinkPresentation data, ManufacturerPart partData, PartProviderType partProviderType, int priceBreakShortListLength = 5)
        {
            Data = data;
            PriceBreakShortListLength = priceBreakShortListLength;
            // data must not be null here, since it is dereferenced. When it carries no converted
            // price breaks, the list stays empty.
            PriceBreaksSource = data.ConvertedPriceBreaks;
            ProviderType = partProviderType;
            this.PartData = partData;

            if (PriceBreaksSource != null)
            {
                UpdatePriceBreaks(true);
            }

            NavigateToSupplierPartCommand = new SimpleCommand(GoToSupplierPartUrl, CanGoToSupplierPartUrl);
        }

        private void UpdatePriceBreaks(bool makeShortList)
        {
            var max = PriceBreakShortListLength;
            // Each call rebuilds every row from the source, titled "quantity @ price", with the
            // price converted to double for currency formatting.
            var priceBreaks = PriceBreaksSource
                .Select(item =>
                    new PriceBreakViewModel(item.Quantity, item.Price, $"{item.Quantity} @ {System.Convert.ToDouble(item.Price).FormatWithCurrencySign(item.Currency)}"))
                .ToList();
            // With a limit of 5 and 8 breaks, the short list holds the first 4 plus a "Show more"
            // row, 5 rows in all. The full list holds all 8 plus "Show less". With exactly 5
            // breaks, no toggle row is added in either mode.
            if (makeShortList && priceBreaks.Count > max)
            {
                priceBreaks = priceBreaks.Take(max - 1).ToList();
                priceBreaks.Add(new PriceBreakCommandItemViewModel("Show more", () => { UpdatePriceBreaks(false); }));
            }
            else if (!makeShortList && priceBreaks.Count > max)
            {
                priceBreaks.Add(new PriceBreakCommandItemViewModel("Show less", () => { UpdatePriceBreaks(true); }));
            }

            // The existing collection instance, which has no setter, is updated in place rather
            // than replaced.
            PriceBreaks.ReplaceAll(priceBreaks);
        }

        private void GoToSupplierPartUrl()
        {
            UriUtils.NavigateUrl(SupplierPartUrl);
        }

        /// <summary>
        /// Enables the navigation command only when the supplier URL is non-empty.
        /// </summary>
        private bool CanGoToSupplierPartUrl()
        {
            return !string.IsNullOrEmpty(SupplierPartUrl);
        }
    }
}
