/*
 * Holds the results step: a name from resources, a status that is always Unknown, and a list of
 * results that starts empty and is refilled by SimulationResultsUpdater.
 */
using System.Collections.Generic;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Results
{
    public class SimulationResultsModel : ISimulationStep
    {
        public SimulationResultsModel()
        {
            Results = new List<SimulationResult>();
        }

        public StepStatus StepStatus => StepStatus.Unknown;
        public string StepName => Resources.ResultsStep_Name;
        public List<SimulationResult> Results { get; }
    }
}
