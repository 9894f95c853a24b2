/*
 * Implements a supply solution row over the part choices of a single supplier, with one choice
 * current at a time. Derived types supply accessor methods that read each value from a
 * TPartChoice, and every displayed property calls one of them on Choosen. Assigning Choosen
 * through its setter is therefore what refreshes the row and rebuilds its price break list. The
 * choice list holds one SpnChoiceViewModel per part choice, and selecting an entry writes back to
 * Choosen. Priorities come from the IPartChoiceAcceptor given at construction. Stock, order and
 * price statuses are derived from the current choice's quantities and prices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Melnotro.BOM;
using Melnotro.Controls.Wpf;
using Melnotro.SupplyChain.Views;
using DevExpress.Mvvm;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public abstract class SupplySolutionItemViewModelBase<TPartChoice> : SupplySolutionItemViewModel
    {
        /// <summary>
        /// The most rows the short price list shows, its "Show more" row included.
        /// </summary>
        private const int PriceBreakShortListLength = 4;

        /// <summary>
        /// May be null, in which case no priorities are offered.
        /// </summary>
        private readonly IPartChoiceAcceptor choiceTarget;
        private TPartChoice choosen;

        /// <summary>
        /// Choosen is set before AvailablePartChoices is built, so each SpnChoiceViewModel compares
        /// itself to the current choice and the first one starts selected. With no choices, Choosen
        /// is the default value and SupplierName is null. The setter and GetSpnChoiceViewModel run
        /// here, before any derived constructor body, so accessor overrides are called on a partly
        /// built object.
        /// </summary>
        protected SupplySolutionItemViewModelBase(IEnumerable<TPartChoice> partChoicesFromSingleSupplier, IPartChoiceAcceptor choiceTarget)
        {
            this.choiceTarget = choiceTarget;

            var partChoices = partChoicesFromSingleSupplier.ToList();

            SupplierName = partChoices.Select(GetSupplierName).FirstOrDefault();
            // Setting Choosen also builds the price break list for it.
            Choosen = partChoices.FirstOrDefault();
            AvailablePartChoices = new ObservableCollectionEx<SpnChoiceViewModel>(partChoices.Select(GetSpnChoiceViewModel));
            // Priority is a plain auto-property, so its change notice comes from
            // NotifyPriorityChanged or from a Choosen change.
            SetPriorityCommand = new DelegateCommand<uint>(value => Priority = value);

            EditSolutionCommand = new DelegateCommand(EditSolution);
            DeleteSolutionCommand = new DelegateCommand(DeleteSolution);
        }

        protected abstract void DeleteSolution();

        protected abstract void EditSolution();

        protected internal abstract int GetAvailableQuantity(TPartChoice partChoice);

        protected internal abstract string GetPricesCurrency(TPartChoice partChoice);

        protected internal abstract string GetSupplierPartNo(TPartChoice partChoice);

        protected internal abstract string GetSupplierPartUrl(TPartChoice partChoice);

        protected internal abstract double GetUnitPrice(TPartChoice partChoice);

        protected abstract SpnDataSource? GetDataSourceType(TPartChoice partChoice);

        protected abstract double GetOrderPrice(TPartChoice partChoice);

        protected abstract int GetOrderQuantity(TPartChoice partChoice);

        protected abstract IEnumerable<PriceBreakViewModel> GetPriceBreaks(TPartChoice partChoice);

        protected abstract int GetUnusedQuantity();

        protected abstract RiskLevel GetRiskLevel(TPartChoice partChoice);

        protected abstract SpnChoiceViewModel GetSpnChoiceViewModel(TPartChoice partChoice);

        protected abstract string GetSupplierName(TPartChoice partChoice);

        protected abstract string GetSupplierPackaging(TPartChoice partChoice);

        protected abstract string GetLocation(TPartChoice partChoice);

        protected abstract AttentionedValue GetLastUpdatedDateTime(TPartChoice partChoice);

        protected abstract bool GetIsEditingAvailable(TPartChoice partChoice);

        public ObservableCollectionEx<SpnChoiceViewModel> AvailablePartChoices { get; }

        public override IEnumerable<uint> AvailablePriorities
        {
            // Empty when there is no acceptor or it reports no priorities.
            get { return choiceTarget?.AvalablePriorities ?? Enumerable.Empty<uint>(); }
        }

        public TPartChoice Choosen
        {
            get { return choosen; }
            set
            {
                // Every property derived from the choice is raised so the bindings refresh, and
                // the price break list is rebuilt for the new choice.
                Set(ref choosen, value, nameof(Choosen));
                // Rebuilding always starts from the short form, so an expanded list collapses when
                // the choice changes.
                UpdatePriceBreaks(true);
                OnPropertyChanged(nameof(Status));
                OnPropertyChanged(nameof(StockStatus));
                OnPropertyChanged(nameof(StockComment));
                OnPropertyChanged(nameof(UnitPriceStatus));
                OnPropertyChanged(nameof(LastUpdated));
                OnPropertyChanged(nameof(SupplierPartUrl));
                OnPropertyChanged(nameof(IsEditingAvailable));
                OnPropertyChanged(nameof(OrderPrice));
                OnPropertyChanged(nameof(UnitPriceText));
                OnPropertyChanged(nameof(Stock));
                OnPropertyChanged(nameof(SupplierPartNoText));
                OnPropertyChanged(nameof(Priority));
                OnPropertyChanged(nameof(IsPinned));
                OnPropertyChanged(nameof(DataSource));
            }
        }

        public override SpnDataSource? DataSource
        {
            get { return GetDataSourceType(Choosen); }
        }

        public override bool IsPinned { get; set; }

        public bool MoreThenOneSpnAvailable
        {
            // True with two or more choices.
            get { return AvailablePartChoices.Count > 1; }
        }

        public override AttentionedValue OrderPrice
        {
            get
            {
                // Pairs "Order: " and the price with currency sign with whether IsValidPrice
                // accepts that price.
                var orderPrice = GetOrderPrice(Choosen);

                return new AttentionedValue(
                    "Order: " + orderPrice.FormatWithCurrencySign(GetPricesCurrency(Choosen)),
                    orderPrice.IsValidPrice());
            }
        }

        public override int OrderQuantity
        {
            get { return GetOrderQuantity(Choosen); }
        }

        public override string OrderQuantityComment
        {
            get
            {
                // For example, an unused quantity of 5 gives "Surplus: 5 pcs." and Attention
                // status; zero or less gives no comment and Neutral status.
                var unusedQuantity = GetUnusedQuantity();

                if (unusedQuantity > 0)
                {
                    return string.Format("Surplus: {0} pcs.", unusedQuantity);
                }

                return null;
            }
        }

        public override ValueStatus OrderQuantityStatus
        {
            get
            {
                if (GetUnusedQuantity() > 0)
                {
                    return ValueStatus.Attention;
                }

                return ValueStatus.Neutral;
            }
        }

        public override uint Priority { get; set; }

        public ICommand<uint> SetPriorityCommand { get; }

        public string SpnsAvailabilityComment
        {
            // Counts the choices other than the current one, so three choices give "2 more SPN(s)
            // available".
            get { return string.Format("{0} more SPN(s) available", AvailablePartChoices.Count - 1); }
        }

        public override RiskLevel Status
        {
            get { return GetRiskLevel(Choosen); }
        }

        public override string Stock
        {
            get
            {
                var quantity = GetAvailableQuantity(Choosen);

                // A quantity failing IsValidQuantity is shown as "no info" rather than a number.
                if (!quantity.IsValidQuantity())
                {
                    return "no info";
                }

                return quantity.ToString();
            }
        }

        public override string StockComment
        {
            get
            {
                if (!NotEnoughtIsStock)
                {
                    return null;
                }

                return "Not enough stock";
            }
        }

        public override ValueStatus StockStatus
        {
            get
            {
                // Critical when stock is known to be short or is unknown. Only the short case has
                // a comment, so unknown stock is flagged without text.
                if (!NotEnoughtIsStock && !NoStockInfo)
                {
                    return ValueStatus.Neutral;
                }

                return ValueStatus.Critical;
            }
        }

        public override string SupplierName { get; }

        public override string SupplierPartNoText
        {
            get { return GetSupplierPartNo(Choosen); }
        }

        public override string SupplierPartUrl
        {
            get { return GetSupplierPartUrl(Choosen); }
        }

        public override ValueStatus UnitPriceStatus
        {
            get
            {
                // An invalid unit price marks the price Critical.
                if (!GetUnitPrice(Choosen).IsValidPrice())
                {
                    return ValueStatus.Critical;
                }

                return ValueStatus.Neutral;
            }
        }

        public override string UnitPriceText
        {
            get { return GetUnitPrice(Choosen).FormatWithCurrencySign(GetPricesCurrency(Choosen)); }
        }

        private bool NoStockInfo
        {
            get { return !GetAvailableQuantity(Choosen).IsValidQuantity(); }
        }

        public string SupplierPackaging
        {
            get { return GetSupplierPackaging(Choosen); }
        }

        public string Location
        {
            get { return GetLocation(Choosen); }
        }

        public override AttentionedValue LastUpdated
        {
            get { return GetLastUpdatedDateTime(Choosen); }
        }

        private bool NotEnoughtIsStock
        {
            get
            {
                // Short only when the available quantity is valid and below the order quantity.
                // For example, 100 in stock against an order of 150 is short, while equal amounts
                // are not.
                var quantity = GetAvailableQuantity(Choosen);

                return quantity.IsValidQuantity() && GetOrderQuantity(Choosen) > quantity;
            }
        }

        public override bool IsEditingAvailable
        {
            get { return GetIsEditingAvailable(Choosen); }
        }

        public override ICommand EditSolutionCommand { get; }

        public override ICommand DeleteSolutionCommand { get; }

        /// <summary>
        /// Lets owners raise Priority after changing it, since setting the auto-property raises
        /// nothing.
        /// </summary>
        internal void NotifyPriorityChanged()
        {
            OnPropertyChanged(nameof(Priority));
        }

        /// <summary>
        /// With more than four breaks, the short form keeps the first three and adds "Show more",
        /// and the long form lists all of them plus "Show less". Each command row rebuilds the list
        /// in the other form. For example, six breaks give four rows short and seven expanded,
        /// while four or fewer are shown as they are.
        /// </summary>
        private void UpdatePriceBreaks(bool makeShortList)
        {
            var priceBreaks = new List<PriceBreakListItemViewModel>(GetPriceBreaks(Choosen));

            if (makeShortList && priceBreaks.Count > PriceBreakShortListLength)
            {
                priceBreaks = priceBreaks.Take(PriceBreakShortListLength - 1).ToList();
                priceBreaks.Add(new PriceBreakListCommandItemViewModel("Show more", () => UpdatePriceBreaks(false)));
            }
            else if (!makeShortList && priceBreaks.Count > PriceBreakShortListLength)
            {
                priceBreaks.Add(new PriceBreakListCommandItemViewModel("Show less", () => UpdatePriceBreaks(true)));
            }

            // Replaces the contents of the bound collection, which stays the same instance.
            PriceBreaks.Assign(priceBreaks);
        }
    }
}
