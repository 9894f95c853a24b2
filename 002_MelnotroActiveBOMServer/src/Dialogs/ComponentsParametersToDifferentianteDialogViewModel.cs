/*
 * Dialog state for choosing which BOM parameters group components. AssignFrom copies the BOM's
 * parameter names into the pick list and its group parameter pairs into editable rows. The user
 * adds, deletes or resets rows through the commands, and ApplyTo writes the rows that have a name
 * back as name and state pairs. Validate fails while any row has an empty name.
 */
namespace Melnotro.ActiveBOM.Server.Dialogs
{
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Windows.Input;
    using BOM.Common.UI.Dialogs.Core;
    using BOM.Extensions;
    using BOM.Options;
    using DevExpress.Mvvm;
    using ViewModels;

    public class ComponentsParametersToDifferentianteDialogViewModel : DialogViewModelBase
    {
        public ObservableCollection<GrouppingParameter> GrouppingParameters { get; private set; }

        public override string Title { get; } = "Component Grouping";

        public ICommand AddCommand { get; }

        public ICommand SetDefaultsCommand { get; }

        public ICommand<GrouppingParameter> DeleteCommand { get; }

        public GrouppingParameter SelectedItem { get; set; }

        public ObservableCollection<string> AvailableParameters { get; }

        public ComponentsParametersToDifferentianteDialogViewModel()
        {
            GrouppingParameters = new ObservableCollection<GrouppingParameter>();
            AddCommand = new DelegateCommand(AddParameter);
            SetDefaultsCommand = new DelegateCommand(SetDefaults);
            DeleteCommand = new DelegateCommand<GrouppingParameter>(DeleteItem);
            AvailableParameters = new ObservableCollection<string>();
        }

        protected override bool Validate(out string failReason)
        {
            failReason = null;

            // A whitespace-only name passes here, because IsValid checks only for null or empty.
            if (!GrouppingParameters.All(p => p.IsValid))
            {
                failReason = "'Parameter Name' must not be empty.";
            }

            return failReason == null;
        }

        private void DeleteItem(GrouppingParameter item)
        {
            GrouppingParameters.Remove(item);
        }

        private void AddParameter()
        {
            // New rows start checked with an empty name, so Validate fails until the name is
            // filled in or the row is deleted.
            GrouppingParameters.Add(new GrouppingParameter(string.Empty, true));
        }

        public void AssignFrom(BillOfMaterials source)
        {
            AvailableParameters.Assign(source.Parameters.Select(p => p.Name));

            GrouppingParameters.Assign(source.GroupParameters
                                             .Select(p => new GrouppingParameter(p.Item1, p.Item2 == BomGroupParameterState.Checked)));
        }

        public void ApplyTo(BillOfMaterials target)
        {
            // Rows with an empty name are dropped, so a row ("", true) never reaches the BOM. The
            // value assigned is a LINQ query over the rows that runs when it is enumerated.
            target.GroupParameters = GrouppingParameters
                .Where(p => p.IsValid)
                .Select(p => System.Tuple.Create(p.ParameterName, p.Checked ? BomGroupParameterState.Checked : BomGroupParameterState.Unchecked));
        }

        private void SetDefaults()
        {
            // Replaces the rows with the option's default pairs, using the same Checked-to-true
            // mapping as AssignFrom.
            var defaultItems = GroupParametersOption.Default
                .Select(setting => new GrouppingParameter(setting.Item1, setting.Item2 == BomGroupParameterState.Checked));

            GrouppingParameters.Assign(defaultItems);
        }

        public class GrouppingParameter
        {
            [Required]
            public string ParameterName { get; set; }

            public bool Checked { get; set; }

            public GrouppingParameter(string parameterName, bool @checked)
            {
                Checked = @checked;
                ParameterName = parameterName;
            }

            public bool IsValid => !string.IsNullOrEmpty(ParameterName);

        }
    }
}
