/*
 * A DC-sweep-typed view of a sweep parameter: the base holds the model and the offered parameter
 * names, and Source casts the model back to DCSweepParameter.
 */
using System.Collections.Generic;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.DCSweep;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class DCSweepParameterViewModel : SweepParameterViewModelBase
    {
        public DCSweepParameterViewModel(DCSweepParameter model, List<string> availableParameters): base(model, availableParameters) { }

        public DCSweepParameter Source { get { return Model as DCSweepParameter; } }
    }
}
