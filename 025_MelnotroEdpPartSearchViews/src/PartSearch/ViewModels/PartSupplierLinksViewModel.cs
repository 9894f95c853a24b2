/*
 * Loads a part's supplier data through the loader base class and turns it into a list of supply
 * item rows with a status text, selection and export support. The OnStartLoading and OnLoaded
 * overrides set the text and build SupplyItems through Convert. Selection changes arrive on the
 * default messenger under the "MessageActionSupplyItemSelected" token. A plain selection clears
 * the other selections and Ctrl keeps them. When the item belongs to this part, a
 * SupplierLinkParametersChangedMessage is sent. GetParameters then turns the selected rows into
 * numbered supplier parameters. The busy indicator, drag-drop and export members delegate to the
 * parent found part.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.PartSearch.Views.Common.Messages;
using Melnotro.Edp.PartSearch.Views.PartSearch.Options;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.Parameters;
using Melnotro.SupplyChain.Views.Dto.SupplierParts;
using Melnotro.SupplyChain.Views.Services;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels
{
    public class PartSupplierLinksViewModel : LoaderViewModelBase<SupplierData>, IParameterSetProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Convert passes this to each SupplyItemViewModel as its last constructor argument.
        /// </summary>
        private const int PricesShortListLength = 4;

        private const string LoadingSupplierLinks = "Loading SPN data...";
        private const string NoSupplierLinksAvailable = "No SPNs available";
        /// <summary>
        /// Filled with the row count, so 3 rows give "3 SPNs".
        /// </summary>
        private const string SupplierLinksAvailableTemplate = "{0} SPNs";

        /// <summary>
        /// The 1-based selection index is appended to each prefix, giving names such as "Supplier
        /// 1" and "Supplier Part Number 1".
        /// </summary>
        private const string SupplierNameParamTemplate = "Supplier ";
        private const string SupplierPartNumberParamTemplate = "Supplier Part Number ";
        private const string SupplierPackagingParamTemplate = "Supplier Packaging ";
        private const string SupplierUnitPriceParamTemplate = "Supplier Unit Price ";
        private const string SupplierLocationParamTemplate = "Supplier Location ";

        private ObservableCollection<SupplyItemViewModel> supplyItems;

        private string text;
        private bool isSelectable;
        private IMessenger Messenger { get; } = Common.Messenger.DefaultMessenger;

        public ObservableCollection<SupplyItemViewModel> SupplyItems
        {
            get { return supplyItems; }
            private set { Set(ref supplyItems, value); }
        }

        public string Text
        {
            get { return text; }
            set { Set(ref text, value); }
        }

        public FoundPartViewModel Parent { get; }

        public IBusyIndicator BusyIndicator
        {
            get { return Parent.BusyIndicator; }
        }

        internal DragDropManager DragDropManager
        {
            get { return Parent.DragDropManager; }
        }

        public bool IsSelectable
        {
            get { return isSelectable; }
            set { Set(ref isSelectable, value); }
        }

        public IEnumerable<SupplyItemViewModel> SelectedItems
        {
            // Before loading, SupplyItems is null and this yields an empty sequence. The query is
            // lazy, so each enumeration reflects the current IsSelected flags.
            get { return SupplyItems?.Where(i => i.IsSelected) ?? Enumerable.Empty<SupplyItemViewModel>(); }
        }

        public bool HasSelection
        {
            get { return SelectedItems.Any(); }
        }

        public ExportOperationViewModel ExportOperation
        {
            get { return Parent.ExportOperation; }
        }

        public ExportOperationViewModel ExportWithParametersOperation
        {
            get { return Parent.ExportWithParametersOperation; }
        }

        public ExportOperationViewModel ExportItemToLibOperation
        {
            get { return Parent.ExportItemToLibOperation; }
        }

        public bool ExportAllowed
        {
            // Export is disallowed whenever the parent's context is in embedded mode.
            get { return !Parent.ParentContext.IsEmbeddedMode; }
        }

        public ICommand StartDragDropCommand { get; }

        public PartSupplierLinksViewModel(Task<SupplierData> loader, FoundPartViewModel parent)
            : base(() => loader)
        {
            Parent = parent;
            IsSelectable = parent.IsSupplierLinksSelectable;

            StartDragDropCommand = new RelayCommand<IDragDropInfo>(StartDragDrop);

            // Every instance registers for this token. Each links view therefore receives every
            // item's selection message, and the handler filters by part.
            Messenger.Register<SupplyItemViewModel>(this, "MessageActionSupplyItemSelected", MessageActionSupplyItemSelected);
        }

        /// <summary>
        /// Deselects every selected row except ignoreItem, compared by reference. Passing null
        /// clears all of them.
        /// </summary>
        public void ClearSelection(object ignoreItem = null)
        {
            foreach (var item in SelectedItems)
            {
                if (ignoreItem == null || ignoreItem != item)
                {
                    item.IsSelected = false;
                }
            }
        }

        public IReadOnlyCollection<ParameterViewModel> GetParameters()
        {
            // Returns null before any rows are loaded, but an empty list when rows exist and none
            // is selected, so callers can tell the two apart.
            if (SupplyItems == null)
            {
                return null;
            }

            var result = new List<ParameterViewModel>();

            int index = 0;
            // The pre-increment starts the numbering at 1, so the second selected row gets index
            // 2.
            foreach (var item in SelectedItems)
            {
                AppendSupplierLinkParameters(result, ++index, item);
            }

            return result;
        }

        internal void MessageActionSupplyItemSelected(SupplyItemViewModel selectedItemViewModel)
        {
            // Only a newly selected item without Ctrl held clears the others, and deselection
            // leaves them alone. Every instance runs this, so a plain click in one part's list
            // also clears selections in the other instances.
            if (selectedItemViewModel.IsSelected && !Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                ClearSelection(selectedItemViewModel);
            }

            // The reference comparison with Parent.Data makes only the view owning the item
            // announce that its parameters changed.
            if (selectedItemViewModel.PartData == Parent.Data)
            {
                Messenger.Send(new SupplierLinkParametersChangedMessage(this));
            }
        }

        protected override void OnStartLoading()
        {
            Text = LoadingSupplierLinks;
        }

        protected override void OnLoaded(SupplierData result)
        {
            // A null result leaves any earlier SupplyItems in place. On a first load this falls
            // through to "No SPNs available".
            if (result != null)
            {
                SupplyItems = Convert(result.Presentation, Parent.Data);
            }

            if (SupplyItems != null)
            {
                var total = SupplyItems.Count;

                // With zero rows HasResult is false, yet the text still reads "0 SPNs".
                HasResult = total > 0;
                Text = string.Format(SupplierLinksAvailableTemplate, total);
            }
            else
            {
                HasResult = false;
                Text = NoSupplierLinksAvailable;
            }
        }

        private static ObservableCollection<SupplyItemViewModel> Convert(
            IEnumerable<SupplierLinkPresentation> source,
            Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart part)
        {
            // Rows keep the source order unless OrderQuantity is positive. In that case they are
            // sorted by ascending attention level, then by BestPriceAndQuantityComparer.
            // part.ProviderInfo is dereferenced for every row, and the lazy query runs once when
            // the ObservableCollection is built.
            var presentationOptions = SearchSettings.CurrentPresentationOptions;
            var result = source.Select(
                item => new SupplyItemViewModel(item, part, part.ProviderInfo.SourceType, PricesShortListLength));

            if (presentationOptions.OrderQuantity > 0)
            {
                result = result.OrderBy(x => x.OverallStatus.AttentionLevel)
                    .ThenBy(x => x.Data, new BestPriceAndQuantityComparer(presentationOptions));
            }

            return new ObservableCollection<SupplyItemViewModel>(result);
        }

        private static void AppendSupplierLinkParameters(ICollection<ParameterViewModel> result, int index, SupplyItemViewModel item)
        {
            // Name and part number are always added. Packaging, price and location are added only
            // when their text is not empty, "-" or "Unknown". For example, at index 2 a row with
            // no packaging, price "1.20" and location "Unknown" yields "Supplier 2", "Supplier
            // Part Number 2" and "Supplier Unit Price 2".
            result.Add(new ParameterViewModel(SupplierNameParamTemplate + index, item.SupplierName, null));
            result.Add(new ParameterViewModel(SupplierPartNumberParamTemplate + index, item.SupplierPartNoText, null));

            if (!string.IsNullOrEmpty(item.Data.Packaging))
            {
                result.Add(new ParameterViewModel(SupplierPackagingParamTemplate + index, item.Data.Packaging, null));
            }

            if (item.Data.UnitPriceStatus.ValueText != "-")
            {
                result.Add(new ParameterViewModel(SupplierUnitPriceParamTemplate + index, item.Data.UnitPriceStatus.ValueText, null));
            }

            if (item.Data.Location.ValueText != "Unknown")
            {
                result.Add(new ParameterViewModel(SupplierLocationParamTemplate + index, item.Data.Location.ValueText, null));
            }
        }

        private void StartDragDrop(IDragDropInfo parameter)
        {
            // A null drag info is ignored, so no drag starts.
            if (parameter != null)
            {
                DragDropManager.LeftMouseButtonDown(parameter);
            }
        }
    }
}
