/*
 * Wraps one OutputExpression for binding in the DC sweep list. Enabled and Name read and write the
 * model directly and raise change notification. Source returns that same model instance, so
 * DCSweepViewModel can pass it to the repository for removal.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class DCSweepOutputExpressionViewModel : NotifyPropertyChangedBase
    {
        private readonly OutputExpression model;

        public DCSweepOutputExpressionViewModel(OutputExpression model)
        {
            this.model = model;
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

        public string Name
        {
            get { return model.Name; }
            set
            {
                model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public OutputExpression Source { get { return model; } }
    }
}
