/*
 * Backs a dialog for entering a manually chosen part: manufacturer and supplier fields, quantity,
 * currency and a list of price breaks kept sorted by quantity. Each price break points back to
 * this dialog so it can check that its quantity is unique, and the dialog's Error reports the
 * manufacturer field errors first and then the first price-break error. When the dialog closes
 * with OK, the entered names, part numbers and quantity are added to a static lookup table shared
 * by all instances, which the view can read through LookupStrings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using Melnotro.ActiveBOM.Server.Common;
using Melnotro.BOM;
using Melnotro.BOM.Common;
using Melnotro.BOM.Common.UI.Dialogs.Core;
using Melnotro.BOM.Schema;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm;
using InteractiveProperties.Contracts;
using RT_ClientServerInterface;
using ViewModelBase = Melnotro.ActiveBOM.Server.Common.ViewModelBase;

namespace Melnotro.ActiveBOM.Server.Dialogs
{
    public class ManualSolutionDialogViewModel : DialogViewModelBase, IDataErrorInfo
    {
        public override string Title { get; } = "Manual solution";

        public ManualSolutionDialogViewModel(string title)
        {
            AvailableCurrencies = new ObservableCollection<string>();
            PriceBreaks = new ObservableItemsCollection<PriceBreakViewModel>();
            // Re-sorts the breaks whenever the collection reports an item change, so editing a
            // quantity moves its row.
            PriceBreaks.ItemChanged += (a, b) => PriceBreaks.SortBy(pb => pb.Quantity);
            AddNewPriceBreakCommand = new DelegateCommand(AddNewPriceBreak);
            DeletePriceBreaksCommand = new DelegateCommand<PriceBreakViewModel>(RemovePriceBreak, CanRemovePriceBreak);
            Title = title;
        }

        public ICommand AddNewPriceBreakCommand { get; }
        public ICommand<PriceBreakViewModel> DeletePriceBreaksCommand { get; }

        public string ManufacturerName { get; set; }
        public string ManufacturerPartNo { get; set; }
        public string SupplierName { get; set; }
        public string SupplierPartNo { get; set; }
        
        /// <summary>
        /// Builds a break bound to this dialog but does not add it to PriceBreaks; the caller does
        /// that.
        /// </summary>
        public PriceBreakViewModel CreatePriceBreak(int quantity, double price, string location)
            => new PriceBreakViewModel(this)
                   {
                       Price = price,
                       Quantity = quantity,
                       Location = location
                   };

        public string Description { get; set; }
        public ObservableItemsCollection<PriceBreakViewModel> PriceBreaks { get; }
        public int AvailableQuantity { get; set; }

        private string currency;

        public string Currency
        {
            get { return currency; }
            set { Set(ref currency, value); }
        }

        public ObservableCollection<string> AvailableCurrencies { get; }

        public override void DialogClosed(bool? dialogResult)
        {
            // Only a confirmed dialog feeds the lookup lists; blank values are dropped inside
            // AddLookup.
            if (dialogResult == true)
            {
                AddLookup(nameof(ManufacturerName), ManufacturerName);
                AddLookup(nameof(ManufacturerPartNo), ManufacturerPartNo);
                AddLookup(nameof(SupplierName), SupplierName);
                AddLookup(nameof(SupplierPartNo), SupplierPartNo);
                AddLookup(nameof(AvailableQuantity), AvailableQuantity.ToString());
            }
        }

        /// <summary>
        /// This table is static, so suggestions gathered by one dialog are offered to every later
        /// one while the process runs. It is keyed by property name.
        /// </summary>
        public static IDictionary<string, IEnumerable<string>> LookupStringsGlobal { get; } 
            = new Dictionary<string, IEnumerable<string>>();
        public static DictionaryBindingAdapter<string, IEnumerable<string>> LookupStrings { get; } 
            = new DictionaryBindingAdapter<string, IEnumerable<string>>(LookupStringsGlobal);

        private bool manufacturerNameChanged;
        private bool manufacturerPartNoChanged;

        protected override void OnPropertyChanged(string propertyName)
        {
            // These flags only ever turn on, so once a field has raised a change notification its
            // empty-value error stays visible.
            manufacturerNameChanged = manufacturerNameChanged || propertyName == nameof(ManufacturerName);
            manufacturerPartNoChanged = manufacturerPartNoChanged || propertyName == nameof(ManufacturerPartNo);
            base.OnPropertyChanged(propertyName);
        }

        private static void AddLookup(string propertyName, params string[] values)
        {
            // Merges the non-blank values into the existing list, removes duplicates and sorts.
            // Example: stored ["A","C"] plus "C" and "B" becomes ["A","B","C"].
            values = values.Where(s => !string.IsNullOrWhiteSpace(s)).ToArray();
            IEnumerable<string> existingValues;
            existingValues = LookupStringsGlobal.TryGetValue(propertyName, out existingValues)
                                 ? existingValues
                                 : null;
            LookupStringsGlobal[propertyName] = (existingValues?.Concat(values) ?? values).Distinct()
                                                                                          .OrderBy(s => s).ToList();
        }

        public class PriceBreakViewModel : ViewModelBase, IDataErrorInfo
        {
            public ManualSolutionDialogViewModel Owner { get; }

            public PriceBreakViewModel(ManualSolutionDialogViewModel owner)
            {
                Owner = owner;
            }

            private int quantity;
            private double price;
            private string location;

            public int Quantity
            {
                get { return quantity; }
                set { Set(ref quantity, value); }
            }

            public double Price
            {
                get { return price; }
                set { Set(ref price, value); }
            }

            public string Location
            {
                get { return location; }
                set { Set(ref location, value); }
            }

            public bool Validate()
            {
                return string.IsNullOrWhiteSpace(((IDataErrorInfo)this)[nameof(Quantity)]);
            }

            string IDataErrorInfo.this[string columnName]
            {
                get
                {
                    if (columnName == nameof(Quantity))
                    {
                        // Zero is accepted; only negative quantities fail. The duplicate test
                        // compares against every other break of the same owner, so both rows of a
                        // duplicate pair show the error.
                        if (Quantity < 0)
                        {
                            return "Must be positive";
                        }
                        if (Owner.PriceBreaks.Any(pb => pb != this && pb.Quantity == Quantity))
                        {
                            return "Non unique quantity";
                        }
                    }
                    return null;
                }
            }

            string IDataErrorInfo.Error => this.FirstErrorOf(nameof(Quantity));
        }

        private static bool CanRemovePriceBreak(PriceBreakViewModel priceBreak)
        {
            return priceBreak != null;
        }

        private void AddNewPriceBreak()
        {
            // Each new break is ten times the largest quantity so far, and at least 1. No breaks
            // gives 1, a largest quantity of 100 gives 1000, and a largest quantity of 0 gives 1.
            var quantity = PriceBreaks.Any() ? Math.Max(1, PriceBreaks.Max(pb => pb.Quantity) * 10) : 1;
            PriceBreaks.Add(new PriceBreakViewModel(this) { Quantity = quantity });
            PriceBreaks.SortBy(pb => pb.Quantity);
        }

        private void RemovePriceBreak(PriceBreakViewModel priceBreak)
        {
            PriceBreaks.Remove(priceBreak);
        }

        #region IDataErrorInfo

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case nameof(ManufacturerName):
                        // Empty-field errors wait until the field has raised a change or
                        // ConfirmationAttempted is set, so a freshly opened dialog shows no
                        // errors.
                        if (string.IsNullOrWhiteSpace(ManufacturerName) && (manufacturerNameChanged || ConfirmationAttempted))
                        {
                            return "Manufacturer Name must not be empty.";
                        }
                        break;
                    case nameof(ManufacturerPartNo):
                        if (string.IsNullOrWhiteSpace(ManufacturerPartNo) && (manufacturerPartNoChanged || ConfirmationAttempted))
                        {
                            return "Manufacturer Part No must not be empty.";
                        }
                        break;
                }
                return null;
            }
        }

        /// <summary>
        /// Manufacturer errors take precedence over price-break errors. Among the breaks, the first
        /// one in sorted order with a non-empty Error is reported.
        /// </summary>
        string IDataErrorInfo.Error 
            => this.FirstErrorOf(nameof(ManufacturerName), nameof(ManufacturerPartNo))
            ?? PriceBreaks.Select(pb => ((IDataErrorInfo)pb).Error).FirstOrDefault(e => !string.IsNullOrEmpty(e));

        #endregion
    }
}
