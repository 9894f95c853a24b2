/*
 * Dialog view model for picking supplier links from a part search and turning them into
 * ManufacturerPart results. It hosts its own PartSearchViewModel in dialog mode with supply-item
 * selection enabled. It listens to that view model's working-state events to refresh the OK
 * command, and on OK it fills SelectedParts. Callers construct it, call StartInitialSearch to run
 * the keyword search, and read SelectedParts afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels;
using Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.Dialogs.ViewModels
{
    public class AddSupplierLinkDialogViewModel : NotifyPropertyChangedBase
    {
        public SimpleCommand OkCommand { get; }
        public PartSearchViewModel PartSearchViewModel { get; }
        public IList<ManufacturerPart> SelectedParts { get; }
        public string SearchString { get; }

        public AddSupplierLinkDialogViewModel()
        {
            OkCommand = new SimpleCommand(Ok, CanOk);
            PartSearchViewModel = new PartSearchViewModel { DialogMode = true, CanSelectSupplyItem = true };
            PartSearchViewModel.WorkingStateChanged += PartSearchWorkingStateChanged;
            SelectedParts = new List<ManufacturerPart>();
        }

        public AddSupplierLinkDialogViewModel(string searchString)
            : this()
        {
            SearchString = searchString;
        }

        public void StartInitialSearch()
        {
            if (!string.IsNullOrEmpty(SearchString))
                PartSearchViewModel.Search(SearchString, false);
        }

        /// <summary>
        /// Wraps one link as a ManufacturerPart built from the link's part data, with a one-element
        /// source array holding only that link's source.
        /// </summary>
        private static ManufacturerPart ConvertSupplierLink(SupplyItemViewModel link)
        {
            return new ManufacturerPart(link.PartData, new[] { link.Data.Source });
        }

        private bool CanOk()
        {
            return PartSearchViewModel.SelectedSupplierLinks.Any() || PartSearchViewModel.GetFirstSupplierLinksOfSelectedParts().Any();
        }

        /// <summary>
        /// Explicitly selected links take priority; only when they produced no part does it fall
        /// back to the links returned by GetFirstSupplierLinksOfSelectedParts, matching the two
        /// conditions CanOk accepts.
        /// </summary>
        private void Ok()
        {
            IEnumerable<SupplyItemViewModel> links = PartSearchViewModel.SelectedSupplierLinks;
            SelectedParts.AddRange(links.Select(ConvertSupplierLink));

            if (SelectedParts.Count == 0)
            {
                links = PartSearchViewModel.GetFirstSupplierLinksOfSelectedParts();
                SelectedParts.AddRange(links.Select(ConvertSupplierLink));
            }
        }

        /// <summary>
        /// Marshals the CanExecute refresh onto the WPF application dispatcher, so the OK command's
        /// enabled state is re-evaluated on the UI thread whenever the search's working state
        /// changes.
        /// </summary>
        private void PartSearchWorkingStateChanged(object sender, WorkingStateChangedEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                OkCommand.RaiseCanExecuteChanged();
            });
        }
    }
}
