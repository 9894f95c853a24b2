/*
 * Edits a BOM's manufacturer link parameters, which are pairs naming the parameter that holds the
 * manufacturer and the one that holds the part number. The constructor copies the BOM's pairs into
 * editable Items and every BOM parameter name into AvailableParameters. The user adds or deletes
 * rows, or runs detection, which passes a detector only the names not recognised as supplier or
 * manufacturer parameters and replaces all rows with its findings. Validate fails while a row has
 * a blank side, and ApplyTo writes the rows back as pairs.
 */
namespace Melnotro.ActiveBOM.Server.Dialogs
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Windows.Input;
    using BOM.Common.UI.Dialogs.Core;
    using BOM.Schema;
    using Common;
    using Controls.Wpf;
    using ViewModelBase = Melnotro.ActiveBOM.Server.Common.ViewModelBase;
    using DevExpress.Mvvm;
    using SupplyChain.Views.Detectors;
    using ViewModels;

    public class PartChoiceFieldsDialogViewModel : DialogViewModelBase
    {
        public BillOfMaterials Bom { get; }

        public ObservableCollection<Item> Items { get; private set; }

        public override string Title { get; } = "Define Manufacturer Link Fields";

        public ICommand AddCommand { get; }

        public ICommand DetectFieldsCommand { get; }

        public ICommand<Item> DeleteCommand { get; }

        public Item SelectedItem { get; set; }

        public PartChoiceFieldsDialogViewModel(BillOfMaterials bom)
        {
            Bom = bom;

            Items = new ObservableCollection<Item>();

            AvailableParameters = new ObservableCollection<string>();
            AddCommand = new DelegateCommand(AddParameter);
            DetectFieldsCommand = new DelegateCommand(Detect);
            DeleteCommand = new DelegateCommand<Item>(DeleteItem);

            Items.Assign(bom.ManufacturerLinkParameters
                              .Select(t => new Item(t.Item1, t.Item2)));

            // Passing false skips filtering, so the pick list holds every parameter of the BOM.
            AvailableParameters.Assign(GetAvailableParameters(false));
        }

        public ObservableCollection<string> AvailableParameters { get; }

        protected override bool Validate(out string failReason)
        {
            failReason = null;

            if (!Items.All(p => p.IsValid))
            {
                failReason = "'Manufacturer Name' and 'Manufacturer Part No' parameters must not be empty.";
            }

            return failReason == null;
        }

        private void DeleteItem(Item item)
        {
            Items.Remove(item);
        }

        private void AddParameter()
        {
            Items.Add(new Item(string.Empty, string.Empty));
        }

        public void ApplyTo(BillOfMaterials bom)
        {
            // Every row is written, blank ones included; unlike the grouping dialog, no row is
            // filtered out here.
            bom.ManufacturerLinkParameters = Items.Select(i => System.Tuple.Create(i.ManufacturerParameter, i.MpnParameter));
        }

        private void Detect()
        {
            var availableParameters = GetAvailableParameters(true);

            // The detector returns a sequence of groups, which is flattened here into one list of
            // rows.
            var detectedFields = new PartChoiceFieldsDetectorManufacturer()
                .Do(availableParameters)
                .SelectMany(x => x)
                .Select(item => new Item(item.Name, item.PartNumber))
                .ToList();

            // When nothing is found, the user is told and the existing rows stay as they were.
            if (!detectedFields.Any())
            {
                MessageBox.Show("No Part choice fields were detected.", Title);
                return;
            }

            Items.Assign(detectedFields);
        }

        private IEnumerable<string> GetAvailableParameters(bool forDetection)
        {
            return Bom.Parameters.Where(parameter => IsSuitable(parameter, forDetection)).Select(parameter => parameter.Name);
        }

        private bool IsSuitable(IBomParameterDefinition parameter, bool forDetection)
        {
            // With forDetection false every parameter qualifies; with true, any name that the
            // supplier or manufacturer checks recognise is excluded.
            return !forDetection ||
                   !(ParameterName.Supplier.IsSupplierParameter(parameter.Name) ||
                    ParameterName.Manufacturer.IsManufacturerParameter(parameter.Name));
        }

        public class Item : ViewModelBase
        {
            internal Item(string manufacturerParameter, string mpnParameter)
            {
                ManufacturerParameter = manufacturerParameter;
                MpnParameter = mpnParameter;
            }

            /// <summary>
            /// Whitespace-only names count as blank here, unlike the empty-name check in the
            /// grouping dialog.
            /// </summary>
            public bool IsValid => !string.IsNullOrWhiteSpace(MpnParameter) && !string.IsNullOrWhiteSpace(ManufacturerParameter);

            public string ManufacturerParameter { get; set; }

            public string MpnParameter { get; set; }
        }
    }
}
