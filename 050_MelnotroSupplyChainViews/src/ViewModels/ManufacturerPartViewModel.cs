/*
 * Presents one manufacturer part in the WPF supply chain views. The caller fills the plain data
 * properties, and derived properties turn stock, price, risk and rank into display text, attention
 * levels and tooltips. Setting DatasheetUrl or ProductPictureUrl updates the matching tooltip, and
 * for the picture also its URI, with change notifications. ProductPicture loads its image
 * asynchronously and notifies again on the UI dispatcher once the image arrives. Rank lets a
 * user-set value override a system value, and the two commands open the part page or the datasheet
 * through UriUtils.
 */
using System;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.SupplyChain.Views.ViewModels
{
    public class ManufacturerPartViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Captured once from Application.Current when the type is first used, so a WPF Application
        /// must already exist by then. The image callback uses it to raise notifications on the UI
        /// thread.
        /// </summary>
        private static readonly Dispatcher Dispatcher = System.Windows.Application.Current.Dispatcher;
        private string datasheetUrl;
        private string datasheetToolTip;
        private string productPictureUrl;
        private bool showSpnLinks;

        public virtual bool CanEditRank { get; set; } = true;

        public ManufacturerPartViewModel()
        {
            NavigateToDatasheetCommand = new SimpleCommand(NavigateToDatasheet, CanNavigateToDatasheet, false);
            NavigateToPartCommand = new SimpleCommand(NavigateToPart);
            ShowSpnLinks = true;
        }

        #region Base PartData Fields

        public string ManufacturerName { get; set; }

        public string MPN { get; set; }

        public string PartNoText
        {
            get { return ManufacturerName + " " + MPN; }
        }

        public string Description { get; set; }

        public LifecycleStatusViewModel LifecycleStatus { get; protected set; }

        public int TotalStockValue { get; set; }

        public virtual int RequiredQuantity { get; set; }

        public virtual AttentionedValue TotalStock
        {
            get
            {
                var toolTip = $"Minimum available stock {TotalStockValue.FormatQuantity()}";
                // Stock is flagged when it is below the required quantity or is zero. For example,
                // 50 in stock with 100 required gives Attention, and 0 in stock gives Attention
                // even when nothing is required.
                var level = TotalStockValue < RequiredQuantity || TotalStockValue == 0
                    ? AttentionLevel.Attention
                    : AttentionLevel.Good;
                if (RequiredQuantity > 0)
                {
                    toolTip += $", {RequiredQuantity.FormatQuantity()} pcs. required.";
                }

                return new AttentionedValue(TotalStockValue.FormatQuantityK(), level, toolTip);
            }
        }

        public MoneyValue? PriceValue { get; set; }

        public virtual AttentionedValue DisplayPrice
        {
            get
            {
                // A missing price, or an amount of zero or less, shows as "-" at Critical level
                // with a "No price" tooltip.
                if (PriceValue.HasValue && PriceValue.Value.Amount > 0)
                {
                    return new AttentionedValue(PriceValue.Value.Format(), AttentionLevel.Good, null);
                }

                return new AttentionedValue("-", AttentionLevel.Critical, "No price");
            }
        }

        public RiskLevel SupplyChainRisk { get; set; }

        public string SupplyChainRiskText
        {
            get
            {
                // Low risk yields an empty string, and any value outside the three known levels
                // yields the fallback text.
                switch (SupplyChainRisk)
                {
                    case RiskLevel.Low:
                        return "";
                    case RiskLevel.Medium:
                        return "Warning";
                    case RiskLevel.High:
                        return "Critical Risk";
                    default:
                        return "Unknown risk level";
                }
            }
        }

        public string SupplyChainRiskComment { get; set; }

        protected virtual int UserRank { get; set; }

        protected virtual int SystemRank { get; set; }

        /// <summary>
        /// A user rank of zero or less counts as unset, so the system rank applies.
        /// </summary>
        public virtual RankMode RankMode => UserRank <= 0 ? RankMode.System : RankMode.User;

        public string ProductPictureUrl
        {
            get { return productPictureUrl; }
            protected set
            {
                // The work runs only when Set reports a change. TryCreate leaves the URI null for
                // a relative or malformed string, and the tooltip is derived from that URI. Both
                // derived properties have private setters that do not notify, hence the explicit
                // RaisePropertyChanged calls.
                if (Set(ref productPictureUrl, value))
                {
                    Uri uri;
                    Uri.TryCreate(value, UriKind.Absolute, out uri);
                    ProductPictureUri = uri;
                    ProductPictureToolTip = DatasheetTooltipHelper.GetTooltip(uri);
                    RaisePropertyChanged(nameof(ProductPictureUri));
                    RaisePropertyChanged(nameof(ProductPictureToolTip));
                }
            }
        }

        public Uri ProductPictureUri { get; private set; }

        /// <summary>
        /// Each read asks CachedImages for the image. When the asynchronous load finishes, the
        /// callback raises PropertyChanged for ProductPicture on the UI dispatcher, so bindings
        /// read this getter again.
        /// </summary>
        public System.Windows.Media.ImageSource ProductPicture => CachedImages
            .FromUrlAsync(ProductPictureUri, () =>
            {
                Dispatcher.Invoke(() => OnPropertyChanged(nameof(ProductPicture)));
            });

        public string ProductPictureToolTip { get; private set; }

        public SimpleCommand NavigateToPartCommand { get; }

        public SimpleCommand NavigateToDatasheetCommand { get; }

        public string DatasheetUrl
        {
            get { return datasheetUrl; }
            protected set
            {
                if (Set(ref datasheetUrl, value))
                {
                    // The tooltip changes only for a non-null absolute URL. A null or invalid
                    // value leaves the previous tooltip in place.
                    if (value != null)
                    {
                        Uri uri;
                        if (Uri.TryCreate(value, UriKind.Absolute, out uri))
                        {
                            DatasheetToolTip = DatasheetTooltipHelper.GetTooltip(uri);
                        }
                    }
                }
            }
        }

        public string DatasheetToolTip
        {
            get { return datasheetToolTip; }
            set { Set(ref datasheetToolTip, value); }
        }

        #endregion

        public System.Windows.Input.ICommand ShowSupplyChainCommand { get; }

        #region Parent parts

        public int SolutionCount { get; set; }

        #endregion

        public virtual bool IsSupplyInfoShown { get; set; }

        public virtual bool CanShowSupplyInfo => true;

        public virtual int Rank
        {
            // A positive user rank overrides the system rank. With UserRank 0 and SystemRank 3 the
            // getter returns 3, and after setting 5 it returns 5. The setter writes only UserRank,
            // so setting 0 reverts to the system rank.
            get { return UserRank <= 0 ? SystemRank : UserRank; }
            set { UserRank = value; }
        }

        public virtual bool CanClearRank => UserRank > 0;

        public string StarTooltip
        {
            get
            {
                switch (RankMode)
                {
                    case RankMode.System:
                        return $"System rank is {Rank} stars.\nClick to setup User rank.";
                    default:
                        return "Click to set user rank.";
                }
            }
        }

        public bool ShowSpnLinks
        {
            get { return showSpnLinks; }
            set { Set(ref showSpnLinks, value); }
        }

        private void NavigateToPart()
        {
            // Builds the part's Octopart page URL from the manufacturer name and MPN.
            UriUtils.NavigateUrl(OctopartApi.GetOctopartUrl(ManufacturerName, MPN));
        }

        private void NavigateToDatasheet()
        {
            UriUtils.NavigateUrl(DatasheetUrl);
        }

        /// <summary>
        /// Enables the datasheet command only when a URL is present.
        /// </summary>
        private bool CanNavigateToDatasheet()
        {
            return !string.IsNullOrEmpty(DatasheetUrl);
        }
    }
}
