/*
 * Holds the preparation step of a simulation: a name read from resources, a settable status, and
 * lists of probes and simulation sources that start empty for callers to fill.
 */
using System.Collections.Generic;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Preparation
{
    public class PreparationModel : ISimulationStep
    {
        public PreparationModel()
        {
            Probes = new List<ProbeSource>();
            SimulationSources = new List<SimulationSource>();
        }

        public string StepName => Resources.PreparationStep_Name;
        public StepStatus StepStatus { get; set; }
        public List<ProbeSource> Probes { get; }
        public List<SimulationSource> SimulationSources { get; }
    }
}
