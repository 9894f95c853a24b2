/*
 * Binds one global parameter's name and value for editing. Both properties read and write the
 * wrapped model directly and raise change notification under their own name, with no checks on the
 * strings.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class GlobalParameterViewModel : NotifyPropertyChangedBase
    {
        private GlobalParameter model;
        public GlobalParameterViewModel(GlobalParameter model)
        {
            this.model = model;            
        }

        public string Name
        {
            get { return model.Name; }
            set
            {
                model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        public string Value
        {
            get { return model.Value; }
            set 
            {
                model.Value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
