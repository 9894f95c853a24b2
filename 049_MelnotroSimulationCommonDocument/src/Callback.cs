/*
 * Implements the host callbacks for simulation documents. It creates XML config documents for a
 * server module and returns view notifications for two requests: editing parameters and running
 * all analyses. It also forwards chart expression and plot edits to the simulation dashboard that
 * is currently active. Each forwarding method looks up the active dashboard on every call and does
 * nothing when none is active.
 */
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Results.Load;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Results.Save;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Results.Save.Xml;
using Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml;
using DXP;
using RT_ClientServerInterface;
using SimDevIntContracts;
using Melnotro.Simulation.Common.DocumentViews.ViewModels;

namespace Melnotro.Simulation.Common.DocumentViews
{
    public class Callback : ISimSupportCallback, ISimViewCallback
    {
        #region ISimSupportCallback Members

        public IServerDocument CreateConfigDocument(IServerModule serverModule, string kind, string filename)
        {            
            // A new XmlConfigDocument is built on each call, with the module, kind and filename
            // passed through unchanged.
            Models.Config.Xml.XmlConfigDocument xmlConfig = new Models.Config.Xml.XmlConfigDocument(serverModule, kind, filename);
           
            return xmlConfig;
        }

        #endregion

        #region ISimViewCallback Members

        public IViewNotification GetEditParametersNotification()
        {
            // A fresh notification object is allocated per call; the run-all request below uses
            // the next code, 32769, so the two requests stay distinct.
            return new ViewNotification(32768);
        }

        public IViewNotification GetRunAllAnalyzesNotification()
        {
            return new ViewNotification(32769);
        }

        public void AddExpression(string chartId, string expression, int plotIndex)
        {
            // The dashboard is not cached, so an edit goes to whichever dashboard is active at
            // that moment; the null-conditional drops the call when there is none.
            SimulationDashboardViewModel.GetActiveSimulationDashboard()?.PostprocessorAddExpression(chartId, expression, plotIndex);
        }

        public void SetExpression(string chartId, string oldExpression, string newExpression, int oldPlotIndex, int newPlotIndex)
        {
            SimulationDashboardViewModel.GetActiveSimulationDashboard()?.PostprocessorSetExpression(chartId, oldExpression, newExpression, oldPlotIndex, newPlotIndex);
        }

        public void RemoveExpression(string chartId, string expression, int plotIndex)
        {
            SimulationDashboardViewModel.GetActiveSimulationDashboard()?.PostprocessorRemoveExpression(chartId, expression, plotIndex);
        }

        public void MovePlot(string chartId, int from, int to)
        {
            // The from and to indexes are passed on unchecked; any range handling is left to the
            // dashboard.
            SimulationDashboardViewModel.GetActiveSimulationDashboard()?.PostprocessorMovePlot(chartId, from, to);
        }

        public void RemovePlot(string chartId, int index)
        {
            SimulationDashboardViewModel.GetActiveSimulationDashboard()?.PostprocessorRemovePlot(chartId, index);
        }

        #endregion
    }
}
