/*
 * Defines the columns a supply solution row exposes to the view as abstract properties, whose
 * values come from derived types. It also supplies shared behaviour: an empty price break list, a
 * status caption and a command that opens the supplier part page. Edit and delete commands are
 * null and editing is unavailable unless a derived type overrides them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.Controls.Wpf;
using Melnotro.SupplyChain.Views;
using DevExpress.Mvvm;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public abstract class SupplySolutionItemViewModel : NotifyPropertyChangedBase
    {
        protected SupplySolutionItemViewModel()
        {
            PriceBreaks = new ObservableCollection<PriceBreakListItemViewModel>();
            NavigateToSupplierPartCommand = new DelegateCommand(GoToSupplierPartUrl, CanGoToSupplierPartUrl);
        }

        public abstract RiskLevel Status { get; }

        public abstract uint Priority { get; set; }

        public abstract IEnumerable<uint> AvailablePriorities { get; }

        public abstract bool IsPinned { get; set; }

        public abstract string SupplierName { get; }

        public abstract string SupplierPartNoText { get; }

        public abstract string SupplierPartUrl { get; }

        public abstract string Stock { get; }

        public abstract ValueStatus StockStatus { get; }

        public abstract string StockComment { get; }

        public abstract string UnitPriceText { get; }

        public abstract ValueStatus UnitPriceStatus { get; }

        public abstract AttentionedValue OrderPrice { get; }

        public abstract int OrderQuantity { get; }

        public abstract string OrderQuantityComment { get; }

        public abstract ValueStatus OrderQuantityStatus { get; }

        public abstract SpnDataSource? DataSource { get; }

        public abstract AttentionedValue LastUpdated { get; }

        public ObservableCollection<PriceBreakListItemViewModel> PriceBreaks { get; }

        public ICommand NavigateToSupplierPartCommand { get; }

        public string StatusText
        {
            // A status S reads "S, used in BOM" for active rows and "S, not used" for inactive
            // ones.
            get { return string.Format("{0}{1}", Status, IsInactive ? ", not used" : ", used in BOM"); }
        }

        public virtual bool IsInactive
        {
            // Rows are active unless a derived type overrides this.
            get { return false; }
        }

        public virtual ICommand EditSolutionCommand { get; }

        public virtual ICommand DeleteSolutionCommand { get; }

        public virtual bool IsEditingAvailable { get; }

        /// <summary>
        /// Called only after a valid URL has been launched; does nothing by default.
        /// </summary>
        protected virtual void OnNavigateToSupplierPartCommand(string url)
        {
        }

        private void GoToSupplierPartUrl()
        {
            // An empty URL, or one failing IsValidUrl, shows a message and stops. Otherwise the
            // URL goes to Process.Start, which opens it through the shell's default handler, and
            // then the hook runs.
            var url = SupplierPartUrl;

            if (string.IsNullOrEmpty(url))
            {
                MessageBox.Show("No URL for supplier part no. available.", "");
                return;
            }

            if (!url.IsValidUrl())
            {
                MessageBox.Show($"Invalid supplier part no. URL was provided:\n{url}", "");
                return;
            }

            Process.Start(url);
            OnNavigateToSupplierPartCommand(url);
        }

        private bool CanGoToSupplierPartUrl()
        {
            // Enables the command whenever a URL is present; its validity is checked only when the
            // command runs.
            return !string.IsNullOrEmpty(SupplierPartUrl);
        }
    }
}
