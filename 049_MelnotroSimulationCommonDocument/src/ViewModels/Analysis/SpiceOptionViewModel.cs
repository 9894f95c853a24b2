/*
 * Binds one SPICE option for editing. Name, description and allowed values come read-only from the
 * option's Info, while Value writes through to the model.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class SpiceOptionViewModel : NotifyPropertyChangedBase
    {
        private SpiceOption model;

        public SpiceOptionViewModel(SpiceOption model)
        {
            this.model = model;
        }

        public string Name
        {
            get { return model.Info.Name; }
        }

        public string Description
        {
            get { return model.Info.Description; }
        }


        public object Value
        {
            get { return model.Value; }
            set
            {
                // An int of -1 is ignored: the model keeps its old value and no change is raised.
                // Any other value, including other ints and non-int objects, is stored and
                // notified.
                if (value is int && ((int)value == -1))
                {
                    return;
                }
                else
                {
                    model.Value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public string[] ValuesList
        {
            get { return model.Info.ValuesList; }
        }
    }
}
