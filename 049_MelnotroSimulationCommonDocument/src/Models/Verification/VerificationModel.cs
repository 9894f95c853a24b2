/*
 * Holds the verification step: a name from resources, a status that starts as Unknown and can be
 * changed, and empty lists of electrical and component check warnings for the checks to fill.
 */
using System.Collections.Generic;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.Simulation.Common.DocumentViews.Models.Verification
{
    public class VerificationModel : ISimulationStep
    {
        public VerificationModel()
        {
            ElectricalWarnings = new List<ElectricalCheckWarning>();
            ComponentWarnings = new List<ComponentCheckWarning>();
            StepStatus = StepStatus.Unknown;
        }

        public string StepName => Resources.VerificationStep_Name;
        public StepStatus StepStatus { get; set; }
        public List<ElectricalCheckWarning> ElectricalWarnings { get; }
        public List<ComponentCheckWarning> ComponentWarnings { get; }
    }
}
