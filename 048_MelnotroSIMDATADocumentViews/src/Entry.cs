/*
 * Builds the panels for a server document and releases them on disposal. DoInit creates the sim
 * data view and its view model, binds them, wraps the view in a TsdfNavigatorView and registers
 * it. If the plugin registry has no "Mixed Simulation" item, setup stops there. Otherwise a
 * simulation dashboard panel is built and registered through a navigator, which is kept in a
 * field. Dispose releases that navigator before base disposal.
 */
using RT_ClientServerInterface;
using DXP;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Dxp.Classes;
using Melnotro.Simulation.Common.DocumentViews;
using Melnotro.Simulation.Common.DocumentViews.Views;
using Melnotro.Simulation.Common.DocumentViews.ViewModels;
using Melnotro.SimData.DocumentViews.ViewModels;
using Melnotro.SimData.DocumentViews.Views;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.SIMDATA.DocumentViews
{
    public class Entry : Melnotro.Views.Common.EntryServerDocument
    {
        /// <summary>
        /// Set only when the "Mixed Simulation" plugin is found, and null otherwise, so Dispose
        /// must tolerate null.
        /// </summary>
        private Melnotro.Simulation.Common.DocumentViews.SimulationDashboardNavigator simulationDashboardNavigator;

        protected override void DoInit(IClient client, ServerDocumentReference documentReference)
        {

            Melnotro.SimData.DocumentViews.Views.SimDataPanelView simDataPanelView1 = new Melnotro.SimData.DocumentViews.Views.SimDataPanelView();

            Melnotro.SimData.DocumentViews.ViewModels.SimDataViewModel simDataViewModel1 = new SimDataViewModel((ServerDocumentReference)documentReference, client);
            // This same view model instance is also passed to the navigator below as its server
            // view notification handler.
            simDataPanelView1.DataContext = simDataViewModel1;

            Melnotro.SimData.DocumentViews.TsdfNavigatorView tsdfView = new Melnotro.SimData.DocumentViews.TsdfNavigatorView(new WpfServerPanelForm((System.Windows.Controls.UserControl)simDataPanelView1), "SimDataPanel", (IServerDocument)documentReference.Document, (IServerViewNotificationHandler)simDataViewModel1, "Sim Data");

            base.RegisterPanel((IServerDocumentView)tsdfView);

            // Returning here skips only the dashboard, and the sim data panel registered above
            // stays in place.
            if (client.GetPluginsRegistry().FindItemByHRID("Mixed Simulation") == null)
                return;



            Melnotro.Simulation.Common.DocumentViews.ViewModels.SimulationDashboardViewModel simulationDashboardViewModel1 = new SimulationDashboardViewModel((ServerDocumentReference)documentReference);
            Melnotro.Simulation.Common.DocumentViews.Views.SimulationDashboardPanel simulationDashboardPanel = new Melnotro.Simulation.Common.DocumentViews.Views.SimulationDashboardPanel(simulationDashboardViewModel1);
            // Stored in a field, unlike tsdfView, so that Dispose can release it.
            simulationDashboardNavigator = new SimulationDashboardNavigator((ServerPanelForm)new Melnotro.Dxp.Classes.Wpf.WpfServerPanelForm((System.Windows.Controls.UserControl)simulationDashboardPanel), "SimDataSimulationDashboard", (IServerDocument)documentReference.Document, simulationDashboardViewModel1, Melnotro.Simulation.Common.DocumentViews.Properties.Resources.PanelDisplayName);
            base.RegisterPanel((IServerDocumentView)this.simulationDashboardNavigator);
        }

        protected override void Dispose(bool disposing)
        {
            ((ExternalForm)simulationDashboardNavigator)?.Dispose();
            // Once cleared, a repeated Dispose call skips the navigator through the
            // null-conditional call.
            simulationDashboardNavigator = null;

            // Base disposal runs last, after the navigator has been released.
            base.Dispose(disposing);
        }
    }
}
