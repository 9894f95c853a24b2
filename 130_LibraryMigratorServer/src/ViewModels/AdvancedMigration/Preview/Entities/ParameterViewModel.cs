/*
 * Exposes a server parameter's name, validity, requirement flag and value for binding, passing
 * edits straight to the model and raising a change notification.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Engine;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
    public class ParameterViewModel : NotifyPropertyChangedBase
    {
        public ParameterViewModel(ServerParameter model)
        {
            Model = model;
        }

        protected ServerParameter Model { get; }

        public string Name => Model.Name;

        public bool IsValid => !Model.IsInvalidValue;

        public bool IsRequired => Model.IsRequired;

        public string Value
        {
            // A valid parameter shows its display value, while an invalid one shows the raw stored
            // value instead.
            get { return IsValid ? Model.DisplayValue : Model.Value; }
            set
            {
                Model.SetValue(value);
                RaisePropertyChanged();
            }
        }

        public string DisplayValue => Model.DisplayValue;

        public override string ToString()
        {
            return Value;
        }
    }
}
