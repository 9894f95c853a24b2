/*
 * Holds the set of found parts chosen for comparison and rejects duplicates by their data. Each
 * part gets a background load when it is added, and after every change the first and last parts
 * become the two compared items. It also owns the list of parameter rows used by the table
 * converters, which is cleared on reset. A helper checks whether a parameter has more than one
 * distinct non-null value across the parts.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare.ViewModels
{
    public class CompareViewModel : NotifyPropertyChangedBase, IComparisonSet
    {
        public ObservableCollection<FoundPartViewModel> Items { get; }

        private ObservableCollection<ParameterViewModel> parameters;
        private FoundPartViewModel comparedItem1;
        private FoundPartViewModel comparedItem2;

        public ObservableCollection<ParameterViewModel> Parameters
        {
            get { return parameters; }
            set
            {
                // Replacing the collection also raises a change for ParametersCount, which is
                // computed from it; adding or removing rows inside the collection raises no change
                // for the count.
                SetAndNotifyChangedProperties(ref parameters, value,
                    nameof(Parameters),
                    nameof(ParametersCount));
            }
        }

        public bool IsEmbedded { get; set; }

        public int ParametersCount => Parameters.Count;

        public ICommand RemoveItemCommand { get; }

        public CompareViewModel()
        {
            Items = new ObservableCollection<FoundPartViewModel>();
            Parameters = new ObservableCollection<ParameterViewModel>();
            RemoveItemCommand = new RelayCommand<FoundPartViewModel>(RemoveItem);
        }


        public FoundPartViewModel ComparedItem1
        {
            get { return comparedItem1; }
            set { Set(ref comparedItem1, value); }
        }


        public FoundPartViewModel ComparedItem2
        {
            get { return comparedItem2; }
            set { Set(ref comparedItem2, value); }
        }

        public static CompareViewModel Create(bool isEmbedded)
        {
            var viewModel = new CompareViewModel {IsEmbedded = isEmbedded};
            return viewModel;
        }


        public void AddItem(FoundPartViewModel item)
        {
            // Equality is by the part's Data, so a different view model wrapping equal data is
            // ignored, and neither a load nor a selection update happens.
            if (Items.Any(i => i.Data.Equals(item.Data)))
            {
                return;
            }

            Items.Add(item);

            item.StartBackgroundLoad(true);

            UpdateSelection();
        }


        public void RemoveItem(FoundPartViewModel item)
        {
            Items.Remove(item);

            UpdateSelection();
        }

        public void AssignItems(IList<FoundPartViewModel> items)
        {
            Items.Assign(items);

            items.ForEach(item => item.StartBackgroundLoad(true));

            UpdateSelection();
        }

        public void ResetItems()
        {
            Items.Clear();
            Parameters.Clear();
            UpdateSelection();
        }

        private static string TryGetParameter(IEnumerable<Parameter> source, string key)
        {
            string result;
            return source.TryGetValue(key, out result) ? result : null;
        }

        protected void UpdateSelection()
        {
            // With two parts, the first and second are compared; with three, the middle part is
            // not selected; with zero or one, both compared items are null.
            if (Items.Count > 1)
            {
                ComparedItem1 = Items.First();
                ComparedItem2 = Items.Last();
            }
            else
            {
                ComparedItem1 = null;
                ComparedItem2 = null;
            }
        }

        private bool GetHighlight(string paramName)
        {
            // For the values "5V", "5V" and null, the distinct non-null count is 1, so no
            // highlight; "5V" and "3.3V" give 2, which highlights.
            return Items.Select(item => TryGetParameter(item.Data.Parameters, paramName))
                .Where(item => item != null)
                .Distinct()
                .Count() > 1;
        }
    }
}
