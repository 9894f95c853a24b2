/*
 * Loader for a part's datasheet links. The base loader supplies a list of URL strings, and
 * OnLoaded turns them into numbered DatasheetItemViewModel entries for Items. The navigate and
 * drag-drop commands and the export operation are assigned from outside through their setters.
 * SelectedItems starts empty and nothing here fills it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class DatasheetsViewModel : LoaderViewModelBase<IList<string>>
    {
        /// <summary>
        /// Starts as the shared empty instance rather than null, so bindings to its properties
        /// always have a target.
        /// </summary>
        private ExportOperationViewModelBase exportOperation = ExportOperationViewModelBase.Empty;

        public ObservableCollection<DatasheetItemViewModel> SelectedItems { get; } = new ObservableCollection<DatasheetItemViewModel>();

        private IList<DatasheetItemViewModel> items;
        public IList<DatasheetItemViewModel> Items
        {
            get => items;
            set => Set(ref items, value);
        }

        public ExportOperationViewModelBase ExportOperation
        {
            get => this.exportOperation;
            set => Set(ref exportOperation, value);
        }

        public ICommand NavigateCommand { get; set; }
        public ICommand StartDragDropCommand { get; set; }

        public DatasheetsViewModel(IList<string> urlList)
            : base(urlList)
        {
        }

        public DatasheetsViewModel(Func<Task<IList<string>>> urlListTask)
            : base(urlListTask)
        {
        }

        protected override void OnLoaded(IList<string> result)
        {
            // A null list still yields an empty Items list, never null.
            Items = result != null ? ConvertToItems(result) : new List<DatasheetItemViewModel>();
            // An empty list gives false, just as a null one does.
            HasResult = result != null && result.Any();
        }

        private IList<DatasheetItemViewModel> ConvertToItems(IList<string> urls)
        {
            var items = new List<DatasheetItemViewModel>();
            // Numbering follows list order and starts at 1. For example, a second URL whose
            // supplier resolves to X becomes "Datasheet 2 (X)"; with no supplier it is just
            // "Datasheet 2".
            for (int i = 0; i < urls.Count; i++)
            {
                // Each string must be an absolute URI; otherwise the Uri constructor throws and
                // the conversion stops.
                var url = new Uri(urls[i]);
                var supplier = DatasheetUriHelper.GetSupplierSource(url);
                var tooltip = DatasheetTooltipHelper.GetTooltip(url);
                var item = new DatasheetItemViewModel(string.IsNullOrEmpty(supplier) ? 
                    $"Datasheet {i + 1}" : $"Datasheet {i + 1} ({supplier})", 
                    url, tooltip);
                items.Add(item);
            }
            return items;
        }
    }
}
