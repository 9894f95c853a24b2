/*
 * Binds one Monte Carlo tolerance entry. Type, Enabled and Value write straight through to the
 * ToleranceParameter model and notify. ParameterTypes supplies the choices for Type as pairs of
 * display text and enum value.
 */
using System.Collections.Generic;
using Melnotro.Controls.Wpf;
using Melnotro.Data.Dimensional;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class MonteCarloToleranceViewModel : NotifyPropertyChangedBase
    {
        private ToleranceParameter model;
        public MonteCarloToleranceViewModel(ToleranceParameter model)
        {
            this.model = model;
            ParameterTypes = new ObservableCollectionEx<KeyValuePair<string, ToleranceParameterType>>();
            using (ParameterTypes.DeclareSuppressChangeEventsBlock())
            {
                // Built once here from EnumHelper's values, with change events suppressed inside
                // the using block. Each entry pairs display text with the enum value, so a
                // selector can show the text and bind the value.
                foreach (ToleranceParameterType item in EnumHelper<ToleranceParameterType>.GetValues(ToleranceParameterType.Capacitors))
                {
                    ParameterTypes.Add(new KeyValuePair<string, ToleranceParameterType>(EnumHelper.GetDisplayValue(item), item));
                }                
            }            
        }

        public ObservableCollectionEx<KeyValuePair<string, ToleranceParameterType>> ParameterTypes { get; }
        public ToleranceParameterType Type
        {
            get { return model.Type; }
            set 
            {
                model.Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        public bool Enabled
        {
            get { return model.Enabled; }
            set
            {
                model.Enabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }
        public RelativePercentValue Value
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
