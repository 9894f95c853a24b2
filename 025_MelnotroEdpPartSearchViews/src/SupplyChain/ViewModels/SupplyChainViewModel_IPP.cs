/*
 * Read-only supply-chain view model for a design component. It loads the part choices for the
 * descriptor given to Init and derives the empty, not-available, error, ranks and supplier-link
 * flags from the result. It also keeps VisibleItems, a short view of at most four items unless
 * expanded. Add and Remove are always disabled. Load failures after the flags are reset are caught
 * and shown through ErrorText, and the method returns false instead of throwing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction;
using Melnotro.Edp.PartSearch.Interfaces.SupplyChain;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.PartChoice.IPP.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartChoice.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.SupplyChain.ViewModels
{
    public class SupplyChainViewModel_IPP : SupplyChainViewModelBase, ISupplyChainWpfViewModel_IPP
    {
        /// <summary>
        /// Captured in the constructor, so the state updates in the load's catch and finally blocks
        /// are marshalled to the thread that created the view model.
        /// </summary>
        private readonly Dispatcher uiDispatcher;
        /// <summary>
        /// Static, so it is obtained once from the service factory and shared by all instances.
        /// </summary>
        private static readonly IDxpHelper DxpHelper = Engine.Interfaces.ServiceFactory.Instance.GetDxpHelper();

        public PartChoiceListViewModel_IPP ComponentPartChoices => PartChoices as PartChoiceListViewModel_IPP;

        /// <summary>
        /// Size of the collapsed view: with six items CanExpand is true and the first four are
        /// shown until IsExpanded is set.
        /// </summary>
        private const int ShortViewItemsLimit = 4;

        private bool isEmpty;

        public bool IsEmpty
        {
            get { return isEmpty; }
            private set { Set(ref isEmpty, value); }
        }

        private bool isNotAvailable;

        public bool IsNotAvailable
        {
            get { return isNotAvailable; }
            private set { Set(ref isNotAvailable, value); }
        }

        private string errorText;

        public string ErrorText
        {
            get { return errorText; }
            private set { Set(ref errorText, value); }
        }

        public ObservableCollection<PartChoiceViewModelBase> VisibleItems { get; }

        private bool canExpand;

        public bool CanExpand
        {
            get { return canExpand; }
            private set { Set(ref canExpand, value); }
        }

        private bool isExpanded;

        public bool IsExpanded
        {
            get { return isExpanded; }
            // RefreshVisibleItems is passed along, so toggling the expansion rebuilds
            // VisibleItems.
            set { SetAndRun(ref isExpanded, value, RefreshVisibleItems); }
        }

        private bool canEditSupplierLinks;

        public bool CanEditSupplierLinks
        {
            get { return canEditSupplierLinks; }
            private set { Set(ref canEditSupplierLinks, value); }
        }

        private bool showRanks;

        public bool ShowRanks
        {
            get { return showRanks; }
            private set { Set(ref showRanks, value); }
        }

        public SimpleCommand EditSupplierLinksCommand { get; }

        public SupplyChainViewModel_IPP(bool isReadOnly) : base(isReadOnly)
        {
            PartChoices = new PartChoiceListViewModel_IPP();
            VisibleItems = new ObservableCollection<PartChoiceViewModelBase>();
            // The can-execute check reads CanEditSupplierLinks, which the command learns about
            // only through the explicit RaiseCanExecuteChanged in the load's finally block.
            EditSupplierLinksCommand = new SimpleCommand(
                () =>
                {
                    DxpHelper.EditComponentSupplierLinks();
                },
                () => CanEditSupplierLinks,
                false);
            // Dispatcher.CurrentDispatcher belongs to the constructing thread, so construction is
            // expected to happen on the UI thread.
            uiDispatcher = Dispatcher.CurrentDispatcher;
        }


        /// <summary>
        /// Must be called before loading, because HandleLoadSupplyChainDataAsync reads the
        /// descriptor set here.
        /// </summary>
        public void Init(Interfaces.SupplyChain.DesignComponentDescriptorBase componentDescriptor)
        {
            ComponentPartChoices.ComponentDescriptor = componentDescriptor;
            ComponentPartChoices.IsEditable = false;
        }

        protected override async Task<bool> HandleLoadSupplyChainDataAsync(CancellationToken cancellationToken)
        {
            // Cancellation checked here escapes before the try block and reaches the base class,
            // which then flags an error; exceptions inside the try block are swallowed instead.
            cancellationToken.ThrowIfCancellationRequested();

            // Resets every flag so that no state from a previous load survives into this one.
            IsEmpty = false;
            IsNotAvailable = false;
            ErrorText = string.Empty;
            CanExpand = false;
            CanEditSupplierLinks = false;

            var source = ComponentPartChoices.ComponentDescriptor;
            // The descriptor's runtime type decides the mode: a managed (library) descriptor shows
            // ranks, and an unmanaged one allows supplier-link editing after a successful load.
            var isInLibrary = source is ManagedDesignComponentDescriptor;
            var isUnmanaged = source is UnmanagedDesignComponentDescriptor;

            ShowRanks = isInLibrary;

            try
            {
                var result = await ComponentPartChoices.LoadDataAsync(cancellationToken, true).ConfigureAwait(true);
                // Example: success with zero items gives IsEmpty true and IsNotAvailable false,
                // while a false result gives IsNotAvailable true and IsEmpty false.
                IsEmpty = result && !ComponentPartChoices.Items.Any();
                IsNotAvailable = !result;

                CanEditSupplierLinks = result && isUnmanaged;

                if (result)
                {
                    // The event is raised only when the load reports success.
                    SupplyChainDataLoaded?.Invoke();
                }

                return result;
            }
            catch (Exception ex)
            {
                // The message becomes ErrorText and both status flags are cleared, so only the
                // error state shows. Returning false leaves the base class's error flag unset.
                uiDispatcher.Invoke(() =>
                                    {
                                        ErrorText = ex.Message;
                                        IsEmpty = false;
                                        IsNotAvailable = false;
                                    });
                return false;
            }
            finally
            {
                // Runs after success, failure and caught exceptions alike, so the command state
                // and visible list are refreshed only once the flags are final.
                uiDispatcher.Invoke(() =>
                                    {
                                        EditSupplierLinksCommand.RaiseCanExecuteChanged();
                                        RefreshVisibleItems();
                                    });
            }
        }


        /// <summary>
        /// Intentionally empty: CanAdd is false, so the base Add path cannot reach this method
        /// through the command.
        /// </summary>
        protected override void HandleAdd(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<Engine.Interfaces.PartChoice.PartChoice, Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart>> items)
        {
        }

        protected override void Remove()
        {
        }

        /// <summary>
        /// Always false, regardless of the read-only flag or the load outcome.
        /// </summary>
        protected override bool CanAdd()
        {
            return false;
        }

        protected override bool CanRemove()
        {
            return false;
        }

        /// <summary>
        /// Subscribers are notified after each successful load.
        /// </summary>
        public event Action SupplyChainDataLoaded;

        /// <summary>
        /// When the data is unavailable or errored, this clears the list and disables expansion.
        /// Otherwise CanExpand is true for more than four items, and VisibleItems gets all items
        /// when the list cannot expand or is already expanded, and the first four otherwise.
        /// </summary>
        private void RefreshVisibleItems()
        {
            if (IsNotAvailable || !string.IsNullOrEmpty(ErrorText))
            {
                CanExpand = false;
                VisibleItems.Clear();
                return;
            }

            var items = ComponentPartChoices.Items;
            CanExpand = items.Count > ShortViewItemsLimit;

            if (!CanExpand || IsExpanded)
            {
                VisibleItems.Assign(items);
                return;
            }

            VisibleItems.Assign(items.Take(ShortViewItemsLimit));
        }
    }
}
