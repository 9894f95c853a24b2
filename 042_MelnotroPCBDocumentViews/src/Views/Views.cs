using Melnotro.PCB.DocumentViews.ViewModels;
using Melnotro.Views.Common;

// The panels' XAML views are not in the code base: each is a plain panel bound to its view model.
namespace Melnotro.PCB.DocumentViews.Views
{
    /// <summary>The 3D movie editor panel.</summary>
    public class Pcb3DMoviesNavigatorPanel : BasePanel
    {
        public Pcb3DMoviesNavigatorPanel(Pcb3DMoviesNavigatorPanelViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }

    /// <summary>The PCB rules and violations panel.</summary>
    public class PCBRulesAndViolationsPanel : BasePanel
    {
        public PCBRulesAndViolationsPanel(PCBRulesAndViolationsPanelViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }
}
