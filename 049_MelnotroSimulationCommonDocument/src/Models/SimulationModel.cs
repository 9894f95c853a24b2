/*
 * Holds the state of one simulation document: the data source in use and one model for each step
 * (verification, preparation, analysis setup, results), all replaceable through setters.
 */
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using Melnotro.Simulation.Common.DocumentViews.Models.Results;
using Melnotro.Simulation.Common.DocumentViews.Models.Verification;

namespace Melnotro.Simulation.Common.DocumentViews.Models
{
    public class SimulationModel
    {
        public DataSource CurrentDataSource { get; set; }

        public VerificationModel VerificationStep { get; set; }

		public PreparationModel PreparationStep { get; set; }

		public AnalysisSetupModel AnalysisSetupStep { get; set; }

		public SimulationResultsModel ResultsStep { get; set; }
    }
}
