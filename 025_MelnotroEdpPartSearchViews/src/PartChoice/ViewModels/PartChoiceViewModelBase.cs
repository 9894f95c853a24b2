/*
 * Base row view model for one part choice. It extends the manufacturer-part row with a
 * system-controlled rank and supply data that arrives later. Subclasses attach a
 * PartChoiceDynamicDataViewModel and subscribe DynamicDataOnPropertyChanged to it. When Data
 * arrives, the row copies description, image, datasheet, lifecycle, supplier parts, price and
 * stock from it. The row then raises change notifications for all of these, including the derived
 * Priority, and fires DynamicDataChanged. Rank reads and writes go straight to SystemRank, which
 * subclasses back with their stored data.
 */
namespace Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    using Melnotro.Controls.Wpf;
    using Melnotro.Edp.PartSearch.Engine.Interfaces;
    using Melnotro.Edp.SupplyChain.Contracts;
    using Melnotro.Edp.SupplyChain.Contracts.Dto;
    using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
    using Melnotro.SupplyChain.Views;
    using Melnotro.SupplyChain.Views.Dto.SupplierParts;
    using Melnotro.SupplyChain.Views.Services;
    using Melnotro.SupplyChain.Views.ViewModels;
    using Melnotro.SupplyChain.Views.ViewModels.SupplierParts;

    public class PartChoiceViewModelBase : ManufacturerPartViewModel
    {
        /// <summary>
        /// Shared by all rows and fetched once, when the type is first initialised.
        /// </summary>
        private static readonly ISupplierLinksPresentationManager PresentationManager = ServiceFactory.Instance.GetSupplierLinksPresentationManager();
        private bool isSupplyInfoShown;

        public PartChoiceDynamicDataViewModel DynamicData { get; protected set; }

        public override RankMode RankMode
        {
            get
            {
                return RankMode.SystemController;
            }
        }

        public override int Rank
        {
            get
            {
                return this.SystemRank;
            }

            set
            {
                this.SystemRank = value;
            }
        }

        public override bool CanClearRank
        {
            get
            {
                // True only for positive ranks; a rank of 0 gives false.
                return this.SystemRank > 0;
            }
        }

        public override bool IsSupplyInfoShown
        {
            get
            {
                // The null-conditional chain makes the comparison false when there are no supplier
                // parts, so the flag alone never shows an empty panel.
                return this.isSupplyInfoShown && this.SupplierParts?.SupplierParts?.Count > 0;
            }

            set
            {
                this.isSupplyInfoShown = value;
                this.OnPropertyChanged(nameof(this.IsSupplyInfoShown));
            }
        }

        /// <summary>
        /// Built anew on each read from current values, so it reflects data loaded since the last
        /// read.
        /// </summary>
        public PartChoicePriority Priority
        {
            get
            {
                return new PartChoicePriority(
                                this.Rank,
                                this.LifecycleStatusId,
                                this.PriceValue.HasValue ? this.PriceValue.Value.Amount : 0.0,
                                this.TotalStockValue,
                                this.ManufacturerName);
            }
        }

        public SupplierPartListViewModel SupplierParts { get; private set; }

        public event Action DynamicDataChanged;

        public void StartLoadingDynamicData()
        {
            this.DynamicData?.Start();
        }

        protected void DynamicDataOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Data change matters; other loader notifications are ignored.
            if (e.PropertyName != nameof(PartChoiceDynamicDataViewModel.Data))
            {
                return;
            }

            // Data can be null when the supply lookup returns nothing, and then there is nothing
            // to display.
            var data = this.DynamicData.Data;
            if (data != null)
            {
                this.DisplayDynamicData(data);
            }

            // fire event
            this.DynamicDataChanged?.Invoke();
        }

        protected ManufacturerLifecycleStatusId LifecycleStatusId { get; set; }

        private void DisplayDynamicData(PartChoiceDynamicDataItem data)
        {
            this.Description = data.Part.Description;
            this.ProductPictureUrl = data.Part.ImageUrl;
            this.DatasheetUrl = data.Part.DatasheetUrls?.FirstOrDefault();
            this.LifecycleStatus = new LifecycleStatusViewModel(data.Part.LifecycleStatusId);
            this.LifecycleStatusId = data.Part.LifecycleStatusId;

            // When supplier links are hidden, SupplierParts keeps its previous value, which is
            // null for a fresh row.
            if (this.ShowSpnLinks)
            {
                this.SupplierParts = this.GetSupplierParts(data.Part);
            }

            // Yields 0 when there is no supplier-part list.
            this.SolutionCount = this.SupplierParts?.SupplierParts.Count ?? 0;

            if (data.SupplierSummary != null)
            {
                this.PriceValue = data.SupplierSummary.UnitPrice;
                this.TotalStockValue = data.SupplierSummary.TotalAvailableQuantity;
            }

            // Raising CanExecuteChanged is marshalled synchronously onto the application
            // dispatcher, whichever thread delivered the data.
            Application.Current.Dispatcher.Invoke(
                () =>
                {
                    ((RelayCommand<object>)this.NavigateToDatasheetCommand)?.RaiseCanExecuteChanged();
                }, DispatcherPriority.Normal);

            this.OnPropertiesChanged(
                nameof(this.Description),
                nameof(this.ProductPictureUrl),
                nameof(this.ProductPicture),
                nameof(this.DatasheetUrl),
                nameof(this.LifecycleStatus),

                // new properties after json creation
                nameof(this.SolutionCount),
                nameof(this.SupplierParts),
                nameof(this.PriceValue),
                nameof(this.DisplayPrice),
                nameof(this.TotalStockValue),
                nameof(this.TotalStock),

                // properties that are dependent on backend data gotten dynamically.
                nameof(this.Priority));
        }

        private SupplierPartListViewModel GetSupplierParts(ManufacturerPart part)
        {
            var presentations = PresentationManager.GetPresentation(
                part.SupplierLinks,
                PresentationOptions.Current);

            // A part without provider info is tagged with PartProviderType.None.
            var supplierParts = presentations.Select(item => new SupplierPartViewModel(item, part, part.ProviderInfo?.SourceType ?? PartProviderType.None)).ToList();

            return new SupplierPartListViewModel(supplierParts);
        }

        private void OnPropertiesChanged(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
            {
                this.OnPropertyChanged(propertyName);
            }
        }

        #region mix-in from NavigateToDatasheetViewModel, which is not elegant. because of multiple inheritance.

        private void OnDatasheetUrlChanged()
        {
            ((RelayCommand<object>)this.NavigateToDatasheetCommand)?.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
