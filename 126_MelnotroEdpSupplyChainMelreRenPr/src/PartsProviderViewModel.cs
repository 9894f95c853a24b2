/*
 * Backs a preferences screen that edits the order of locations and currencies, and which suppliers
 * are enabled, for an AlnevioSupplierPreferences object. Three backing lists hold wrapper view
 * models and are exposed through default collection views. Init or SetDefaultPreference fills the
 * lists under locks, then refreshes the views on the UI dispatcher. A drop renumbers Order from
 * list position, IsModified compares the lists with the stored preference, and SaveState writes
 * them back and saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.Alnevio.Dto;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSource.Melnotro.Preferences;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using Melnotro.Edp.SupplyChain.MelreRen.Preferences.Views;

namespace Melnotro.Edp.SupplyChain.MelreRen.Preferences.ViewModels
{
    public class PartsProviderViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// These static lock objects are shared by every instance and guard the three lists. The
        /// constructor registers them with WPF collection synchronization, and
        /// LoadPreferencesInternal takes them while it fills the lists.
        /// </summary>
        private static readonly object SyncLocations = new object();
        private static readonly object SyncCurrencies = new object();
        private static readonly object SyncSuppliers = new object();

        private readonly AlnevioSupplierPreferences   supplierPreferences;
        private readonly List<LocationViewModel>    locations;
        private readonly List<CurrencyViewModel>    currencies;
        private readonly List<SupplierViewModel>    suppliers;
        private          ICommand                   locationDroppedCommand;
        private          ICommand                   locationDragOverCommand;
        private          ICommand                   currencyDroppedCommand;
        private          ICommand                   currencyDragOverCommand;
        private          Boolean                    allowEditing;

        /// <summary>
        /// The constructor does not load data; Init must be called afterwards or the lists stay
        /// empty.
        /// </summary>
        public PartsProviderViewModel(AlnevioSupplierPreferences supplierPreferences)
        {
            this.supplierPreferences = supplierPreferences;
            this.locations           = new List<LocationViewModel>();
            this.currencies          = new List<CurrencyViewModel>();
            this.suppliers           = new List<SupplierViewModel>();

            Locations = CollectionViewSource.GetDefaultView(locations);
            // Locations is shown sorted by Order, while Currencies gets no sort description and
            // shows the backing list order.
            Locations.SortDescriptions.Add(new SortDescription(nameof(LocationViewModel.Order), ListSortDirection.Ascending));

            Currencies = CollectionViewSource.GetDefaultView(currencies);

            Suppliers = CollectionViewSource.GetDefaultView(suppliers);
            Suppliers.SortDescriptions.Add(new SortDescription(nameof(SupplierViewModel.SupplierName), ListSortDirection.Ascending));

            // Registers each list with its lock so WPF bindings take the same lock when reading a
            // list that another thread may change.
            BindingOperations.EnableCollectionSynchronization(locations, SyncLocations);
            BindingOperations.EnableCollectionSynchronization(currencies, SyncCurrencies);
            BindingOperations.EnableCollectionSynchronization(suppliers, SyncSuppliers);
        }

        public void Init()
        {
            LoadPreference(supplierPreferences.Preference);
        }

        #region LocationDroppedCommand

        /// <summary>
        /// Each command is built on first access and cached in its field; both drag-over commands
        /// share OnDragOverCommand.
        /// </summary>
        public ICommand LocationDroppedCommand => locationDroppedCommand ?? (locationDroppedCommand = new RelayCommand<Object>(OnLocationDropped));

        public ICommand LocationDragOverCommand => locationDragOverCommand ?? (locationDragOverCommand = new RelayCommand<Object>(OnDragOverCommand));

        void OnLocationDropped(object obj)
        {
            // Renumbers Order from each item's position in the backing list, so items A, B, C get
            // 0, 1, 2. Refresh then re-sorts the view by the new values.
            for (Int32 i = 0; i < locations.Count; i++)
            {
                locations[i].Order = i;
            }

            Locations.Refresh();
        }

        #endregion

        #region CurrencyDroppedCommand

        public ICommand CurrencyDroppedCommand => currencyDroppedCommand ?? (currencyDroppedCommand = new RelayCommand<Object>(OnCurrencyDropped));

        void OnCurrencyDropped(object obj)
        {
            for (Int32 i = 0; i < currencies.Count; i++)
            {
                currencies[i].Order = i;
            }

            Currencies.Refresh();
        }

        public ICommand CurrencyDragOverCommand => currencyDragOverCommand ?? (currencyDragOverCommand = new RelayCommand<Object>(OnDragOverCommand));

        #endregion

        #region Dnd

        void OnDragOverCommand(Object arg)
        {
            // Rejects any drop whose source drag manager differs from the target's, so rows can
            // only be reordered within the same grid. Arguments of other types are ignored.
            if (arg is DevExpress.Xpf.Grid.DragDrop.GridDragOverEventArgs args)
            {
                if (args.SourceManager != args.Manager)
                {
                    args.AllowDrop = false;
                    args.Handled   = true;
                }
            }
        }

        #endregion

        public ICollectionView Locations { get; }

        private IEnumerable<LocationOrder> LocationData => locations.Select(l => l.Location);

        private IEnumerable<CurrencyOrder> CurrenciesData => currencies.Select(l => l.Currency);

        public ICollectionView Currencies { get; }

        public ICollectionView Suppliers { get; }

        /// <summary>
        /// Only enabled suppliers count as selected, both for comparison and for saving.
        /// </summary>
        private IEnumerable<Supplier> SelectedSuppliers => suppliers.Where(s => s.Enabled).Select(s => s.Supplier);

        public Boolean IsModified
        {
            get
            {
                // Nothing counts as modified while editing is off or no preference is loaded.
                if (!allowEditing || supplierPreferences.Preference == null)
                {
                    return false;
                }

                Boolean locationModified = AlnevioPreferenceHelper.IsEqualsLocations(LocationData, supplierPreferences.Preference.OrderedLocations);
                Boolean currencyModified = AlnevioPreferenceHelper.IsEqualsCurrencies(CurrenciesData, supplierPreferences.Preference.OrderedCurrencies);
                Boolean supplierModified = AlnevioPreferenceHelper.IsEqualsSuppliers(SelectedSuppliers, supplierPreferences.Preference.SelectedSuppliers);

                // Each helper result is true when the data match, so any false result marks the
                // screen as modified.
                return !locationModified || !currencyModified || !supplierModified;
            }
        }

        public Boolean AllowEditing
        {
            get => allowEditing;
            set => Set(ref allowEditing, value, nameof(AllowEditing));
        }

        public Boolean EnabledAllSuppliers
        {
            // All returns true for an empty list, so with no suppliers this reads as enabled.
            get => suppliers.All(s => s.Enabled);
            set
            {
                // Sets each supplier, which raises that supplier's own Enabled change, and always
                // raises EnabledAllSuppliers even when no value changed.
                suppliers.ForEach(s => s.Enabled = value);
                OnPropertyChanged(nameof(EnabledAllSuppliers));
            }
        }

        public void SaveState()
        {
            if (supplierPreferences.Preference == null)
            {
                return;
            }

            // Stores the data in backing-list order, and the Order values already set on each
            // LocationOrder and CurrencyOrder travel with it.
            supplierPreferences.Preference.OrderedLocations   = LocationData.Clone();
            supplierPreferences.Preference.OrderedCurrencies  = CurrenciesData.Clone();
            supplierPreferences.Preference.SelectedSuppliers  = SelectedSuppliers.Clone();

            supplierPreferences.Save();
        }

        /// <summary>
        /// Loads the default preference into the lists without saving it; SaveState must be called
        /// to persist it.
        /// </summary>
        public void SetDefaultPreference()
        {
            AlnevioPreference preference = AlnevioPreference.GetDefaultPreference();
            LoadPreference(preference);
        }

        void LoadPreference(AlnevioPreference preference)
        {
            try
            {
                LoadPreferencesInternal(preference);

                // Invoke runs ListRefresh on the UI thread at ContextIdle priority and blocks
                // until it has run.
                Application.Current.Dispatcher.Invoke(ListRefresh, DispatcherPriority.ContextIdle);
            }
            catch (Exception)
            {

            }
        }

        private void LoadPreferencesInternal(AlnevioPreference preference)
        {
            // The locks are taken in the fixed order locations, currencies, suppliers; keeping
            // this order wherever more than one is taken avoids deadlock.
            lock (SyncLocations)
            lock (SyncCurrencies)
            lock (SyncSuppliers)
            {
                locations.Clear();
                currencies.Clear();
                suppliers.Clear();

                foreach (var location in preference.OrderedLocations.Clone())
                {
                    locations.Add(new LocationViewModel(location));
                }

                foreach (var currency in preference.OrderedCurrencies.Clone())
                {
                    currencies.Add(new CurrencyViewModel(currency));
                }

                // The supplier list always comes from AlnevioSettings.AllSuppliers, and the
                // preference only decides which are enabled by matching SupId. Selected IDs absent
                // from the settings are therefore dropped.
                foreach (var supplier in AlnevioSettings.AllSuppliers)
                {
                    var supplierViewModel = new SupplierViewModel(supplier);
                    suppliers.Add(supplierViewModel);

                    supplierViewModel.Enabled = preference.SelectedSuppliers.Any(s => s.SupId == supplierViewModel.SupId);
                }
            }
        }

        private void ListRefresh()
        {
            Locations.Refresh();
            Currencies.Refresh();
            Suppliers.Refresh();
        }
    }
}
