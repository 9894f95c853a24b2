/*
 * Backs the part-search settings panel with three editable values: target currency, the
 * invalid-SPN exclusion flag and order quantity. Each value is written back to SearchSettings on
 * every change. The constructor reads the flag and quantity from the stored options. The currency
 * list is built lazily on the UI thread the first time the currencies, the selection or the flag
 * is read, or when LoadedCommand runs. Every save also sends a SearchSettingsUpdatedMessage so
 * other views can react to the new presentation options.
 */
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common.Messages;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts;
using DevExpress.Mvvm;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using System.Windows.Input;
using System.Windows;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Options.ViewModels
{
    internal class SharedAppearanceViewModel : Search.Common.View.ViewModels.Details.SharedAppearanceViewModel
    {
        /// <summary>
        /// Lazy builds the single instance on first access, and the private constructor leaves
        /// Instance as the only way to obtain it.
        /// </summary>
        private static readonly System.Lazy<SharedAppearanceViewModel> lazyInstance = new System.Lazy<SharedAppearanceViewModel>(() =>
        {
            return new SharedAppearanceViewModel();
        });

        public static SharedAppearanceViewModel Instance
        {
            get
            {
                return lazyInstance.Value;
            }
        }

        private SharedAppearanceViewModel() { }
    }

    public class PartSearchSettingsViewModel : NotifyPropertyChangedBase
    {
        private readonly PartSearchInteractionContext interactionContext;
        private readonly ObservableCollectionEx<PartSearchCurrencyViewModel> currencies;
        private static readonly string DefaultCurrencyCode = string.Empty;

        public PartSearchSettingsViewModel(PartSearchInteractionContext interactionContext)
        {
            this.interactionContext = interactionContext;
            this.SearchSettings = new SearchSettings();
            this.currencies = new ObservableCollectionEx<PartSearchCurrencyViewModel>();

            // The backing fields are set directly rather than through the setters, so reading the
            // stored values does not trigger SaveSettings.
            this.excludeInvalidSpns = this.SearchSettings.PresentationOptions.ExcludeInvalidSpns;
            // A missing stored quantity becomes null, so the text box shows empty rather than a
            // number.
            this.orderQuantity = this.SearchSettings.PresentationOptions.OrderQuantity.HasValue ? this.SearchSettings.PresentationOptions.OrderQuantity.Value.ToString() : null;
        }

        public SearchSettings SearchSettings { get; }
        public ObservableCollectionEx<PartSearchCurrencyViewModel> Currencies
        {
            get
            {
                this.LoadDataIfNeed();
                return this.currencies;
            }
        }
        public PartSearchCurrencyViewModel SelectedCurrency
        {
            get
            {
                this.LoadDataIfNeed();
                return this.selectedCurrency;
            }
            set
            {
                this.SetAndRun(ref this.selectedCurrency, value, this.SaveSettings);
            }
        }
        public bool ExcludeInvalidSpns
        {
            get
            {
                this.LoadDataIfNeed();
                return this.excludeInvalidSpns;
            }
            set
            {
                this.SetAndRun(ref this.excludeInvalidSpns, value, this.SaveSettings);
            }
        }

        public ICommand LoadedCommand
        {
            get
            {
                // The command is created once and cached, and running it only loads data if it has
                // not been loaded yet.
                return loadedCommand ?? (loadedCommand = new SimpleCommand(LoadDataIfNeed));
            }
        }

        public ICommand OpenSearchSettingsCommand
        {
            get
            {
                return openSearchSettingsCommand ?? (openSearchSettingsCommand = new SimpleCommand(OpenSearchSettings));
            }

        }

        /// <summary>
        /// Unlike the other properties, this getter does not trigger the lazy currency load.
        /// </summary>
        public string OrderQuantity
        {
            get
            {
                return orderQuantity;
            }
            set
            {
                // Only the exact text "0" is cleared. For example, "0" becomes null and is saved
                // as no quantity, while "00" still parses to 0 in SaveSettings.
                if (value == "0")
                {
                    value = null;
                }

                this.SetAndRun(ref this.orderQuantity, value, this.SaveSettings);
            }
        }

        public void LoadCurrencies()
        {
            // A non-empty list counts as already loaded, which also stops the Currencies getter
            // used below from rebuilding the list when it re-enters this method.
            if (this.currencies.Count > 0)
            {
                return;
            }

            // Change events are held back while the list is rebuilt, and a single Currencies
            // notification is raised afterwards.
            using (this.currencies.DeclareSuppressChangeEventsBlock())
            {
                var currencyCodes = SupplyChainEntry.Instance.CurrencyManager.GetAvailableCurrencies().OrderBy(code => code);
                this.currencies.Clear();
                // The empty entry comes first so the user can pick no target currency.
                this.currencies.Add(PartSearchCurrencyViewModel.CreateEmpty());
                this.currencies.AddRange(currencyCodes.Select(PartSearchCurrencyViewModel.Create));
            }
            var selectedCurrencyCode = this.SearchSettings.PresentationOptions.TargetCurrency ?? DefaultCurrencyCode;
            // An existing selection is kept. Otherwise the stored code is matched case-sensitively
            // against the codes, and if nothing matches the selection falls back to a fresh empty
            // entry.
            this.selectedCurrency = this.selectedCurrency ?? this.Currencies.FirstOrDefault(c => c.CurrencyCode.Equals(selectedCurrencyCode)) ??
                PartSearchCurrencyViewModel.CreateEmpty();
            this.RaisePropertyChanged(nameof(this.Currencies));
            this.RaisePropertyChanged(nameof(this.SelectedCurrency));
        }

        public void SaveSettings()
        {
            // Reading SelectedCurrency and ExcludeInvalidSpns through their getters may trigger
            // the lazy load before the values are copied.
            this.SearchSettings.PresentationOptions.TargetCurrency = this.SelectedCurrency?.CurrencyCode;
            this.SearchSettings.PresentationOptions.ExcludeInvalidSpns = this.ExcludeInvalidSpns;
            // Text that is not an integer, or null, is saved as no quantity, although the field
            // keeps the typed text.
            this.SearchSettings.PresentationOptions.OrderQuantity = int.TryParse(this.orderQuantity, out var quantity) ? quantity : (int?)null;
            this.SearchSettings.Save();

            this.interactionContext.MvvmMessenger.Send(new SearchSettingsUpdatedMessage()
            {
                PresentationOptionsUpdated = true
            });
        }

        private void LoadDataIfNeed()
        {
            // Invoke runs the delegate synchronously on the UI thread, so a getter called from
            // another thread still builds the observable collection on the UI thread, and the
            // loaded flag is only read and set there.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (this.isDataLoaded)
                {
                    return;
                }
                LoadCurrencies();
                isDataLoaded = true;
            });
        }

        private void OpenSearchSettings()
        {
            ServiceFactory.Instance.GetDxpHelper().ShowSearchOptions();
        }

        private bool isDataLoaded;
        private bool excludeInvalidSpns;
        private PartSearchCurrencyViewModel selectedCurrency;
        private ICommand loadedCommand;
        private ICommand openSearchSettingsCommand;
        private string orderQuantity;
    }
}
