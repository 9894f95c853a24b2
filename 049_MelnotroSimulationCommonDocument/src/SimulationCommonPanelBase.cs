/*
 * Base panel type for simulation panels that adds nothing to BasePanel.
 */
using Melnotro.Views.Common;
using RT_ClientServerInterface;

namespace Melnotro.Simulation.Common.DocumentViews
{
    public class SimulationCommonPanelBase : BasePanel
    {        
        public SimulationCommonPanelBase()
        {
        }
    }
}
