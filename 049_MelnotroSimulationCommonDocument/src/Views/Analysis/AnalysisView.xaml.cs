/*
 * Code-behind for the analysis view; it only loads the XAML-defined content.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Views.Analysis
{
    public partial class AnalysisView
    {
        public AnalysisView()
        {
            InitializeComponent();
        }
    }
}
