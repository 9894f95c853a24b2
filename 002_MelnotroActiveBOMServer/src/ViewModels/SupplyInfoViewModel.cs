/*
 * Lists the part choices of one supply info as plain rows and keeps SelectedPrices in step with
 * the selected row. The first row is selected on construction, so its price breaks show at once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Bars;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class SupplyInfoViewModel : NotifyPropertyChangedBase
    {
        private SupplySolutionPlainViewModel selectedItem;

        public SupplyInfoViewModel(IBomSupplyInfo supplyInfo)
        {
            Items = new ObservableCollection<SupplySolutionPlainViewModel>();
            SelectedPrices = new ItemCollection<IBomPriceBreak>();

            // The part choices are read once here.
            Items.AddRange(supplyInfo.PartChoices.Select(pch => new SupplySolutionPlainViewModel(pch)));

            SelectedItem = Items.FirstOrDefault();
        }

        public ObservableCollection<SupplySolutionPlainViewModel> Items { get; }

        public bool IsEmpty
        {
            get { return Items.Count == 0; }
        }

        public SupplySolutionPlainViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                Set(ref selectedItem, value, nameof(SelectedItem));
                // A null selection or a row without prices empties the price list instead of
                // leaving the previous row's breaks.
                SelectedPrices.Assign(selectedItem?.Prices ?? Enumerable.Empty<IBomPriceBreak>());
            }
        }

        public ObservableCollection<IBomPriceBreak> SelectedPrices { get; }

        public IEnumerable<int> AvalablePriorities { get; set; }
    }
}
