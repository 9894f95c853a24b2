/*
 * Summarises the cheapest usable part choice of a supply-chain view model as lifecycle status,
 * unit price and stock. Update runs at construction and on each SupplyChainDataLoaded event. It
 * moves the PropertyChanged subscriptions from the previous part-choice collection to the current
 * one and recomputes the summary. While a choice's dynamic data is loading or parsing, the summary
 * shows as loading, and each successful load triggers a recompute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.ViewModels
{
    public class StockAndPriceViewModel_IPP : NotifyPropertyChangedBase
    {
        private readonly SupplyChainViewModel_IPP supplyChainViewModel;

        private IReadOnlyCollection<PartChoiceViewModelBase> partChoices;
        private AttentionedValue stock;
        private AttentionedValue unitPrice;
        private LifecycleStatusViewModel lifecycleStatus;
        private bool hasResult;
        private bool isLoading;

        /// <summary>
        /// Guards Update so that the unsubscribe, swap and subscribe steps of two concurrent calls
        /// don't interleave.
        /// </summary>
        private readonly object updateLock = new object();

        public StockAndPriceViewModel_IPP(SupplyChainViewModel_IPP supplyChainViewModel)
        {
            this.supplyChainViewModel = supplyChainViewModel;

            Update();

            supplyChainViewModel.SupplyChainDataLoaded += Update;
        }

        public AttentionedValue Stock
        {
            get { return stock; }
            set { Set(ref stock, value); }
        }

        public AttentionedValue UnitPrice
        {
            get { return unitPrice; }
            set { Set(ref unitPrice, value); }
        }

        public LifecycleStatusViewModel LifecycleStatus
        {
            get { return lifecycleStatus; }
            set { Set(ref lifecycleStatus, value); }
        }

        public bool HasResult
        {
            get { return hasResult; }
            set { Set(ref hasResult, value); }
        }

        public bool IsLoading
        {
            get { return isLoading; }
            set { Set(ref isLoading, value); }
        }

        public void Update()
        {
            lock (updateLock)
            {
                // Unsubscribing from the old collection first keeps handlers from stacking up when
                // the same choices come back, and stops stale collections from driving this
                // summary.
                UnSubscribeOnDynamicDataChanged();

                partChoices = supplyChainViewModel.ComponentPartChoices?.Items;

                // With no part choices, nothing is subscribed and the values shown before are left
                // in place.
                if (partChoices == null)
                    return;

                SubscribeOnDynamicDataChanged();

                UpdateMinPricedPartChoice();
            }
        }

        private void SubscribeOnDynamicDataChanged()
        {
            if (partChoices == null)
                return;

            foreach (var choice in partChoices)
                choice.DynamicData.PropertyChanged += DynamicData_PropertyChanged;
        }

        private void UnSubscribeOnDynamicDataChanged()
        {
            if (partChoices == null)
                return;

            foreach (var choice in partChoices)
                choice.DynamicData.PropertyChanged -= DynamicData_PropertyChanged;
        }

        private void DynamicData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(PartChoiceDynamicDataViewModel.State))
                return;

            if (!(sender is PartChoiceDynamicDataViewModel dynamicDataViewModel))
                return;

            // Any other state leaves the summary unchanged.
            switch (dynamicDataViewModel.State)
            {
                case LoaderState.Parsing:
                case LoaderState.Loading:
                    IsLoading = true;
                    HasResult = false;
                    break;

                case LoaderState.Success:
                    UpdateMinPricedPartChoice();
                    break;
            }
        }

        private void UpdateMinPricedPartChoice()
        {
            if (partChoices == null)
                return;

            PartChoiceViewModelBase minPricedPartChoice = null;

            // The selection runs synchronously on the UI dispatcher; if there is no dispatcher it
            // never runs, and the "No part choices" branch is taken.
            Application.Current.Dispatcher?.Invoke(() =>
            {
                // Choices with a total stock of at least 1 sort ahead of all others, then by price
                // converted to USD. For example, a 2 EUR choice with no stock loses to a 5 USD
                // choice with 10 in stock, while among in-stock choices the lower converted price
                // wins.
                minPricedPartChoice = partChoices
                    .Where(c => IsPriceValid(c.PriceValue.GetValueOrDefault().Amount))
                    .OrderBy(c => c.TotalStockValue >= 1 ? 0 : int.MaxValue)
                    .ThenBy(c => GetDefaultCurrencyValue(c.PriceValue.GetValueOrDefault()))
                    .FirstOrDefault();
            });

            if (minPricedPartChoice != null)
            {
                var price = minPricedPartChoice.PriceValue.GetValueOrDefault();

                LifecycleStatus = minPricedPartChoice.LifecycleStatus;
                // The chosen entry has already passed IsPriceValid, so its price is shown at Info
                // level; a null formatted price becomes an empty string.
                UnitPrice = new AttentionedValue(price.Format() ?? "", IsPriceValid(price.Amount) ? AttentionLevel.Info : AttentionLevel.Error, "Minimal unit price");
                Stock = minPricedPartChoice.TotalStock;
            }
            else
            {
                LifecycleStatus = new LifecycleStatusViewModel("No part choices", AttentionLevel.Error, "No part choices");
                UnitPrice = new AttentionedValue("No prices", AttentionLevel.Error, "No price info available");
                Stock = null;
            }

            IsLoading = false;
            // HasResult is false whenever the supply chain reports that it is not available, even
            // if a choice was found.
            HasResult = !supplyChainViewModel.IsNotAvailable;
        }

        private double GetDefaultCurrencyValue(MoneyValue moneyValue)
        {
            var defaultCurrencyCode = "USD";
            var referenceUnitPrice = moneyValue.Amount;

            // A failed conversion yields 0, which makes that choice sort as the cheapest within
            // its stock group.
            SupplyChainEntry.EnsureVaultsInitialized();
            var defaultCurrencyValue = SupplyChainEntry.Instance.CurrencyManager.Convert((decimal)referenceUnitPrice, moneyValue.CurrencyCode, defaultCurrencyCode);
            return (double)(defaultCurrencyValue ?? 0.0M);
        }

        private bool IsPriceValid(double priceValue)
        {
            // Rejects NaN, infinities, zero and negatives (anything not above 1E-16); e.g. 0.0 is
            // invalid and 0.01 is valid.
            return !double.IsNaN(priceValue) && !double.IsInfinity(priceValue) && priceValue > 1E-16;
        }
    }
}
